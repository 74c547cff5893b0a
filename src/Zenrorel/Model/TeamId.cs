/*
 * Names the two teams that can take part.
 */
namespace Zenrorel.Model
{
	public enum TeamId
	{
		/// <summary>
		/// As the first member, blue has value 0 and is default(TeamId).
		/// </summary>
		blue,
		red
	}
}
