using System;
using Zenrorel.Events;
using Zenrorel.Managers;
using Zenrorel.VO;

namespace Zenrorel.Model
{
	/// <summary>
	/// A two-team match: blue plays first, the teams take turns moving on the board, and after the last
	/// turn the team further along wins, or the match is a draw.
	/// </summary>
	public class GameModel : BaseModel
	{
		public TeamVO[] teams;
		public int currentTurn;
		public int maxTurns;

		public event GameOverEventHandler GameOver;
		public event EventHandler Draw;

		private BoardSquare[] board;
		private int currentTeam;

		public void StartGame ()
		{
			GoogleFu.ConfigsRow configs = GameManager.Instance.Get<ConfigsModel> ().Configs;
			maxTurns = configs._maxturns;
			board = Array.ConvertAll (configs._board.Split (','), s => (BoardSquare)Enum.Parse (typeof (BoardSquare), s));
			teams = new TeamVO[] { new TeamVO (TeamId.blue), new TeamVO (TeamId.red) };
			currentTeam = 0;
			currentTurn = 1;
		}

		public TeamVO GetCurrentTeam ()
		{
			return teams[currentTeam];
		}

		public BoardSquare GetCurrentSquare ()
		{
			return board[GetCurrentTeam ().square];
		}

		public void ReceiveTeamProgress (int squares)
		{
			AdujstTeamPosition (squares);
		}

		public void AdujstTeamPosition (int delta)
		{
			TeamVO team = GetCurrentTeam ();
			team.square = Math.Max (0, Math.Min (board.Length - 1, team.square + delta));
		}

		/// <summary>
		/// Hands the play to the other team; false when the match ended instead, after GameOver or Draw.
		/// </summary>
		public bool SetNextTeam ()
		{
			currentTeam = 1 - currentTeam;
			if (currentTeam != 0)
				return true;
			if (currentTurn < maxTurns)
			{
				currentTurn++;
				return true;
			}
			if (teams[0].square == teams[1].square)
			{
				if (Draw != null)
					Draw (this, EventArgs.Empty);
			}
			else if (GameOver != null)
			{
				GameOver (this, new GameOverEventArgs (teams[0].square > teams[1].square ? teams[0] : teams[1]));
			}
			return false;
		}

		public bool IsLastTurn ()
		{
			return currentTurn == maxTurns;
		}

		public override void ResetModel ()
		{
			teams = null;
			board = null;
			currentTeam = 0;
			currentTurn = 0;
			maxTurns = 0;
		}
	}
}
