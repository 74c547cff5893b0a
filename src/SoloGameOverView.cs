/*
 * Shows the end-of-game panel for solo mode. Show first runs Init, which reads the score from
 * SoloGameModel, checks it against the saved ranking and fills the labels. The panel then animates
 * in and reveals the name field only for a qualifying score. The button saves the entered name and
 * score into the ranking when the score qualified. Hide then animates out and raises HideComplete.
 */
using UnityEngine;
using Zenrorel.Managers;
using Zenrorel.View;
using Zenrorel.Model;
using Zenrorel.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class SoloGameOverView : BaseGameView
{
	public LabelButton button;
	public TextMeshPro superLabel;
	public TextMeshPro scoreLabel;
	public tk2dSprite bg;
	public Transform content;
	public Transform nameContent;
	public ParticleSystem effect;
	public InputField inputField;

	private bool showEffect;
	private SoloGameModel model;
	private bool isNewHighScore;

	private void Init ()
	{
		showEffect = true;
		model = GameManager.Instance.Get<SoloGameModel> ();
		// Computed before anything is saved, so the check runs against the ranking as it currently
		// stands.
		isNewHighScore = IsNewHighScore (model.score);
		nameContent.gameObject.SetActive (false);
		superLabel.text = Language.Get (model.TargetLevel._levelname);
		scoreLabel.text = string.Format (Language.Get ("BCC_GENERAL_UI_35"), model.score);
		// The formatted text gets a trailing "S" for any score above 1; scores of 0 and 1 keep the
		// text unchanged.
		if (model.score > 1)
			scoreLabel.text += "S";
		button.OnClick += OnClick;
	}

	private void OnClick ()
	{
		// Unhooked first so that repeated clicks during the hide cannot save the same score twice;
		// Init hooks it again on the next Show.
		button.OnClick -= OnClick;
		if (isNewHighScore)
		{
			RankingVO ranking = PlayerConfig.Instance.Ranks;
			ranking.SaveScore (new ScoreVO (inputField.text, model.score));
			PlayerConfig.Instance.Ranks = ranking;
		}
		Hide ();
	}

	private bool IsNewHighScore (int score)
	{
		RankingVO ranking = PlayerConfig.Instance.Ranks;
		return ranking.IsScoreInTop (score, 4);
	}

	public override void Show ()
	{
		Init ();
		bg.color = new Color (12f / 255f, 20f / 255f, 56f / 255f, 0);
		content.localScale = Vector3.zero;
		Activate ();
		if (showEffect)
		{
			MasterAudio.PlaySound ("STG_END");
		}

		// The background fades in over 0.5 s, then the content scales in with an elastic ease
		// while a 0.8 s shake runs alongside. The effect and the name field appear only after both
		// finish.
		DOTween.Sequence ().Append (DOTween.To (() => bg.color, (color) => {bg.color = color;}, new Color (12f / 255f, 20f / 255f, 56f / 255f, 230f / 255f), 0.5f)).Append (content.DOScale (Vector3.one, 0.5f).SetEase (Ease.InOutElastic)).Join (content.DOShakePosition (0.8f, 1.5f, 20, 90)).OnComplete (() => {
			if (showEffect)
			{
				effect.Play ();
				nameContent.gameObject.SetActive (isNewHighScore);
			}
		});

	}

	public override void Hide ()
	{
		effect.Stop ();
		DOTween.Sequence ().Append (DOTween.To (() => bg.color, (color) => {bg.color = color;}, new Color (12f / 255f, 20f / 255f, 56f / 255f, 0f), 0.3f)).Append (content.DOScale (Vector3.zero, 0.5f).SetEase (Ease.InQuad)).OnComplete (OnHideComplete);
	}

	protected override void OnHideComplete ()
	{
		Deactivate ();

		if (HideComplete != null)
			HideComplete ();
	}
}
