/*
 * Runs one cannon shot per Reset: the aim sweeps back and forth between the first and last zones,
 * a tap stops it, and the ball flies to the zone nearest the aim. Normally that one shot raises
 * CanonGameCompleted; in tie-up mode the queued teams shoot in turn, the passed team first, each
 * storing its zone's score, and only the last shot raises the event.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Zenrorel.Events;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.UI;
using Zenrorel.View;
using Zenrorel.VO;

namespace Zenrorel.Gameplay
{
	/// <summary>
	/// Cannon mini-game: the aim sweeps over the zones and the shot lands in the zone under it. In tie-up
	/// mode each team of the match shoots once, and its zone's score becomes its TieUpScore.
	/// </summary>
	public class CanonGame : BaseGameView
	{
		public CanonZone[] zones;
		public Transform aim;
		public Transform ball;
		public LabelButton fireButton;
		public tk2dSprite teamSprite;
		public float sweepDuration = 1f;

		public event EventHandler<CanonEventArgs> CanonGameCompleted;

		private List<TeamVO> tieUpTeams = new List<TeamVO> ();

		public void Reset ()
		{
			TeamVO team = tieUpTeams.Count > 0 ? tieUpTeams[0] : GameManager.Instance.Get<GameModel> ().GetCurrentTeam ();
			teamSprite.SetSprite (team.iconName);
			ball.gameObject.SetActive (false);
			aim.localPosition = new Vector3 (zones[0].transform.localPosition.x, aim.localPosition.y, 0);
			aim.DOLocalMoveX (zones[zones.Length - 1].transform.localPosition.x, sweepDuration).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
			// OnFire removes this handler on the tap, so the next Reset can add it again.
			fireButton.OnClick += OnFire;
		}

		public void EnableTieUpMode (TeamVO team)
		{
			TeamVO[] teams = GameManager.Instance.Get<GameModel> ().teams;
			tieUpTeams = new List<TeamVO> { team, teams[0] == team ? teams[1] : teams[0] };
			Reset ();
		}

		private void OnFire ()
		{
			fireButton.OnClick -= OnFire;
			// The sweep is killed where it is so the zone is picked from the aim's position at the
			// tap.
			DOTween.Kill (aim);
			MasterAudio.PlaySound ("SFX_CANON_TIR");
			CanonZone zone = zones[0];
			// Nearest zone by x, with ties keeping the earlier zone; with zones at 10 to 50 and
			// the aim at 26, zone3 at 30 wins over zone2 at 20.
			foreach (CanonZone z in zones)
				if (Math.Abs (z.transform.localPosition.x - aim.localPosition.x) < Math.Abs (zone.transform.localPosition.x - aim.localPosition.x))
					zone = z;
			ball.localPosition = aim.localPosition;
			ball.gameObject.SetActive (true);
			ball.DOLocalMove (zone.transform.localPosition, 0.5f).OnComplete (() => OnBallLanded (zone));
		}

		private void OnBallLanded (CanonZone zone)
		{
			MasterAudio.PlaySound ("SFX_CANON_IMPACT");
			if (tieUpTeams.Count > 0)
			{
				tieUpTeams[0].TieUpScore = zone.score;
				tieUpTeams.RemoveAt (0);
				if (tieUpTeams.Count > 0)
				{
					// Another team still has to shoot, so the game resets for it without raising
					// the event.
					Reset ();
					return;
				}
			}
			if (CanonGameCompleted != null)
				CanonGameCompleted (this, new CanonEventArgs (zone));
		}
	}
}
