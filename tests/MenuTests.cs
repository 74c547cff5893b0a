/*
 * Covers the launch, the menu scenes, the pause popup and two of the game's support classes,
 * GameManager and RankingVO. The scene tests drive the host with clicks and waits, then check the
 * printed log, Engine.scene and Time.timeScale. The other tests call GameManager and RankingVO
 * directly.
 */
using UnityEngine;
using System.Linq;
using Xunit;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.UI;

public class MenuTests : HostTest
{
	[Fact]
	public void LaunchShowsHidesThenLoadsTheMainMenu ()
	{
		// Three seconds in, the preloading scene is expected to still be showing. By five seconds
		// its transition has shown and hidden and the main menu has loaded.
		Run ("wait 3");
		Assert.Equal ("PreLoading", Engine.scene);
		Run ("wait 2");
		Assert.True (Printed ("screen LANCEMENT_JEU"));
		Assert.True (Printed ("preLoading (TransitionComponent) Show()") && Printed ("preLoading (TransitionComponent) Hide()"));
		Assert.Equal ("MainMenu", Engine.scene);
	}

	[Fact]
	public void EscapeQuits ()
	{
		Run ("key escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void GameManagerGetsAddsOnceAndResetsEveryModel ()
	{
		GameManager manager = GameManager.Instance;
		Assert.Same (manager.GetComponent<SoloGameModel> (), manager.Get<SoloGameModel> ());
		// Adding BaseModel twice must leave exactly one component of that exact type.
		manager.Add<BaseModel> ();
		manager.Add<BaseModel> ();
		Assert.Single (manager.GetComponents<BaseModel> (), m => m.GetType () == typeof (BaseModel));
		manager.Get<SoloGameModel> ().score = 9;
		manager.Get<GameModel> ().StartGame ();
		manager.Reset ();
		Assert.Equal (0, manager.Get<SoloGameModel> ().score);
		Assert.Null (manager.Get<GameModel> ().teams);
		// A second GameManager is built inactive, so its components are only woken when it is
		// activated. It is then expected to destroy itself. Comparing it with null uses Object's
		// == operator, which treats a destroyed object as null.
		GameObject again = new GameObject ("GameManager");
		again.SetActive (false);
		again.AddComponent<GameManager> ();
		again.AddComponent<GameModel> ();
		again.SetActive (true);
		Assert.True (again == null);
		Assert.Same (manager, GameManager.Instance);
	}

	[Fact]
	public void OptionsTogglesSavesLinksShowsCreditsAndGoesBack ()
	{
		Run ("scene Options", "wait 1", "click musicButton", "click sfxButton", "click supportButton", "click rateButton");
		Assert.Equal ("Musique OFF", Engine.Find ("musicButton").GetComponent<LabelButton> ().Text);
		// Turning sound effects off must zero both the SFX and STINGER buses. Turning music off
		// must mute the playlists.
		Assert.True (Printed ("sfxButton: Sons OFF") && Printed ("bus SFX 0") && Printed ("bus STINGER 0") && MasterAudio.PlaylistsMuted);
		Assert.True (Printed ("Application.OpenURL mailto:questions@support.example?subject=Boum%20C%27est%20Canon&body="));
		Assert.True (Printed ("Application.OpenURL https://play.google.com/store/apps/details?id=org.lanvotra.boum"));
		Run ("click creditButton", "click backButton", "wait 1");
		// Pressing back while the credits popup is open must keep the Options scene.
		Assert.True (Active ("popup"));
		Assert.Equal ("Options", Engine.scene);
		Run ("click closePopupButton", "click backButton", "wait 1");
		Assert.Equal ("MainMenu", Engine.scene);
		Run ("scene Options", "wait 1", "click sfxButton");
		// On a fresh visit, music shows OFF from the earlier choice, and sound effects toggle back
		// ON, restoring the SFX bus to 1.
		Assert.True (Printed ("musicButton: Musique OFF") && Printed ("sfxButton: Sons ON") && Printed ("bus SFX 1"));
	}

	[Fact]
	public void RankingListsFiveSavedScoresBestFirstThenGoesBack ()
	{
		// Six scores are saved, but only the best five are expected to be listed, in order from 9
		// down to 3.
		PlayerConfig.Instance.Ranks = new RankingVO { ranking = new[] { 9, 7, 5, 4, 3, 1 }.Select (s => new ScoreVO ("p" + s, s)).ToList () };
		Run ("scene Ranking", "wait 1");
		Assert.Equal (new[] { "1", "2", "3", "4", "5" }, Engine.log.Where (l => l.StartsWith ("rankLabel: ")).Select (l => l.Substring (11)));
		Assert.Equal (new[] { "p9", "p7", "p5", "p4", "p3" }, Engine.log.Where (l => l.StartsWith ("nameLabel: ")).Select (l => l.Substring (11)));
		Run ("click backButton", "wait 1");
		Assert.Equal ("MainMenu", Engine.scene);
	}

	[Fact]
	public void RankingKeepsFiveBestFirstAndAdmitsOnlyScoresAboveTheFifth ()
	{
		RankingVO ranks = new RankingVO ();
		Assert.True (ranks.IsScoreInTop (0, 4));
		foreach (int score in new[] { 5, 8, 5, 2, 9, 7 })
			ranks.SaveScore (new ScoreVO ("p" + ranks.ranking.Count, score));
		Assert.Equal (new[] { 9, 8, 7, 5, 5 }, ranks.ranking.Select (s => s.score));
		Assert.Equal (new[] { "p0", "p2" }, ranks.ranking.Where (s => s.score == 5).Select (s => s.name));
		// A score equal to the fifth, 5, is refused; 6 is admitted.
		Assert.False (ranks.IsScoreInTop (5, 4));
		Assert.True (ranks.IsScoreInTop (6, 4));
	}

	[Fact]
	public void PausePopupPausesTogglesAndQuitsOnlyWhenConfirmed ()
	{
		// Opening the options popup during a game is expected to freeze time (timeScale 0), and
		// closing it to restore 1.
		Run ("scene Game", "wait 0.5", "click optionsButton", "wait 1");
		Assert.Equal (0, Time.timeScale);
		Run ("click musicButton", "click closeButton");
		Assert.True (MasterAudio.PlaylistsMuted && Printed ("musicButton: Musique OFF"));
		Assert.Equal (1, Time.timeScale);
		Assert.False (Active ("optionsPopup"));
		Run ("click optionsButton", "click quitButton", "click cancelButton");
		Assert.True (Active ("musicButton"));
		Assert.Equal ("Game", Engine.scene);
		// Only the confirmed quit leaves the game, returning to the main menu with timeScale back
		// at 1.
		Run ("click quitButton", "click confirmButton", "wait 0.1");
		Assert.Equal ("MainMenu", Engine.scene);
		Assert.Equal (1, Time.timeScale);
	}
}
