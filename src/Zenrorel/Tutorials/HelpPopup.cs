using TMPro;
using Zenrorel.UI;
using Zenrorel.View;

namespace Zenrorel.Tutorials
{
	/// <summary>
	/// A mini-game's help text; its close button hides it.
	/// </summary>
	public class HelpPopup : BaseGameView
	{
		public TextMeshPro label;
		public LabelButton closeButton;

		void Awake ()
		{
			closeButton.OnClick += Hide;
		}

		public void SetLocalizedText (string key)
		{
			label.text = Language.Get (key);
		}
	}
}
