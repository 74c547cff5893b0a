namespace Zenrorel.Model
{
	/// <summary>
	/// State of a solo game: its score, its level and whether it is paused.
	/// </summary>
	public class SoloGameModel : BaseModel
	{
		public int score;
		public GoogleFu.LevelRow TargetLevel;
		public bool isPaused;

		void Awake ()
		{
			ResetModel ();
		}

		public override void ResetModel ()
		{
			score = 0;
			isPaused = false;
			TargetLevel = GoogleFu.Sheet.Read<GoogleFu.LevelRow> ()[0];
		}
	}
}
