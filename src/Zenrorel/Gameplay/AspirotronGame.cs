/*
 * Reset hooks the catch button and starts a cycle in which NextBall hides the previous ball, shows
 * a random one, which may repeat, with its score, and schedules itself again every ballInterval
 * seconds. A catch unhooks the button, stops the cycle and reports the ball showing then.
 */
using UnityEngine;
using TMPro;
using System;
using Zenrorel.Events;
using Zenrorel.UI;
using Zenrorel.View;

namespace Zenrorel.Gameplay
{
	/// <summary>
	/// Aspirotron mini-game: balls pass the nozzle one after another, and the button catches the one there.
	/// </summary>
	public class AspirotronGame : BaseGameView
	{
		public AspirotronBall[] balls;
		public TextMeshPro ballLabel;
		public LabelButton catchButton;
		public float ballInterval = 0.8f;

		public event EventHandler<AspirotronEventArgs> AspirotronGameCompleted;

		private AspirotronBall current;

		public void Reset ()
		{
			catchButton.OnClick += OnCatch;
			NextBall ();
		}

		private void NextBall ()
		{
			if (current != null)
				current.gameObject.SetActive (false);
			current = balls[UnityEngine.Random.Range (0, balls.Length)];
			current.gameObject.SetActive (true);
			ballLabel.text = current.score.ToString ();
			Invoke ("NextBall", ballInterval);
		}

		private void OnCatch ()
		{
			catchButton.OnClick -= OnCatch;
			CancelInvoke ("NextBall");
			MasterAudio.PlaySound ("SFX_ASPIROTRON");
			if (AspirotronGameCompleted != null)
				AspirotronGameCompleted (this, new AspirotronEventArgs (current));
		}
	}
}
