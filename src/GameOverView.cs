using TMPro;
using Zenrorel.UI;
using Zenrorel.View;
using Zenrorel.VO;

/// <summary>
/// The match's result: the winner's icon and a win text, no winner, or a draw.
/// </summary>
public class GameOverView : BaseGameView
{
	public LabelButton button;
	public TextMeshPro label;
	public tk2dSprite icon;

	public void SetWinner (TeamVO team)
	{
		icon.gameObject.SetActive (team != null);
		if (team != null)
		{
			icon.SetSprite (team.largeIconName);
			label.text = Language.Get ("BCC_GENERAL_UI_21");
		}
		else
		{
			label.text = Language.Get ("BCC_GENERAL_UI_23");
		}
	}

	public void SetDraw ()
	{
		icon.gameObject.SetActive (false);
		label.text = Language.Get ("BCC_GENERAL_UI_22");
	}
}
