/*
 * Drives a team board game as a state machine over BoardState. Each turn spins the roulette, gives
 * the roll to the model, hides the board and opens the activity for the current square: a text or
 * image question, the cannon game or the aspirotron game. The activity's result adjusts the team's
 * position, and the board is shown again before the turn passes. Board hides and shows are chained
 * through HideComplete and ShowComplete handlers that unsubscribe themselves, and UpdateState runs
 * one second after the board raises GameBoardUpdated. The model's GameOver and Draw events lead to
 * the result screen, a cannon tie-break for draws, the fun fact and a return to the main menu.
 */
using UnityEngine;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.VO;
using Zenrorel.Gameplay;
using Zenrorel.View;
using Zenrorel.UI;
using DG.Tweening;
using Zenrorel.Tutorials;
using Zenrorel.Events;

namespace Zenrorel.Managers
{
    /// <summary>
    /// Carries the score that the true-or-false round reports to OnTrueFalseComplete.
    /// </summary>
    public class ScoreEventArgs : System.EventArgs 
    {
        public ScoreEventArgs( int score )
        {
            Score = score;
        }

        public int Score { get; private set; }
    }

    public class MainGameController : MonoBehaviour
    {
        public MultipleChoiceQuestionBehaviour multipleChoiceQuestion;
        public ImageMultipleChoiceQuestionBehaviour imageMultipleChoiceQuestion;
        public TrueOrFalseQuestionBehaviour trueOrFalseQuestion;
        public RouletteBehaviour roulette;
        public GameResultTransition miniGameTransition;
        public GameOverView gameOver;
        public FunFactPopup funFact;
        public GameBoardView boardView;
        public CanonGame canonGame;
        public AspirotronGame aspirotronGame;
        public LabelButton optionsButton;
        public OptionsPopup optionsPopup;
        public LabelButton canonGameHelpButton;
        public LabelButton aspirotronGameHelpButton;
        public HelpPopup helpPopup;
        public Transform bombing;
        public tk2dSprite bombingTeamSprite;
        public tk2dSprite gameTransitionBg;
        public TMPro.TextMeshPro gameTransitionLabel;
        public Transform gameTransitionContent;
        private GameModel gameModel;

        /// <summary>
        /// Signed move amount: first the roll after a spin, then the cannon zone, caught ball or
        /// true-or-false score once that activity ends; a wrong answer steps back by the roll.
        /// </summary>
        private int lastScore;

        /// <summary>
        /// Idle leaves the machine waiting, and Start falls straight through to RollDice.
        /// </summary>
        private enum BoardState
        {
            NextGame,
            RollDice,
            ChangePlayer,
            ShowLastQuestions,
            GameOver,
            Idle,
            Start,
            Draw
        }

        /// <summary>
        /// Set before UpdateView or a direct UpdateState call; the delayed UpdateState reads
        /// whatever value it holds by then.
        /// </summary>
        private BoardState state;

        void Awake()
        {        
            GameManager.Instance.googleAnalytics.LogScreen("MULTI_JEU");

            // Fetched in Awake because OnEnable, which Unity calls right after Awake, already
            // subscribes to the model's events.
            gameModel = GameManager.Instance.Get<GameModel>();
        }
        void Start()
        {
            gameModel.StartGame();
            boardView.Show();
            // Every panel is deactivated first, so only the board is visible when the first roll
            // starts.
            optionsPopup.Deactivate();
            helpPopup.Deactivate();
            gameOver.Deactivate();
            funFact.Deactivate();
            canonGame.Deactivate();
            canonGame.Deactivate();
            aspirotronGame.Deactivate();
            multipleChoiceQuestion.Deactivate();
            imageMultipleChoiceQuestion.Deactivate();
            trueOrFalseQuestion.Deactivate();
            roulette.Deactivate();
            miniGameTransition.Deactivate();
            
            state = BoardState.Idle;
            StartGame();
        }

