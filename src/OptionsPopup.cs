/*
 * Runs an in-game pause popup that stops game time while it is open and restores it when it
 * closes. Start hooks the buttons and opens on the main panel. The quit button swaps to a confirm
 * panel; cancel swaps back, and confirm resumes time and loads the main menu. The music and sound
 * toggles work as in the options menu, updating PlayerConfig, the audio output and the labels.
 */
using UnityEngine;
using DG.Tweening;
using Zenrorel.View;
using Zenrorel.UI;
using Zenrorel.Managers;

public class OptionsPopup : BaseGameView
{
	public LabelButton musicButton;
	public LabelButton sfxButton;
	public LabelButton quitButton;
	public LabelButton closeButton;
	public LabelButton confirmButton;
	public LabelButton cancelButton;

	public GameObject main;
	public GameObject quit;

	private string supportUrl;

	void Start ()
	{
		musicButton.OnClick += OnMusic;
		sfxButton.OnClick += OnSFX;
		quitButton.OnClick += OnQuit;
		closeButton.OnClick += OnClose;
		confirmButton.OnClick += OnConfirm;
		cancelButton.OnClick += OnCancel;

		main.SetActive (true);
		quit.SetActive (false);
	}

	public override void Show ()
	{
		// A time scale of 0 freezes time-based gameplay while the popup is shown; Hide sets it
		// back to 1.
		Time.timeScale=0;
		Activate ();
		// The labels are rebuilt on every Show because the flags can change between openings.
		RefreshButtons ();
	}

	public override void Hide ()
	{
		Time.timeScale=1;
		Deactivate ();
	}

	private void OnDestroy()
	{
		musicButton.OnClick -= OnMusic;
		sfxButton.OnClick -= OnSFX;
		quitButton.OnClick -= OnQuit;
		closeButton.OnClick -= OnClose;
		confirmButton.OnClick -= OnConfirm;
		cancelButton.OnClick -= OnCancel;
	}

	private void OnCancel()
	{
		main.SetActive (true);
		quit.SetActive (false);
	}

	private void OnConfirm()
	{
		// Time.timeScale is global and survives scene loads, so it is reset here before leaving;
		// otherwise the main menu would start frozen.
		Time.timeScale = 1;
		SceneManager.Instance.LoadScene (SceneManager.BoomScene.MainMenu, true);
	}

	private void OnClose()
	{
		Hide ();
	}

	private void OnQuit()
	{
		main.SetActive (false);
		quit.SetActive (true);
	}

	private void RefreshButtons()
	{
		string musicOnText = Language.Get("BCC_GENERAL_BUTTON_7") + " " + Language.Get("BCC_GENERAL_UI_19");
		string musicOffText = Language.Get ("BCC_GENERAL_BUTTON_7") + " " + Language.Get ("BCC_GENERAL_UI_20");
		string sfxOnText = Language.Get("BCC_GENERAL_BUTTON_8") + " " + Language.Get("BCC_GENERAL_UI_19");
		string sfxOffText = Language.Get ("BCC_GENERAL_BUTTON_8") + " " + Language.Get ("BCC_GENERAL_UI_20");

		musicButton.Text = PlayerConfig.Instance.Music ? musicOnText : musicOffText;
		sfxButton.Text = PlayerConfig.Instance.Sound ? sfxOnText : sfxOffText;
	}

	private void OnSFX ()
	{
		PlayerConfig.Instance.Sound = !PlayerConfig.Instance.Sound;

		if (!PlayerConfig.Instance.Sound)
		{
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
		MasterAudio.PlaylistsMuted = !PlayerConfig.Instance.Music;
		RefreshButtons();
	}
}
