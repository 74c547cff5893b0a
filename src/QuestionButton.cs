/*
 * An answer button that reveals right or wrong in timed steps. HighlightAnswer shows the highlight
 * sprite. After highLightDuration, ShowOverlay switches to the right or wrong sprite, plays the
 * matching sound and fires a tinted particle burst. Clear then restores the base sprite after
 * overLayDuration. With the default durations, the base sprite returns 4.6 s after the highlight.
 */
using UnityEngine;
using Zenrorel.UI;

public class QuestionButton : LabelButton
{

	public string baseSpriteName="button_question_text";
	public string highlightSpriteName="button_question_text_active";
	public string rightSpriteName="button_question_text_right";
	public string wrongSpriteName="button_question_text_wrong";
	public tk2dSprite rightSprite;
	public tk2dSprite leftSprite;

	public int value;

	/// <summary>
	/// Kept as a field because Invoke cannot pass arguments to ShowOverlay.
	/// </summary>
	private bool isRight;

	public float highLightDuration=1.6f;
	public float overLayDuration=3.0f;

	private ParticleSystem effect;

	public override void Awake ()
	{
		base.Awake ();
		// Each button instantiates its own copy of the particle prefab and parents it at the
		// button's centre, so the burst plays on this button.
		ParticleSystem sys = Resources.Load<ParticleSystem> ("Prefab/Effect_answer");
		GameObject effectGameObject = (GameObject)Instantiate (sys.gameObject);
		effect = effectGameObject.GetComponent<ParticleSystem>();
		effect.transform.parent = transform;
		effect.transform.localPosition = Vector3.zero;
	}

	private void SetSprite(string spriteName)
	{
		leftSprite.SetSprite (spriteName);
		rightSprite.SetSprite (spriteName);
	}

	public void HighlightAnswer(bool isRight, bool playSound)
	{
		if (playSound)
			MasterAudio.PlaySound ("SFX_SELECTION");

		this.isRight = isRight;
		SetSprite (highlightSpriteName);
		
		Invoke ("ShowOverlay", highLightDuration);
	}

	private void ShowOverlay()
	{
		if (isRight)
		{
			MasterAudio.PlaySound ("SFX_CORRECT");
			SetSprite (rightSpriteName);
			effect.startColor=new Color(120.0f/255.0f,255.0f/255.0f,109.0f/255.0f);
		}
		else
		{
			MasterAudio.PlaySound ("SFX_INCORRECT");
			SetSprite (wrongSpriteName);
			effect.startColor=new Color(255.0f/255.0f,86.0f/255.0f,0.0f/255.0f);
		}
		effect.Play ();
		Invoke ("Clear", overLayDuration);
	}

	public void Clear()
	{
		SetSprite (baseSpriteName);
	}
}
