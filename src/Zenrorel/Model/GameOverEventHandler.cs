/*
 * Defines the game-over handler signature; the using imports GameOverEventArgs from
 * Zenrorel.Events.
 */
using Zenrorel.Events;

namespace Zenrorel.Model
{
	public delegate void GameOverEventHandler(object sender, GameOverEventArgs e);
}
