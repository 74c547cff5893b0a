using UnityEngine;

namespace Zenrorel.Gameplay
{
	/// <summary>
	/// A ball of the aspirotron, worth score squares, negative ones moving the team back.
	/// </summary>
	public class AspirotronBall : MonoBehaviour
	{
		public int score;
	}
}
