/*
 * Drives one match per square kind through the host's commands and checks how each challenge moves
 * the current team. The printed log is the main probe: the tests read the latest question, label
 * or score lines from it and look the question up in the same sheet rows the game reads. Each test
 * builds its match with HostTest.Match and begins the first turn with Roll before answering,
 * firing or catching.
 */
using UnityEngine;
using System.Linq;
using Xunit;
using Zenrorel.Managers;

public class ChallengeTests : HostTest
{
	/// <summary>
	/// Rebuilds the name of the correct button from the question shown last. For example, a row
	/// whose _rightanswer is 2 gives "answer2". Rows from both the plain and the image
	/// multiple-choice sheets are searched, and First throws if neither sheet holds the question.
	/// </summary>
	static string RightAnswer ()
	{
		string question = Last ("questionLabel: ");
		return "answer" + GoogleFu.Sheet.Read<GoogleFu.MultipleChoiceQuestionRow> ()
			.Concat (GoogleFu.Sheet.Read<GoogleFu.ImageMultipleChoiceQuestionRow> ())
			.First (q => q._question == question)._rightanswer;
	}

	[Fact]
	public void RightAnswerKeepsTheRollAndAWrongOneOrTimeUpTakesItBack ()
	{
		Match ("Normal", 3);
		Roll ();
		Assert.True (Printed ("screen MULTI_QUESTION"));
		int roll = Model.teams[0].square;
		Run ("click " + RightAnswer (), "wait 6");
		Assert.Equal (roll, Model.teams[0].square);
		Assert.True (Printed ("sound SFX_CORRECT"));
		Roll ();
		// Choosing answer2 when answer1 is right, and answer1 otherwise, always clicks a wrong
		// button for the second team.
		Run ("click " + (RightAnswer () == "answer1" ? "answer2" : "answer1"), "wait 6");
		Assert.Equal (0, Model.teams[1].square);
		Assert.True (Printed ("sound SFX_INCORRECT"));
		Roll ();
		// The blue team rolls again and leaves the question unanswered. Its square is expected to
		// still include the new roll 18 seconds in, and to drop back to the earlier square by 20
		// seconds.
		Run ("wait 18");
		Assert.NotEqual (roll, Model.teams[0].square);
		Run ("wait 2");
		Assert.Equal (roll, Model.teams[0].square);
	}

	[Fact]
	public void ImageQuestionShowsItsImage ()
	{
		MainGameController game = Match ("Normal", 3);
		game.imageMultipleChoiceQuestion.Init ();
		string image = Last ("image sprite: ");
		Assert.Contains (GoogleFu.Sheet.Read<GoogleFu.ImageMultipleChoiceQuestionRow> (), q => q._image == image && q._question == Last ("questionLabel: "));
	}

	[Fact]
	public void CannonZoneUnderTheAimMovesTheTeamAndHelpExplains ()
	{
		MainGameController game = Match ("Canon", 3);
		Roll ();
		Run ("click canonGameHelpButton");
		Assert.Equal (Language.Get ("BCC_PANEL_CONTENT_6"), Last ("label: "));
		Run ("click closeButton", "wait 1");
		Assert.False (game.helpPopup.gameObject.activeInHierarchy);
		float x = game.canonGame.aim.localPosition.x;
		// The aim is expected to move on its own between shots, so its x differs after 0.3
		// seconds.
		Run ("wait 0.3");
		Assert.NotEqual (x, game.canonGame.aim.localPosition.x);
		int square = Model.teams[0].square;
		// Zone 3 puts the aim at x = 31, which is expected to print "+3" and move the team three
		// squares.
		Fire (game, 3);
		Assert.True (Printed ("label: +3"));
		Assert.Equal (square + 3, Model.teams[0].square);
	}

	[Fact]
	public void CaughtBallMovesTheTeamByItsScoreBackWhenNegativeAndHelpExplains ()
	{
		MainGameController game = Match ("Aspirotron", 3);
		Roll ();
		Run ("click aspirotronGameHelpButton");
		Assert.Equal (Language.Get ("BCC_PANEL_CONTENT_7"), Last ("label: "));
		Run ("click closeButton");
		// Starting from square 10 lets a negative score be checked as 10 + score. The loop waits
		// in 0.8-second steps until the ball label shows a negative number, so score -2 expects "2
		// cases" and square 8.
		Model.teams[0].square = 10;
		while (int.Parse (Last ("ballLabel: ")) >= 0)
			Run ("wait 0.8");
		int score = int.Parse (Last ("ballLabel: "));
		Run ("click catchButton", "wait 3");
		Assert.Equal (Mathf.Abs (score) + " cases", Last ("label: "));
		Assert.Equal (10 + score, Model.teams[0].square);
	}

	[Fact]
	public void BombingRoundScoresRightAndWrongNeverBelowZeroThenMovesTheTeam ()
	{
		MainGameController game = Match ("Canon", 1);
		Roll ();
		Fire (game, 1);
		Run ("wait 5");
		Assert.True (Printed ("screen MULTI_BOMBARDEMENT") && Printed ("music Bombardement_WEB_v01"));
		int square = Model.teams[1].square;
		// For each round, answerOne is clicked when the sheet's truth equals the wanted outcome.
		// The sequence wrong, right, right, wrong should print scores 0, 0, 1, 2, 1: the first
		// wrong answer keeps the score at zero.
		foreach (bool right in new[] { false, true, true, false })
		{
			bool truth = GoogleFu.Sheet.Read<GoogleFu.TrueFalseQuestionRow> ().First (q => q._question == Last ("questionLabel: "))._rightanswer;
			Run ("click " + (truth == right ? "answerOne" : "answerTwo"), "wait 4.7");
		}
		Assert.Equal (new[] { "0", "0", "1", "2", "1" }, Engine.log.Where (l => l.StartsWith ("scoreLabel: ")).Select (l => l.Substring (12)));
		Run ("wait 10");
		Assert.True (Printed ("label: +1"));
		Assert.Equal (square + 1, Model.teams[1].square);
	}
}
