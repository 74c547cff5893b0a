using UnityEngine;
using System.Linq;
using Xunit;
using Zenrorel.Managers;
using Zenrorel.Model;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Boots the example's host before each test and drives it with the host's commands.
/// </summary>
public abstract class HostTest
{
	protected HostTest ()
	{
		Host.Boot ();
	}

	protected static GameModel Model
	{
		get { return GameManager.Instance.Get<GameModel> (); }
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Host.Run (line);
	}

	protected static bool Printed (string line)
	{
		return Engine.log.Contains (line);
	}

	protected static string Last (string prefix)
	{
		return Engine.log.Last (l => l.StartsWith (prefix)).Substring (prefix.Length);
	}

	protected static bool Active (string name)
	{
		return Engine.Find (name) != null;
	}

	/// <summary>
	/// Loads a match whose every square is of one kind, over the given number of turns.
	/// </summary>
	protected static MainGameController Match (string square, int turns)
	{
		GoogleFu.ConfigsRow configs = GameManager.Instance.Get<ConfigsModel> ().Configs;
		configs._board = string.Join (",", Enumerable.Repeat (square, 24));
		configs._maxturns = turns;
		Run ("scene Game");
		return (MainGameController)Object.FindObjectOfType (typeof (MainGameController));
	}

	protected static void Roll ()
	{
		Run ("wait 6", "click startButton", "wait 7");
	}

	protected static void Fire (MainGameController game, int zone)
	{
		game.canonGame.aim.localPosition = new Vector3 (zone * 10 + 1, 0, 0);
		Run ("click fireButton", "wait 3");
	}
}
