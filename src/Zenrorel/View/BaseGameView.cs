using UnityEngine;
using System;

namespace Zenrorel.View
{
	/// <summary>
	/// A screen or panel that comes in and goes out through the TransitionComponent on its object.
	/// </summary>
	public class BaseGameView : MonoBehaviour
	{
		public Action ShowComplete;
		public Action HideComplete;

		public virtual void Show ()
		{
			Activate ();
			TransitionComponent transition = GetComponent<TransitionComponent> ();
			if (transition == null)
			{
				OnTransitionShown ();
				return;
			}
			transition.ShowComplete = OnTransitionShown;
			transition.Show ();
		}

		/// <summary>
		/// The transition plays whether or not the view is active, so hiding a hidden view completes too.
		/// </summary>
		public virtual void Hide ()
		{
			TransitionComponent transition = GetComponent<TransitionComponent> ();
			if (transition == null)
			{
				OnHideComplete ();
				return;
			}
			transition.HideComplete = OnHideComplete;
			transition.Hide ();
		}

		public void Activate ()
		{
			gameObject.SetActive (true);
		}

		public void Deactivate ()
		{
			gameObject.SetActive (false);
		}

		protected virtual void OnHideComplete ()
		{
			Deactivate ();
			if (HideComplete != null)
				HideComplete ();
		}

		private void OnTransitionShown ()
		{
			if (ShowComplete != null)
				ShowComplete ();
		}
	}
}
