/*
 * Runs a colored number roulette overlay that settles on a value from 1 to 4. StartRoll prepares
 * the labels for the current team and calls Show, which fades in the overlay and scales in the
 * content. The start button is hooked only when that sequence completes. Pressing it runs Roll,
 * which keeps drawing new numbers on a timer until twenty changes have been shown. Hide then
 * animates out and raises RollComplete so that a caller can read rollValue.
 */
using UnityEngine;
using DG.Tweening;
using Zenrorel.View;
using Zenrorel.UI;
using TMPro;
using Zenrorel.Managers;
using Zenrorel.Model;
using System;

public class RouletteBehaviour : BaseGameView
{
	public LabelButton startButton;
	public TextMeshPro label;
	public GameObject infoLabel;
	public tk2dSprite leftSprite, rightSprite;
	public tk2dSprite teamSprite;
	/// <summary>
	/// Indexed by rollValue, so the array needs at least five entries; index 0 is never drawn.
	/// </summary>
	public Color[] colors;
	public Action RollComplete;
    /// <summary>
    /// Starts at 0, so the first draw of the first roll always differs. Later rolls compare against
    /// the previous result.
    /// </summary>
    public int rollValue { get; private set; }
    private int currentRolls;
	private int numberOfRolls=20;

	private Color bgColor=Color.black;
	public tk2dSprite overlay;
	public Transform content;

	public TextMeshPro nextTurnLabel;
	private bool isNewTurn=false;

	public override void Show ()
	{
		bgColor=new Color(51f/255f,73f/255f,120f/255f, 0f);
		MasterAudio.PlaySound ("STG_BAND");
		bgColor.a = 0;
		overlay.color = bgColor;
		content.localScale = new Vector3 (0, 0, 0);
		Activate ();
		bgColor.a = 230f/255f;
		// The overlay fades to alpha 230/255 over 0.4 s, then the content grows from zero over 0.6
		// s. OnShowComplete waits for the whole sequence, including any steps appended below.
		Sequence showSequence = DOTween.Sequence ().Append (DOTween.To (() => overlay.color, (color) => {overlay.color = color;}, bgColor, 0.4f)).Append (content.DOScale (new Vector3 (1, 1, 1), 0.6f).SetEase (Ease.OutBack)).OnComplete (OnShowComplete);

		if (isNewTurn)
		{
			teamSprite.transform.localScale=new Vector3(0,0,0);
			infoLabel.transform.localScale=new Vector3(0,0,0);
			// Adds 0.3 s in, a 1.75 s hold and 0.3 s out for the turn label, then 0.3 s for the
			// info label and team icon together. This hooks the start button 3.65 s after Show
			// instead of 1 s.
			showSequence.Append(nextTurnLabel.transform.DOScale(new Vector3(1,1,1),0.3f)).Append(nextTurnLabel.transform.DOScale(new Vector3(0,0,0),0.3f).SetDelay(1.75f)).Append(infoLabel.transform.DOScale(new Vector3(1,1,1),0.3f)).Join(teamSprite.transform.DOScale(new Vector3(1,1,1),0.3f));
		}
	}

	private void OnShowComplete()
	{
		startButton.OnClick += OnStartRoll;
		infoLabel.transform.DOScale (new Vector3 (1.2f, 1.2f, 1.2f), 1).SetLoops (-1, LoopType.Yoyo);
	}

	public override void Hide ()
	{
		bgColor.a = 0;
		DOTween.Sequence ().Append(content.DOScale (new Vector3 (0, 0, 0), 0.6f).SetEase(Ease.InQuad)).Append(DOTween.To (() => overlay.color, (color) => {overlay.color = color;}, bgColor, 0.4f)).OnComplete (OnHideComplete);
	}

	protected override void OnHideComplete ()
	{
		Deactivate ();
		if (RollComplete != null)
			RollComplete ();
	}

	public void StartRoll()
	{
		Debug.Log (this + " StartRoll()");
		GameModel model = GameManager.Instance.Get<GameModel> ();
		isNewTurn = false;
		// isNewTurn stays true only when the first team is playing and currentTurn equals maxTurns
		// - 1; the other branches just pick the label text. That check runs first, so with
		// maxTurns 2 and currentTurn 1 the last-turn text is chosen over the turn-1 text.
		if (model.teams[0] == model.GetCurrentTeam() )
		{
			isNewTurn=true;
			Debug.Log (this + " " + model.currentTurn +" "+ model.maxTurns);
			if (model.currentTurn == model.maxTurns - 1)
			{
				Debug.Log (Language.Get ("BCC_GENERAL_UI_24"));
				nextTurnLabel.text = Language.Get ("BCC_GENERAL_UI_24");
			}
			else if (model.currentTurn == 1)
			{
				nextTurnLabel.text = Language.Get ("BCC_GENERAL_UI_26");
				isNewTurn=false;
			}
			else
			{
				nextTurnLabel.text = Language.Get ("BCC_GENERAL_UI_25");
				isNewTurn = false;
			}
		}

		Show ();
		label.transform.DOScale (new Vector3 (1, 1, 1), 0);
		label.text = string.Empty;
		currentRolls = 0;
		teamSprite.SetSprite (model.GetCurrentTeam().largeIconName);
		infoLabel.gameObject.SetActive (true);
	}

	private void OnStartRoll()
	{
		// Kills the endless pulse started in OnShowComplete and resets the scale before hiding the
		// label.
		DOTween.Kill (infoLabel.transform);
		infoLabel.transform.localScale = Vector3.one;
		infoLabel.gameObject.SetActive (false);
		// Unhooked so that a second press cannot start parallel rolls; OnShowComplete hooks it
		// again on the next show.
		startButton.OnClick -= OnStartRoll;
		Roll ();
	}

	private void Roll()
	{
	
			// Random.Range with int bounds excludes the upper bound, so rand is 1, 2, 3 or 4.
			int rand = UnityEngine.Random.Range (1, 5);
		
		if (rand != rollValue)
		{
			currentRolls++;
			rollValue = rand;
			label.text = rollValue.ToString ();
			leftSprite.color = colors [rollValue];
			rightSprite.color = colors [rollValue];
			if (currentRolls < numberOfRolls)
			{
				MasterAudio.PlaySound ("SFX_ROULETTE");
				// Twenty changes with 0.14 s between them give about 2.66 s of spinning, followed
				// by a 1 s pause before Hide.
				Invoke ("Roll", 0.14f);
			}
			else
			{
				MasterAudio.PlaySound ("SFX_ROULETTE_STOP");
				label.transform.DOScale (new Vector3 (1.5f, 1.5f, 1), 0.5f);
				Invoke ("OnRollComplete", 1.0f);
			}
		}
		else
		{
			// A repeat of the current value is redrawn at once, so every counted step shows a
			// visible change.
			Roll ();
		}
	}

	private void OnRollComplete()
	{
		Hide ();
	}
}
