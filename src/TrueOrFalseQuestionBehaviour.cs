/*
 * Runs a timed true-or-false quiz round. Init resets the visuals, loads a random question, and
 * starts linear tweens on a progress bar and a moving figure over the configured time. It also
 * schedules a colour alert 3.1 seconds before that time ends. Each click is checked against the
 * question's right answer, and the score goes up or down but never below zero. After the button
 * highlight a new question loads, or in stand-alone mode the round ends at once. When the figure's
 * tween completes, TimeUp unhooks the buttons, stops the tweens and raises OnLaunchCompleted with
 * the score.
 */
using DG.Tweening;
using Zenrorel.Managers;
using Zenrorel.Model;
using System;
using UnityEngine;

public class TrueOrFalseQuestionBehaviour : Zenrorel.View.BaseGameView
{
	public TMPro.TextMeshPro questionLabel;

	public QuestionButton answerOne;

	public QuestionButton answerTwo;

	public tk2dSprite teamSprite;

	public Transform progressBar;

	public Transform man;

	public GameObject bang;

	public GameObject boum;

	public TMPro.TextMeshPro scoreLabel;

	public bool IsStandAloneMode;

	private GoogleFu.TrueFalseQuestionRow question;

	private int timer;

	private int score;

	private GameModel gameModel;

	private bool isRightAnswer;

	public event EventHandler<ScoreEventArgs> OnLaunchCompleted;

	public void Init()
	{
		this.gameModel = GameManager.Instance.Get<GameModel>();
		this.man.gameObject.SetActive(true);
		this.progressBar.GetComponent<tk2dSlicedSprite>().color = new Color(243f / 255f, 253f / 255f, 0f);
		this.bang.SetActive(false);
		this.boum.SetActive(false);
		this.StopTimer();
		// Zero-duration tweens snap the figure and bar back to their start before the timed tweens
		// below are created.
		this.man.DOLocalMoveX(3f, 0f);
		this.progressBar.DOScaleX(1f, 0f);
		this.SetQuestion();
		this.teamSprite.SetSprite(this.gameModel.GetCurrentTeam().iconName);
		this.timer = GameManager.Instance.Get<ConfigsModel>().Configs._multiplechoicequestionsdefaulttime;
		this.progressBar.DOScaleX(73.5f, this.timer).SetEase(Ease.Linear);
		// The figure starts 0.8 seconds after the bar, so TimeUp, fired on its completion, comes
		// 0.8 seconds after the bar fills; OnStart shows the bang and plays the cannon shot.
		this.man.DOLocalMoveX(72f, this.timer).SetEase(Ease.Linear).OnComplete(this.OnTimerComplete).SetDelay(0.8f).OnStart(() =>
		{
			this.bang.SetActive(true);
			MasterAudio.PlaySound("SFX_CANON_TIR");
		});
		this.score = 0;
		this.scoreLabel.text = this.score.ToString();
		// With a timer of 10 seconds, LastSeconds runs at 6.9 seconds, so its 3-second fade ends
		// at 9.9 seconds.
		this.Invoke("LastSeconds", this.timer - 3.1f);
	}

	private void LastSeconds()
	{
		MasterAudio.PlaySound("SFX_TIMER_ALERT");
		DOTween.To(() => this.progressBar.GetComponent<tk2dSlicedSprite>().color, (color) =>
		{
			this.progressBar.GetComponent<tk2dSlicedSprite>().color = color;
		}, new Color(243f / 255f, 80f / 255f, 0f), 3f);
	}

	public override void Show()
	{
		base.Show();
		if (!this.IsStandAloneMode)
		{
			MasterAudio.FadePlaylistToVolume(1f, GameManager.DEFAULT_MUSIC_FADE_TIME);
			MasterAudio.TriggerPlaylistClip("Bombardement_WEB_v01");
		}
	}

