/*
 * Keeps one lazily made PlayerConfig whose properties read and write PlayerPrefs directly.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// The player's settings and ranking, kept in PlayerPrefs; music and sound are on until turned off.
/// </summary>
public class PlayerConfig
{
	private static PlayerConfig instance;

	public static PlayerConfig Instance
	{
		get
		{
			if (instance == null)
				instance = new PlayerConfig ();
			return instance;
		}
	}

	public bool Music
	{
		get { return PlayerPrefs.GetInt ("music", 1) == 1; }
		set { PlayerPrefs.SetInt ("music", value ? 1 : 0); }
	}

	public bool Sound
	{
		get { return PlayerPrefs.GetInt ("sound", 1) == 1; }
		set { PlayerPrefs.SetInt ("sound", value ? 1 : 0); }
	}

	public RankingVO Ranks
	{
		get
		{
			RankingVO ranks = new RankingVO ();
			// Ranks is stored as lines of score, tab, name, such as "120\tP1"; the getter builds a
			// new RankingVO each call, so a changed ranking is saved only when assigned back.
			foreach (string line in PlayerPrefs.GetString ("ranks", "").Split ('\n').Where (l => l != ""))
			{
				int tab = line.IndexOf ('\t');
				ranks.ranking.Add (new ScoreVO (line.Substring (tab + 1), int.Parse (line.Substring (0, tab))));
			}
			return ranks;
		}
		set { PlayerPrefs.SetString ("ranks", string.Join ("\n", value.ranking.Select (s => s.score + "\t" + s.name))); }
	}
}
