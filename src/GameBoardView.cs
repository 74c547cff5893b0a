using UnityEngine;
using System;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.View;

/// <summary>
/// The board, with a marker per team standing on its team's square.
/// </summary>
public class GameBoardView : BaseGameView
{
	public Transform[] markers;
	public float squareSize = 10;

	public event EventHandler GameBoardUpdated;

	public void UpdateView ()
	{
		GameModel model = GameManager.Instance.Get<GameModel> ();
		for (int i = 0; i < markers.Length; i++)
		{
			markers[i].localPosition = new Vector3 (model.teams[i].square * squareSize, markers[i].localPosition.y, 0);
			Debug.Log (this + " " + model.teams[i].id + " on square " + model.teams[i].square);
		}
		if (GameBoardUpdated != null)
			GameBoardUpdated (this, EventArgs.Empty);
	}
}
