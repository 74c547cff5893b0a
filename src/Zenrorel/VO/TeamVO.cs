using Zenrorel.Model;

namespace Zenrorel.VO
{
	/// <summary>
	/// One team of a match: its icons, its square on the board and its tie-break score.
	/// </summary>
	public class TeamVO
	{
		public TeamId id;
		public string iconName;
		public string largeIconName;
		public int square;
		public int TieUpScore;

		public TeamVO (TeamId id)
		{
			this.id = id;
			iconName = "icon_team_" + id;
			largeIconName = "icon_team_" + id + "_large";
		}
	}
}
