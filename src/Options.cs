/*
 * Drives the options menu screen. Start hooks each button's click event to a handler, writes the
 * current music and sound labels and plays the show transition. The music and sound handlers flip
 * the flags on PlayerConfig, apply them to the audio output, then rebuild the labels from those
 * flags. The credits popup and its close button show and hide the popup and switch the six menu
 * buttons off and back on. The back button unhooks the handlers and hides the view, and the main
 * menu loads once the hide transition ends.
 */
using UnityEngine;
using DG.Tweening;
using Zenrorel.View;
using Zenrorel.UI;
using Zenrorel.Managers;

public class Options : BaseGameView
{
	public LabelButton rateButton;
	public LabelButton musicButton;
	public LabelButton sfxButton;
	public LabelButton supportButton;
	public LabelButton creditButton;
	public LabelButton backButton;
	public LabelButton closePopupButton;

	public GameObject popup;

	void Start ()
	{
		GameManager.Instance.googleAnalytics.LogScreen("MENU_OPTION");
		rateButton.OnClick += OnRate;
		musicButton.OnClick += OnMusic;
		sfxButton.OnClick += OnSFX;
		supportButton.OnClick += OnSupport;
		creditButton.OnClick += OnCredit;
		backButton.OnClick += OnBackClick;
		closePopupButton.OnClick += OnClosePopup;
		RefreshButtons ();
		Show();
	}

	private void OnClosePopup ()
	{
		// Reverses every change OnCredit makes, so the two methods must list the same buttons.
		popup.gameObject.SetActive (false);
		rateButton.enabled = true;
		musicButton.enabled = true;
		sfxButton.enabled = true;
		supportButton.enabled = true;
		creditButton.enabled = true;
		backButton.enabled = true;
	}

	private void DisableAllButtons()
	{
		// The popup close handler stays attached here, so it keeps working after back is pressed;
		// OnDestroy removes it separately.
		rateButton.OnClick -= OnRate;
		musicButton.OnClick -= OnMusic;
		sfxButton.OnClick -= OnSFX;
		supportButton.OnClick -= OnSupport;
		creditButton.OnClick -= OnCredit;
		backButton.OnClick -= OnBackClick;
	}

	private void OnDestroy()
	{
		DisableAllButtons();
		closePopupButton.OnClick -= OnClosePopup;
	}

	private void OnBackClick()
	{
		// Handlers are removed before hiding so that further clicks during the hide transition
		// cannot start a second hide or another action.
		DisableAllButtons();
		Hide();
	}

	protected override void OnHideComplete ()
	{
		// Runs after the base hide transition finishes, so the scene switch waits for the
		// animation.
		SceneManager.Instance.LoadScene (SceneManager.BoomScene.MainMenu, true);
	}

	private void RefreshButtons()
	{
		// Each label joins two localized strings with a space. Which variant is used depends on
		// the flags checked at the bottom of this method.
		string musicOnText = Language.Get("BCC_GENERAL_BUTTON_7") + " " + Language.Get("BCC_GENERAL_UI_19");
		string musicOffText = Language.Get ("BCC_GENERAL_BUTTON_7") + " " + Language.Get ("BCC_GENERAL_UI_20");
		string sfxOnText = Language.Get("BCC_GENERAL_BUTTON_8") + " " + Language.Get("BCC_GENERAL_UI_19");
		string sfxOffText = Language.Get ("BCC_GENERAL_BUTTON_8") + " " + Language.Get ("BCC_GENERAL_UI_20");

        musicButton.Text = PlayerConfig.Instance.Music ? musicOnText : musicOffText;
		sfxButton.Text = PlayerConfig.Instance.Sound ? sfxOnText : sfxOffText;
	}

	private void OnCredit()
	{
		popup.gameObject.SetActive (true);
		rateButton.enabled = false;
		musicButton.enabled = false;
		sfxButton.enabled = false;
		supportButton.enabled = false;
		creditButton.enabled = false;
		backButton.enabled = false;
	}

	private void OnSFX ()
	{
		PlayerConfig.Instance.Sound = !PlayerConfig.Instance.Sound;

        if (!PlayerConfig.Instance.Sound)
        {
			// Both buses go to 0 when sound is off and to 1 when it is on, so the bus volumes
			// follow the flag just written.
			MasterAudio.SetBusVolumeByName ("SFX", 0);
			MasterAudio.SetBusVolumeByName ("STINGER", 0);
        }
		else
        {
			MasterAudio.SetBusVolumeByName ("SFX", 1);
			MasterAudio.SetBusVolumeByName ("STINGER", 1);
        }

		RefreshButtons();
	}

	private void OnMusic ()
	{
		PlayerConfig.Instance.Music = !PlayerConfig.Instance.Music;
		// After the toggle, playlists are muted exactly when the music flag is false.
		MasterAudio.PlaylistsMuted = !PlayerConfig.Instance.Music;

		RefreshButtons();
	}

	private void OnSupport()
	{
		SendEmail ();
	}

	void SendEmail()
	{
		string email = "questions@support.example";
		string subject = MyEscapeURL("Boum C'est Canon");
		string body = MyEscapeURL("");
		// The mailto URI opens the device's mail handler with the escaped subject and an empty
		// body.
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	private void OnRate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=org.lanvotra.boum");
	}
}
