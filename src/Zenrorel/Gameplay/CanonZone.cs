using UnityEngine;

namespace Zenrorel.Gameplay
{
	/// <summary>
	/// A zone of the cannon's range, worth score squares.
	/// </summary>
	public class CanonZone : MonoBehaviour
	{
		public int score;
	}
}
