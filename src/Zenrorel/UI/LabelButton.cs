using UnityEngine;
using TMPro;
using System;

namespace Zenrorel.UI
{
	/// <summary>
	/// A tappable object labelled by the TextMeshPro on the same object; a tap raises OnClick while the button is enabled.
	/// </summary>
	public class LabelButton : MonoBehaviour
	{
		public Action OnClick;
		public bool isMute;

		private TextMeshPro label;

		public string Text
		{
			get { return label.text; }
			set { label.text = value; }
		}

		public virtual void Awake ()
		{
			label = GetComponent<TextMeshPro> ();
		}

		void OnMouseUpAsButton ()
		{
			if (!enabled || !gameObject.activeInHierarchy)
				return;
			if (!isMute)
				MasterAudio.PlaySound ("SFX_CLICK");
			if (OnClick != null)
				OnClick ();
		}
	}
}
