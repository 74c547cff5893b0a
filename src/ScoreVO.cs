/// <summary>
/// One saved score of the ranking.
/// </summary>
public class ScoreVO
{
	public string name;
	public int score;

	public ScoreVO (string name, int score)
	{
		this.name = name;
		this.score = score;
	}
}
