/*
 * Shows a random question row and wires each of the three answer buttons to validate it, while a
 * timer set to the configured seconds stands ready to answer wrong. Whichever comes first, a tap
 * or the timeout, unhooks every button, and a tap also cancels the timer, so QuestionAnswered
 * fires once per Init.
 */
using UnityEngine;
using TMPro;
using Zenrorel.Events;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.View;

/// <summary>
/// A timed question with three answers: QuestionAnswered comes once the chosen answer has been
/// highlighted, or as a wrong answer when the time runs out.
/// </summary>
public class MultipleChoiceQuestionBehaviour : BaseGameView
{
	public TextMeshPro questionLabel;
	public QuestionButton[] answers;

	public event QuestionAnsweredHandler QuestionAnswered;

	private bool isRightAnswer;

	public void Init ()
	{
		GoogleFu.MultipleChoiceQuestionRow question = FindQuestion ();
		string[] texts = { question._answer1, question._answer2, question._answer3 };
		questionLabel.text = question._question;
		for (int i = 0; i < answers.Length; i++)
		{
			QuestionButton button = answers[i];
			button.Clear ();
			button.Text = texts[i];
			// Values run 1 to 3 to match _rightanswer: tapping the second button gives value 2,
			// which is right only when _rightanswer is 2.
			button.value = i + 1;
			// The closure captures this iteration's own button, so each tap validates the button
			// tapped.
			button.OnClick = () => ValidateAnswer (button, question);
		}
		Invoke ("TimeUp", GameManager.Instance.Get<ConfigsModel> ().Configs._multiplechoicequestionsdefaulttime);
	}

	protected virtual GoogleFu.MultipleChoiceQuestionRow FindQuestion ()
	{
		return GameManager.Instance.Get<QuestionsModel> ().FindRandomQuestion<GoogleFu.MultipleChoiceQuestionRow> ();
	}

	private void ValidateAnswer (QuestionButton button, GoogleFu.MultipleChoiceQuestionRow question)
	{
		CancelInvoke ("TimeUp");
		UnhookButtons ();
		isRightAnswer = button.value == question._rightanswer;
		button.HighlightAnswer (isRightAnswer, true);
		// Answer waits until the highlight and overlay have played.
		Invoke ("Answer", button.highLightDuration + button.overLayDuration);
	}

	private void TimeUp ()
	{
		UnhookButtons ();
		isRightAnswer = false;
		Answer ();
	}

	private void UnhookButtons ()
	{
		foreach (QuestionButton button in answers)
			button.OnClick = null;
	}

	private void Answer ()
	{
		if (QuestionAnswered != null)
			QuestionAnswered (this, new QuestionAnsweredEventArgs (isRightAnswer));
	}
}