        /// <summary>
        /// Every subscription made here is undone in OnDisable; the cannon help button is wired
        /// only while the cannon game is open, from ShowCanonGame to OnCanonComplete.
        /// </summary>
        void OnEnable()
        {
            gameModel.GameOver += OnGameOver;
            gameModel.Draw += OnDraw;
            boardView.GameBoardUpdated += OnGameBoardUpdated;
            roulette.RollComplete += OnRollComplete;
            optionsButton.OnClick += OnOptionsClicked;
            aspirotronGameHelpButton.OnClick += OnAspirotronGameHelpClicked;
        }

        void OnDisable()
        {
            gameModel.GameOver -= OnGameOver;
            gameModel.Draw -= OnDraw;
            boardView.GameBoardUpdated -= OnGameBoardUpdated;
            roulette.RollComplete -= OnRollComplete;
            optionsButton.OnClick -= OnOptionsClicked;
            aspirotronGameHelpButton.OnClick -= OnAspirotronGameHelpClicked;
        }

        void OnOptionsClicked()
        {
            // isMute records whether the popup was already open before the click; if Show leaves
            // the popup open, the flag is forced to true.
            if( optionsPopup.gameObject.activeInHierarchy )
            {
                optionsButton.isMute = true;
            }
            else
            {
                optionsButton.isMute = false;
            }
			
            optionsPopup.Show();
			
            if( optionsPopup.gameObject.activeInHierarchy )
            {
                optionsButton.isMute = true;
            }
        }

        void OnCanonGameHelpClicked()
        {
            helpPopup.SetLocalizedText( "BCC_PANEL_CONTENT_6" );
            helpPopup.Show();
        }

        void OnAspirotronGameHelpClicked()
        {
            helpPopup.SetLocalizedText( "BCC_PANEL_CONTENT_7" );
            helpPopup.Show();
        }

        void StartGame()
        {
            state = BoardState.Start;
            UpdateView();
        }

        void UpdateState()
        {
            switch( state )
            {
                case BoardState.Idle:
                    break;
                case BoardState.Start:
                    state = BoardState.RollDice;
                    UpdateState();
                    break;
                case BoardState.ChangePlayer:
                    // On success the recursive call runs the next case at once: RollDice for a new
                    // spin, or ShowLastQuestions on the last turn. When SetNextTeam returns false,
                    // nothing more happens here and the state stays ChangePlayer.
                    if( gameModel.SetNextTeam() )
                    {
                        if( gameModel.IsLastTurn() )
                        {
                            state = BoardState.ShowLastQuestions;
                        }
                        else
                        {
                            state = BoardState.RollDice;
                        }
                        UpdateState();
                    }
                break;
                case BoardState.NextGame:
                    ShowNextGameName();
                    break;
                case BoardState.RollDice:
                    // The options button stays disabled until OnRollComplete, so the popup cannot
                    // be opened mid-spin.
                    roulette.StartRoll();
                    optionsButton.enabled = false;
                    break;
                case BoardState.ShowLastQuestions:
                    GameManager.Instance.googleAnalytics.LogScreen("MULTI_BOMBARDEMENT");
                    // The true-or-false round waits for the board to finish hiding;
                    // ShowTrueFalseQuestion removes this handler.
                    boardView.HideComplete += ShowTrueFalseQuestion;
                    boardView.Hide();
                break;
                case BoardState.GameOver:
                    GameOver();
                    break;
                case BoardState.Draw:
                    GameManager.Instance.googleAnalytics.LogScreen("MULTI_RESULTAT");
                    Draw();
                    break;
                default:
                break;
            }
        }

        void ShowNextGameName()
        {
            boardView.HideComplete += StartNextGame;
            boardView.Hide();
        }

        void OnGameBoardUpdated( object sender, System.EventArgs e )
        {
            // Invoke works by method name with a one-second delay before the next step, so
            // renaming UpdateState would break this call.
            Invoke( "UpdateState", 1 );
        }

