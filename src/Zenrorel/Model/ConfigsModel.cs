namespace Zenrorel.Model
{
	/// <summary>
	/// The game's settings, read from Resources/Configs.
	/// </summary>
	public class ConfigsModel : BaseModel
	{
		public GoogleFu.ConfigsRow Configs { get; private set; }

		void Awake ()
		{
			Configs = GoogleFu.Sheet.Read<GoogleFu.ConfigsRow> ()[0];
		}
	}
}
