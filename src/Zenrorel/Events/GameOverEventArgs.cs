/*
 * Carries the winning team for GameModel's GameOver event.
 */
using Zenrorel.VO;

namespace Zenrorel.Events
{
	public class GameOverEventArgs : System.EventArgs
	{
		public GameOverEventArgs (TeamVO winner)
		{
			Winner = winner;
		}

		public TeamVO Winner { get; private set; }
	}
}