        void StartNextGame()
        {
            boardView.HideComplete -= StartNextGame;
            switch( gameModel.GetCurrentSquare() )
            {
                case BoardSquare.Normal:
                    // Integer Random.Range excludes 100, so 0 to 49 give a text question and 50 to
                    // 99 an image question, an even split.
                    if( UnityEngine.Random.Range( 0, 100 ) >= 50 )
                    {
                        ShowImageQuestion();
                    }
                    else
                    {
                        ShowAQuestion();
                    }
                    break;
                case BoardSquare.Canon:
                    ShowCanonGame();
                    break;
                case BoardSquare.Aspirotron:
					ShowAspirotronGame();
                    break;
                default:
                    break;
            }
        }
        void ShowTrueFalseQuestion()
        {
            boardView.HideComplete -= ShowTrueFalseQuestion;
            // The bombing banner shows the current team's large icon; switching it off and on with
            // position and scale reset replays the entrance from zero.
            bombingTeamSprite.SetSprite( gameModel.GetCurrentTeam().largeIconName );
            bombing.gameObject.SetActive( false );
            bombing.localPosition = Vector3.zero;
            bombing.localScale = Vector3.zero;
            bombing.gameObject.SetActive( true );
            // The scale-in and the shake both last half a second; only the scale tween's
            // completion continues to BombingTransitionComplete.
            bombing.DOScale( Vector3.one, 0.5f ).SetEase( Ease.InOutElastic ).OnComplete( BombingTransitionComplete );
            bombing.DOShakePosition( 0.5f, 2f, 20, 90.0f, false );
            MasterAudio.PlaySound( "STG_BAND" );

        }
        void BombingTransitionComplete()
        {
            // A two-second shake, then a half-second drop to y -150, clears the banner before the
            // true-or-false question is shown and initialised.
            DOTween.Sequence()
                .Append( bombing.DOShakePosition( 2f, 2f, 20, 90.0f, false ) )
                .Append( bombing.DOMoveY( -150f, 0.5f ).SetEase( Ease.InQuad ) )
                .OnComplete( ()=>{
                    trueOrFalseQuestion.OnLaunchCompleted += OnTrueFalseComplete;
                    trueOrFalseQuestion.Show();
                    trueOrFalseQuestion.Init();
                }
            );
        }

        void OnReset()
        {
            Debug.Log( this + " OnReset" );
            funFact.continueButton.OnClick -= OnReset;

            // The model is reset before the fun fact hides, and the main menu loads once the hide
            // has finished.
            gameModel.ResetModel();
            funFact.HideComplete += OnFunFactHideComplete;
            funFact.Hide();
        }

        void OnFunFactHideComplete()
        {
            Debug.Log( this + " OnGameOverHideComplete" );
            funFact.HideComplete -= OnFunFactHideComplete;
            SceneManager.Instance.LoadScene( SceneManager.BoomScene.MainMenu, true );
        }

        void OnDraw( object sender, System.EventArgs e )
        {
            state = BoardState.Draw;
            UpdateState();
        }
        void OnGameOver( object sender, Events.GameOverEventArgs e )
        {
            gameOver.SetWinner( e.Winner );
            state = BoardState.GameOver;
            UpdateState();
        }

        void Draw()
        {
            boardView.Hide();
            gameOver.SetDraw();
            gameOver.Show();
            // In a draw, the result screen's button leads to the tie-break instead of the fun
            // fact.
            gameOver.button.OnClick += OnStartTieUp;
        }

        void OnStartTieUp()
        {
            gameOver.button.OnClick -= OnStartTieUp;
            gameOver.Hide();

            canonGame.CanonGameCompleted += OnDrawTieUpCompleted;
            // The tie-break reuses the cannon game in tie-up mode and passes it the first team.
            canonGame.EnableTieUpMode( gameModel.teams[0] );
            canonGame.Show();
        }

