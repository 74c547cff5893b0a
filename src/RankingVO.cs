using System.Collections.Generic;

/// <summary>
/// The saved scores, best first, as many as the ranking screen's five rows.
/// </summary>
public class RankingVO
{
	public List<ScoreVO> ranking = new List<ScoreVO> ();

	public void SaveScore (ScoreVO score)
	{
		int ix = ranking.FindIndex (s => s.score < score.score);
		ranking.Insert (ix < 0 ? ranking.Count : ix, score);
		if (ranking.Count > 5)
			ranking.RemoveRange (5, ranking.Count - 5);
	}

	public bool IsScoreInTop (int score, int n)
	{
		// n is the index of the last row kept, 4 for the five rows: the score enters when it beats that row or the row is empty.
		return ranking.Count <= n || score > ranking[n].score;
	}
}
