/*
 * Carries the ball caught when the aspirotron game completes.
 */
using Zenrorel.Gameplay;

namespace Zenrorel.Events
{
	public class AspirotronEventArgs : System.EventArgs
	{
		public AspirotronEventArgs (AspirotronBall caughtBall)
		{
			CaughtBall = caughtBall;
		}

		public AspirotronBall CaughtBall { get; private set; }
	}
}