	public override void Hide()
	{
		base.Hide();
		// Cancelling keeps a pending alert from firing after the view is hidden.
		base.CancelInvoke("LastSeconds");
		if (!this.IsStandAloneMode)
		{
			MasterAudio.StopBus("MUSIC");
		}
	}

	private void EndRound()
	{
		this.StopTimer();
		this.OnComplete(new ScoreEventArgs(this.score));
	}

	private void OnComplete(ScoreEventArgs e)
	{
		if (this.OnLaunchCompleted != null)
		{
			this.OnLaunchCompleted(this, e);
		}
	}

	private void TimeUp()
	{
		// Cancelling keeps a queued next question from rebinding the buttons once the round has
		// ended.
		base.CancelInvoke("SetQuestion");
		this.answerOne.OnClick -= this.OnOneClicked;
		this.answerTwo.OnClick -= this.OnTwoClicked;
		if (!this.IsStandAloneMode)
		{
			this.man.gameObject.SetActive(false);
			this.boum.SetActive(true);
		}
		MasterAudio.PlaySound("SFX_CANON_IMPACT");
		this.StopTimer();
		this.EndRound();
	}

	private void OnTwoClicked()
	{
		this.ValidateAnswer(this.answerTwo);
	}

	private void OnOneClicked()
	{
		this.ValidateAnswer(this.answerOne);
	}

	private void ValidateAnswer(QuestionButton button)
	{
		Debug.Log(this + " ValidateAnswer: " + button.value);
		this.isRightAnswer = false;
		// Both handlers are removed at once so a second click cannot score the same question;
		// SetQuestion adds them again.
		this.answerOne.OnClick -= this.OnOneClicked;
		this.answerTwo.OnClick -= this.OnTwoClicked;
		if (this.question == null)
		{
			return;
		}
		// A button value of 1 counts as answering true; any other value counts as false.
		bool answeredTrue = button.value == 1;
		if (this.question._rightanswer == answeredTrue)
		{
			this.isRightAnswer = true;
			button.HighlightAnswer(true, false);
			this.score++;
		}
		else
		{
			this.isRightAnswer = false;
			button.HighlightAnswer(false, false);
			this.score--;
			if (this.score < 0)
			{
				this.score = 0;
			}
		}
		this.scoreLabel.text = this.score.ToString();
		if (!this.IsStandAloneMode)
		{
			// The next question waits for the first button's highlight and overlay durations to
			// pass.
			this.Invoke("SetQuestion", this.answerOne.highLightDuration + this.answerOne.overLayDuration);
		}
		else
		{
			this.TimeUp();
		}
	}

	private void StopTimer()
	{
		DOTween.Kill(this.progressBar);
		DOTween.Kill(this.man);
	}

	private void SetQuestion()
	{
		GoogleFu.TrueFalseQuestionRow nextQuestion = GameManager.Instance.Get<QuestionsModel>().FindRandomQuestion<GoogleFu.TrueFalseQuestionRow>();
		this.answerOne.Clear();
		this.answerTwo.Clear();
		this.question = nextQuestion;
		this.questionLabel.text = this.question._question;
		this.answerOne.Text = Language.Get("BCC_GENERAL_BUTTON_17");
		this.answerTwo.Text = Language.Get("BCC_GENERAL_BUTTON_18");
		// Removing before adding leaves one subscription per button even if the handlers were
		// still attached.
		this.answerOne.OnClick -= this.OnOneClicked;
		this.answerTwo.OnClick -= this.OnTwoClicked;
		this.answerOne.OnClick += this.OnOneClicked;
		this.answerTwo.OnClick += this.OnTwoClicked;
		this.answerOne.gameObject.SetActive(true);
		this.answerTwo.gameObject.SetActive(true);
		this.questionLabel.transform.DOScale(this.questionLabel.transform.localScale * 1.3f, 0.1f).SetLoops(2, LoopType.Yoyo);
	}

	private void OnTimerComplete()
	{
		this.TimeUp();
	}
}
