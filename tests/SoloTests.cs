/*
 * Tests that drive the Solo scene with text commands passed to Run, then check printed labels,
 * active objects and saved data. The constructor loads the scene before each test. The tests cover
 * name entry and ranking saves at game over, target expiry and pausing, and tips.
 */
using UnityEngine;
using System.Linq;
using Xunit;
using Zenrorel.Managers;
using Zenrorel.Model;

public class SoloTests : HostTest
{
	public SoloTests ()
	{
		Run ("scene Solo");
	}

	[Fact]
	public void HighScoreAsksANameAndTheTapSavesItToTheRanking ()
	{
		Run ("solo 7", "wait 0.5");
		Assert.True (Printed ("superLabel: Le jardin") && Printed ("scoreLabel: 7 POINTS"));
		// Half a second in, the score is shown but name entry is not yet active; it appears after
		// another second.
		Assert.False (Active ("nameContent"));
		Run ("wait 1");
		Assert.True (Active ("nameContent"));
		Run ("type inputField Zoé", "click button", "wait 1");
		Assert.False (Active ("soloGameOver"));
		Run ("scene Ranking", "wait 1");
		Assert.True (Printed ("nameLabel: Zoé") && Printed ("scoreLabel: 7"));
	}

	[Fact]
	public void LowScoreSavesNothing ()
	{
		// Every saved score beats 1, and the final assertion checks the ranking stays unchanged.
		RankingVO ranks = new RankingVO ();
		foreach (int score in new[] { 9, 8, 7, 6, 5 })
			ranks.SaveScore (new ScoreVO ("p", score));
		PlayerConfig.Instance.Ranks = ranks;
		Run ("solo 1", "wait 1.5");
		Assert.True (Printed ("scoreLabel: 1 POINT"));
		Assert.False (Active ("nameContent"));
		Run ("click button", "wait 1");
		Assert.Equal (new[] { 9, 8, 7, 6, 5 }, PlayerConfig.Instance.Ranks.ranking.Select (s => s.score));
	}

	[Fact]
	public void TargetGrowsThenExpiresUnlessPausedAndAHitRemovesIt ()
	{
		Run ("target 1 5 1", "wait 0.4");
		Assert.Equal (1, Host.targetHolder.transform.localScale.x);
		Assert.True (Printed ("target: 5") && Active ("target1(Clone)"));
		// While the model is paused, the target outlives the 2-second wait.
		GameManager.Instance.Get<SoloGameModel> ().isPaused = true;
		Run ("wait 2");
		Assert.True (Active ("targetHolder"));
		GameManager.Instance.Get<SoloGameModel> ().isPaused = false;
		Run ("wait 0.4");
		Assert.False (Active ("targetHolder"));
		Assert.Null (Engine.Find ("target1(Clone)"));
		Run ("target 2 0 5", "wait 0.4", "click target", "wait 0.15");
		Assert.False (Active ("targetHolder"));
	}

	[Fact]
	public void TipShowsTextAloneOrAnImageWithItsCaption ()
	{
		Run ("tip Bonjour");
		Assert.True (Printed ("label: Bonjour") && Active ("label"));
		Assert.False (Active ("assetContainer"));
		// As the assertions show, the last word names the sprite and the rest becomes its caption.
		Run ("tip Un lion lion");
		Assert.True (Printed ("asset sprite: lion") && Printed ("assetLabel: Un lion") && Active ("asset"));
		Assert.False (Active ("label"));
	}
}
