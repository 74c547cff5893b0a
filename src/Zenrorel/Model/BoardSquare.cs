/*
 * Lists the three kinds of square a board can hold.
 */
namespace Zenrorel.Model
{
	public enum BoardSquare
	{
		/// <summary>
		/// As the first member, Normal has value 0 and is default(BoardSquare).
		/// </summary>
		Normal,
		Canon,
		Aspirotron,
	}
}
