/*
 * Plays a splash screen. The view is shown after 0.5 s and hidden at 3.2 s. The background then
 * fades to transparent black over 0.3 s before the main menu loads.
 */
using UnityEngine;
using Zenrorel.View;
using Zenrorel.Managers;
using DG.Tweening;

public class PreLoading : BaseGameView
{
	public tk2dSprite background;

	void Start ()
	{
		// Invoke looks up methods by name, so renaming Show or Hide would break these calls
		// without any compile error.
		Invoke ("Show", 0.5f);
		Invoke ("Hide", 3.2f);
		GameManager.Instance.googleAnalytics.LogScreen("LANCEMENT_JEU");
	}

	protected override void OnHideComplete ()
	{
		DOTween.To (() => background.color, (color) => {background.color = color;}, new Color (0, 0, 0, 0), 0.3f).OnComplete (LoadGame);

		base.OnHideComplete ();
	}

	private void LoadGame()
	{
		SceneManager.Instance.LoadScene (SceneManager.BoomScene.MainMenu, false);
	}
}
