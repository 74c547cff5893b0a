using System.Collections.Generic;

/// <summary>
/// The game's French strings by key, read from Resources/String; an unknown key is returned as it is.
/// </summary>
public static class Language
{
	private static Dictionary<string, string> strings;

	public static string Get (string key)
	{
		if (strings == null)
		{
			strings = new Dictionary<string, string> ();
			foreach (GoogleFu.StringRow row in GoogleFu.Sheet.Read<GoogleFu.StringRow> ())
				strings[row._key] = row._fr;
		}
		string text;
		return strings.TryGetValue (key, out text) ? text : key;
	}
}
