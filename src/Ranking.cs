/*
 * Builds the ranking screen in Start from the saved ranking, creating one line per score for up to
 * five scores. The back button hides the view, and the main menu loads once hiding completes.
 */
using UnityEngine;
using Zenrorel.View;
using Zenrorel.UI;
using Zenrorel.Managers;

public class Ranking : BaseGameView
{
	public Transform content;
	public RankingLine rankingLinePrefab;
	public LabelButton backButton;

	void Start ()
	{
		GameManager.Instance.googleAnalytics.LogScreen("MENU_CLASSEMENT");
		float height = -9;
		RankingVO ranking = PlayerConfig.Instance.Ranks;
		PlayerConfig.Instance.Ranks = ranking;
		int ix = 0;
		foreach (ScoreVO score in ranking.ranking)
		{
			GameObject line = (GameObject)Instantiate (rankingLinePrefab.gameObject);
			line.transform.parent = content;
			// Lines stack downward 9 units apart: the first at y 0, the second at y -9, and the
			// fifth at y -36.
			line.transform.localPosition = new Vector3 (0, height * ix, 0);
			line.GetComponent<RankingLine> ().rankLabel.text = (ix + 1) + "";
			line.GetComponent<RankingLine> ().nameLabel.text = score.name;
			line.GetComponent<RankingLine> ().scoreLabel.text = score.score+"";
			ix++;
			// Stops after five lines, however many scores the ranking holds.
			if (ix >= 5)
				break;
		}
		backButton.OnClick += OnBackClick;
		Show ();
	}

	private void DisableAllButtons()
	{
		backButton.OnClick -= OnBackClick;
	}

	private void OnDestroy()
	{
		DisableAllButtons ();
	}

	private void OnBackClick()
	{
		DisableAllButtons ();
		Hide ();
	}

	protected override void OnHideComplete ()
	{
		SceneManager.Instance.LoadScene (SceneManager.BoomScene.MainMenu, true);
	}
}
