/*
 * Animates its own transform in and out. Show and Hide each snap the chosen property, position or
 * scale, to its From value and tween it to its To value using the configured ease and duration.
 * When the tween ends, ShowComplete or HideComplete is raised. By default the object slides in
 * from x -100 over 0.7 s and leaves upward to y 100 over 0.35 s.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace Zenrorel.View
{
	public class TransitionComponent : MonoBehaviour
	{
		public enum TransitionProperty
		{
			position,
			scale
		}

		public TransitionProperty ShowProperty;
		public Ease ShowEaseType = Ease.InQuad;
		public Vector3 ShowFrom = new Vector3 (-100, 0, 0);
		public Vector3 ShowTo = new Vector3 (0, 0, 0);
		public float ShowDuration = 0.7f;
		
		public TransitionProperty HideProperty;
		public Ease HideEaseType = Ease.InQuad;
		public Vector3 HideFrom = new Vector3 (0, 0, 0);
		public Vector3 HideTo = new Vector3 (0, 100, 0);
		public float HideDuration = 0.35f;

		public Action ShowComplete;
		public Action HideComplete;

		private bool isMoving;

		private void OnHideComplete()
		{
			if (HideComplete != null)
				HideComplete ();
		}

		private void OnShowComplete()
		{
			if (ShowComplete != null)
				ShowComplete ();
		}

		public void Show()
		{
			isMoving = true;
			Debug.Log (this + " Show()");
			switch (ShowProperty)
			{
			case TransitionProperty.position:
				transform.localPosition = ShowFrom;
				transform.DOLocalMove (ShowTo, ShowDuration).SetEase (ShowEaseType).OnComplete(OnShowComplete);
				break;
			case TransitionProperty.scale:
				transform.localScale = ShowFrom;
				transform.DOScale (ShowTo, ShowDuration).SetEase (ShowEaseType).OnComplete (OnShowComplete);
				break;
			default:
				break;
			}
		}

		public void Hide()
		{
			Debug.Log (this + " Hide()");
			switch (HideProperty)
			{
			case TransitionProperty.position:
				// The start value is applied first, so an object not already at HideFrom jumps
				// there before the hide tween begins.
				transform.localPosition = HideFrom;
				transform.DOLocalMove (HideTo, HideDuration).SetEase (HideEaseType).OnComplete (OnHideComplete);
				break;
			case TransitionProperty.scale:
				transform.localScale = HideFrom;
				transform.DOScale (HideTo, HideDuration).SetEase (HideEaseType).OnComplete (OnHideComplete);
				break;
			// Reached only by an enum value produced by a cast; no tween starts and HideComplete
			// is never raised.
			default:
				break;
			}
		}
	}
}
