using UnityEngine;
using TMPro;
using System.Collections.Generic;
using Zenrorel.UI;
using Zenrorel.View;

/// <summary>
/// A random fun fact, read from Resources/FunFact, shown after the match.
/// </summary>
public class FunFactPopup : BaseGameView
{
	public TextMeshPro label;
	public LabelButton continueButton;

	public override void Show ()
	{
		List<GoogleFu.FunFactRow> facts = GoogleFu.Sheet.Read<GoogleFu.FunFactRow> ();
		label.text = facts[Random.Range (0, facts.Count)]._text;
		base.Show ();
	}
}
