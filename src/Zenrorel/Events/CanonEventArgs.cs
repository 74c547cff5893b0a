/*
 * Carries the zone where the cannon's ball landed.
 */
using Zenrorel.Gameplay;

namespace Zenrorel.Events
{
	public class CanonEventArgs : System.EventArgs
	{
		public CanonEventArgs (CanonZone zone)
		{
			Zone = zone;
		}

		public CanonZone Zone { get; private set; }
	}
}
