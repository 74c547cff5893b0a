using UnityEngine;
using Zenrorel.Managers;
using Zenrorel.Model;

/// <summary>
/// A multiple-choice question on an image, loaded from Resources/Images as TipsBehaviour loads one.
/// </summary>
public class ImageMultipleChoiceQuestionBehaviour : MultipleChoiceQuestionBehaviour
{
	public SpriteRenderer image;

	protected override GoogleFu.MultipleChoiceQuestionRow FindQuestion ()
	{
		GoogleFu.ImageMultipleChoiceQuestionRow question = GameManager.Instance.Get<QuestionsModel> ().FindRandomQuestion<GoogleFu.ImageMultipleChoiceQuestionRow> ();
		image.sprite = Resources.Load<Sprite> ("Images/" + question._image);
		return question;
	}
}