        void OnDrawTieUpCompleted( object sender, CanonEventArgs e )
        {
            canonGame.Hide();
            state = BoardState.GameOver;
            TeamVO winner;
            TeamVO team1 = gameModel.teams[0];
            TeamVO team2 = gameModel.teams[1];

            // Equal TieUpScore values give a null winner; otherwise the higher score wins, so 3
            // against 5 makes the second team the winner.
            if( team1.TieUpScore == team2.TieUpScore )
            {
                winner = null;
            }
            else if( team1.TieUpScore > team2.TieUpScore )
            {
                winner = team1;
            }
            else
            {
                winner = team2;
            }

            gameOver.SetWinner( winner );
            state = BoardState.GameOver;
            UpdateState();
        }

        void GameOver()
        {
            GameManager.Instance.googleAnalytics.LogScreen("MULTI_RESULTAT");
            boardView.Hide();
            gameOver.Show();
            // Continuing from the result screen shows the fun fact, whose continue button then
            // resets the model and returns to the main menu.
            gameOver.button.OnClick += ShowFunFact;
        }

        void ShowFunFact()
        {
            GameManager.Instance.googleAnalytics.LogScreen("MULTI_SAVIEZVOUS");
            gameOver.button.OnClick -= ShowFunFact;
            gameOver.Hide();
            funFact.Show();
            funFact.continueButton.OnClick += OnReset;
        }

        void OnRollComplete()
        {
            optionsButton.enabled = true;
            // The roll is kept as lastScore so that a wrong answer can undo exactly this move; the
            // model receives the progress now, before the activity starts.
            lastScore = roulette.rollValue; 
            gameModel.ReceiveTeamProgress( lastScore );
            state = BoardState.NextGame;
            // With the state at NextGame, the board update leads to ShowNextGameName and then to
            // the square's activity.
            UpdateView();
        }

        void ShowAspirotronGame()
        {
            GameManager.Instance.googleAnalytics.LogScreen("MULTI_ASPIROTRON");
            boardView.Hide();
            aspirotronGame.AspirotronGameCompleted += OnAspirotronComplete;
            aspirotronGame.Show();
            aspirotronGame.Reset();
        }

        void ShowCanonGame()
        {
            GameManager.Instance.googleAnalytics.LogScreen("MULTI_CANON");
            boardView.Hide();
            canonGameHelpButton.OnClick += OnCanonGameHelpClicked;
            canonGame.CanonGameCompleted += OnCanonComplete;
            canonGame.Show();
            canonGame.Reset();
        }

        void ShowAQuestion()
        {
            GameManager.Instance.googleAnalytics.LogScreen("MULTI_QUESTION");
            boardView.Hide();
            multipleChoiceQuestion.Init();
            multipleChoiceQuestion.Show();
            // Both question panels report to OnQuestionComplete, which detaches from both.
            multipleChoiceQuestion.QuestionAnswered += OnQuestionComplete;
        }

        void ShowImageQuestion()
        {
            GameManager.Instance.googleAnalytics.LogScreen("MULTI_QUESTION");
            boardView.Hide();
            imageMultipleChoiceQuestion.Init();
            imageMultipleChoiceQuestion.Show();
            imageMultipleChoiceQuestion.QuestionAnswered += OnQuestionComplete;
        }

        void OnQuestionComplete( object sender, QuestionAnsweredEventArgs e )
        {
            state = BoardState.ChangePlayer;
            multipleChoiceQuestion.QuestionAnswered -= OnQuestionComplete;
            imageMultipleChoiceQuestion.QuestionAnswered -= OnQuestionComplete;

            // A wrong answer undoes the roll: after a roll of 4 the team moves by -4, back to
            // where it started. A right answer keeps the position but still goes through
            // AdujstTeamPosition(0).
            if( !e.IsRight )
            {
                gameModel.AdujstTeamPosition( -lastScore );
            }
            else
            {
                gameModel.AdujstTeamPosition( 0 );
            }

            // Only the text question's HideComplete is awaited, also after an image question; both
            // panels are hidden together.
            multipleChoiceQuestion.HideComplete += ShowBoard;
            multipleChoiceQuestion.Hide();
            imageMultipleChoiceQuestion.Hide();
        }

