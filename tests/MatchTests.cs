/*
 * Plays whole matches on all-cannon boards and checks how turns pass between the two teams, how
 * the last turn ends and how a draw is settled. The last two tests call GameModel directly, with
 * no scene loaded.
 */
using UnityEngine;
using Xunit;
using Zenrorel.Events;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.VO;

public class MatchTests : HostTest
{
	[Fact]
	public void TurnRollsMovesStartsTheSquaresChallengeThenTheOtherTeamRolls ()
	{
		MainGameController game = Match ("Canon", 3);
		Roll ();
		Assert.True (Printed ("nextTurnLabel: Premier tour"));
		// Both teams start at square 0, so after one roll the blue team's square equals the roll
		// value.
		Assert.InRange (game.roulette.rollValue, 1, 4);
		Assert.Equal (game.roulette.rollValue, Model.teams[0].square);
		Assert.True (Printed ("screen MULTI_CANON") && game.canonGame.gameObject.activeInHierarchy);
		Fire (game, 1);
		Roll ();
		Assert.Same (Model.teams[1], Model.GetCurrentTeam ());
		Assert.Equal (game.roulette.rollValue, Model.teams[1].square);
		Fire (game, 1);
		// Two teams each playing once makes turn 2 of 3. That turn is expected to be announced as
		// "Dernier tour !".
		Run ("wait 3");
		Assert.Equal (2, Model.currentTurn);
		Assert.Equal ("Dernier tour !", Last ("nextTurnLabel: "));
	}

	[Fact]
	public void AfterTheLastTurnTheTeamFurtherAlongWinsThenTheFunFactLeadsBackToTheMenu ()
	{
		MainGameController game = Match ("Canon", 2);
		Roll ();
		Fire (game, 5);
		Roll ();
		Fire (game, 1);
		int blue = Model.teams[0].square;
		// After blue fires at zone 5 and red at zone 1 in a two-turn match, waiting 60 seconds
		// leaves blue's square unchanged and shows blue as the winner.
		Run ("wait 60");
		Assert.Equal (blue, Model.teams[0].square);
		Assert.True (Printed ("screen MULTI_RESULTAT") && Printed ("icon sprite: icon_team_blue_large") && Printed ("label: Victoire !"));
		Run ("click button", "wait 1");
		Assert.True (Printed ("screen MULTI_SAVIEZVOUS") && game.funFact.gameObject.activeInHierarchy);
		Run ("click continueButton", "wait 1");
		Assert.Null (Model.teams);
		Assert.Equal ("MainMenu", Engine.scene);
	}

	[Fact]
	public void DrawPlaysACannonTieBreakThatTheHigherShotWins ()
	{
		MainGameController game = PlayToDraw ();
		Fire (game, 2);
		Run ("wait 1");
		Fire (game, 3);
		// Each tie-break shot stores its zone as the team's score: 2 against 3 makes red the
		// winner with the red large icon.
		Assert.Equal (2, Model.teams[0].TieUpScore);
		Assert.Equal (3, Model.teams[1].TieUpScore);
		Assert.Equal ("Victoire !", Last ("label: "));
		Assert.Equal ("icon_team_red_large", Last ("icon sprite: "));
	}

	[Fact]
	public void EqualTieBreakShotsGiveNoWinner ()
	{
		MainGameController game = PlayToDraw ();
		Fire (game, 3);
		Run ("wait 1");
		Fire (game, 3);
		Assert.Equal ("Aucun gagnant", Last ("label: "));
	}

	/// <summary>
	/// A one-turn match: blue's cannon shot is taken back, red's bombing round ends on time with 0.
	/// </summary>
	static MainGameController PlayToDraw ()
	{
		MainGameController game = Match ("Canon", 1);
		Roll ();
		Fire (game, 1);
		// Forcing blue back to square 0 levels it with red, whose bombing round then runs out
		// during the 60-second wait.
		Model.teams[0].square = 0;
		Run ("wait 60");
		Assert.Equal ("Égalité !", Last ("label: "));
		Run ("click button", "wait 1");
		return game;
	}

	[Fact]
	public void ModelCountsTurnsAndEndsAfterTheLastWithTheTeamFurtherAlong ()
	{
		GameModel model = Model;
		model.StartGame ();
		GameOverEventArgs over = null;
		model.GameOver += (sender, e) => over = e;
		Assert.Same (model.teams[0], model.GetCurrentTeam ());
		model.ReceiveTeamProgress (100);
		// The all-kind board has 24 squares, so a progress of 100 stops at the last square, 23.
		// Going back 3 then gives 20.
		Assert.Equal (23, model.teams[0].square);
		model.AdujstTeamPosition (-3);
		Assert.Equal (20, model.teams[0].square);
		// The first team is current at start, so 2 × maxTurns − 1 switches reach the last team's
		// last turn without ending the game.
		for (int i = 1; i < 2 * model.maxTurns; i++)
			Assert.True (model.SetNextTeam ());
		Assert.True (model.IsLastTurn ());
		Assert.Equal (model.maxTurns, model.currentTurn);
		Assert.Null (over);
		// Going back 50 squares from 0 stops at 0. The next switch then ends the game, with blue
		// ahead 20 to 0.
		model.AdujstTeamPosition (-50);
		Assert.Equal (0, model.teams[1].square);
		Assert.False (model.SetNextTeam ());
		Assert.Same (model.teams[0], over.Winner);
	}

	[Fact]
	public void ModelRaisesDrawWhenTheTeamsAreLevel ()
	{
		GameModel model = Model;
		model.StartGame ();
		bool draw = false;
		model.Draw += (sender, e) => draw = true;
		// No team moves, so both sit at 0 after the last switch and Draw is raised instead of a
		// winner.
		for (int i = 1; i < 2 * model.maxTurns; i++)
			model.SetNextTeam ();
		Assert.False (model.SetNextTeam ());
		Assert.True (draw);
	}
}
