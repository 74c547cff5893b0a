using UnityEngine;
using DG.Tweening;
using TMPro;
using System;
using Zenrorel.View;

/// <summary>
/// The result of a challenge: it comes in, holds a second, goes out, then raises OnTransitionCompleted.
/// </summary>
public class GameResultTransition : BaseGameView
{
	public TextMeshPro label;

	public event EventHandler OnTransitionCompleted;

	public void SetLocalizedText (string key, string[] args)
	{
		label.text = string.Format (Language.Get (key), args);
	}

	public override void Show ()
	{
		transform.localScale = Vector3.zero;
		Activate ();
		DOTween.Sequence ().Append (transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutBack)).Append (transform.DOScale (Vector3.zero, 0.3f).SetDelay (1f)).OnComplete (OnTransitionComplete);
	}

	private void OnTransitionComplete ()
	{
		Deactivate ();
		if (OnTransitionCompleted != null)
			OnTransitionCompleted (this, EventArgs.Empty);
	}
}