        void OnAspirotronComplete( object sender, AspirotronEventArgs e )
        {
            state = BoardState.ChangePlayer;

            aspirotronGame.AspirotronGameCompleted -= OnAspirotronComplete;
            // The caught ball's score stays signed for the move, while the label shows its
            // absolute value: a score of -3 reads 3 and moves the team by -3.
            lastScore = e.CaughtBall.score;
            miniGameTransition.OnTransitionCompleted += OnAspirotronGameTransitionHidden;
            miniGameTransition.SetLocalizedText( "BCC_GENERAL_UI_8", new string[]{ Mathf.Abs( e.CaughtBall.score ).ToString() } );
            miniGameTransition.Show();
        }

        void OnCanonComplete( object sender, CanonEventArgs e )
        {
            // ChangePlayer is set now, and the board's next update after ShowBoard acts on it.
            state = BoardState.ChangePlayer;
            canonGameHelpButton.OnClick -= OnCanonGameHelpClicked;
            canonGame.CanonGameCompleted -= OnCanonComplete;
            lastScore = e.Zone.score;
            miniGameTransition.OnTransitionCompleted += OnCanonGameTransitionHidden;
            miniGameTransition.SetLocalizedText( "BCC_GENERAL_UI_7", new string[]{ e.Zone.score.ToString() } );
            miniGameTransition.Show();
        }

        void OnTrueFalseComplete( object sender, ScoreEventArgs e )
        {
            Debug.Log( this + " OnTrueFalseComplete" );
            trueOrFalseQuestion.OnLaunchCompleted -= OnTrueFalseComplete;
            lastScore = e.Score;
            miniGameTransition.OnTransitionCompleted += OnTrueOrFalseTransitionHidden;
            // The transition reuses the cannon's result text, filled with the round's score.
            miniGameTransition.SetLocalizedText( "BCC_GENERAL_UI_7", new string[]{ e.Score.ToString() } );
            miniGameTransition.Show();
        }

        void OnTrueOrFalseTransitionHidden( object sender, System.EventArgs e )
        {
            Debug.Log( this + " OnTrueOrFalseTransitionHidden" );
            miniGameTransition.OnTransitionCompleted -= OnTrueOrFalseTransitionHidden;
            trueOrFalseQuestion.HideComplete += ShowBoard;
            trueOrFalseQuestion.Hide();
            gameModel.AdujstTeamPosition( lastScore );
            // ShowLastQuestions is replaced by ChangePlayer, so the return to the board hands the
            // turn on instead of replaying the bombing.
            state = BoardState.ChangePlayer;
        }

        void ShowBoard()
        {
            // One handler serves every activity, so it detaches from all four panels whichever one
            // fired, and none keeps calling it.
            aspirotronGame.HideComplete -= ShowBoard;
            canonGame.HideComplete -= ShowBoard;
            trueOrFalseQuestion.HideComplete -= ShowBoard;
            multipleChoiceQuestion.HideComplete -= ShowBoard;
            boardView.ShowComplete += OnBoardShowComplete;
            boardView.Show();
        }

        void OnBoardShowComplete()
        {
            boardView.ShowComplete -= OnBoardShowComplete;
            // Refreshing the board once it is back leads, through GameBoardUpdated, to the delayed
            // UpdateState for the state set by the finished activity.
            UpdateView();
        }

        void OnCanonGameTransitionHidden( object sender, System.EventArgs e )
        {
            miniGameTransition.OnTransitionCompleted -= OnCanonGameTransitionHidden;
            canonGame.HideComplete += ShowBoard;
            canonGame.Hide();
            gameModel.AdujstTeamPosition( lastScore );
        }

        void OnAspirotronGameTransitionHidden( object sender, System.EventArgs e )
        {
            miniGameTransition.OnTransitionCompleted -= OnAspirotronGameTransitionHidden;
            aspirotronGame.HideComplete += ShowBoard;
            aspirotronGame.Hide();
            gameModel.AdujstTeamPosition( lastScore );
        }

        void UpdateView()
        {
            boardView.UpdateView();
        }
    }
}
