// The engine's part: boots the kept GameManager, builds each scene as its scene file would, and runs the commands read from standard input.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Zenrorel.Gameplay;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.UI;
using Zenrorel.View;
using Zenrorel.VO;

public static class Host
{
	/// <summary>
	/// Set by SoloScene each time the Solo scene is built and used by Run's solo, target and tip
	/// commands; they keep pointing at those objects after another scene loads, which is why Run
	/// checks the scene first.
	/// </summary>
	public static SoloGameOverView soloGameOver;
	public static TargetHolderBehaviour targetHolder;
	public static TipsBehaviour tips;

	/// <summary>
	/// Boots once, then runs one command per line of standard input until the input ends or
	/// Engine.quit becomes true.
	/// </summary>
	public static void Main ()
	{
		Boot ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>
	/// Resets the engine, boots the GameManager object with its models and starts in the PreLoading scene.
	/// </summary>
	public static void Boot ()
	{
		Engine.Reset ();
		// Each entry maps a scene name, as passed to Engine.Load or the scene command, to a
		// builder that makes that scene's objects under a fresh root.
		Engine.scenes["PreLoading"] = () => Build (r => Add<PreLoading> (r, "preLoading"));
		Engine.scenes["Options"] = () => Build (OptionsScene);
		Engine.scenes["Ranking"] = () => Build (RankingScene);
		Engine.scenes["Game"] = () => Build (GameScene);
		Engine.scenes["Solo"] = () => Build (SoloScene);
		GameObject manager = new GameObject ("GameManager");
		// The object stays inactive while its components are added: Unity defers Awake on an
		// inactive object, so GameManager and the models wake together after SetActive (true),
		// with googleAnalytics already assigned.
		manager.SetActive (false);
		manager.AddComponent<GameManager> ().googleAnalytics = manager.AddComponent<GoogleAnalyticsV3> ();
		manager.AddComponent<ConfigsModel> ();
		manager.AddComponent<GameModel> ();
		manager.AddComponent<QuestionsModel> ();
		manager.AddComponent<SoloGameModel> ();
		manager.SetActive (true);
		Engine.Load ("PreLoading");
	}

	public static void Run (string line)
	{
		// Words are split on single spaces; for example "wait 0.5" passes 0.5, parsed with the
		// invariant culture, to Engine.Step, "type name Hello there" sets the InputField on the
		// object named name to "Hello there", and a blank line matches no branch and prints
		// nothing.
		string[] words = line.Trim ().Split (' ');
		// Rest is every word after the first; "target 2 5 1.5" gives type 2, value 5 and a 1.5 s
		// life with size 1 and scale time 0.3 s fixed, and "tip look here arrow" gives Show
		// ("arrow", "look here") when Resources/Images holds an arrow sprite, otherwise the whole
		// rest is the tip's text.
		string rest = string.Join (" ", words.Skip (1));
		// These three commands use the objects SoloScene stored in the static fields, so they run
		// only while the Solo scene is loaded.
		if (new[] { "solo", "target", "tip" }.Contains (words[0]) && Engine.scene != "Solo")
			Engine.Print ("the Solo scene is not loaded");
		else if (words[0] == "wait")
			Engine.Step (float.Parse (rest, CultureInfo.InvariantCulture));
		else if (words[0] == "click")
			Engine.Click (rest);
		else if (words[0] == "type" && Engine.Find (words[1]) != null)
			Engine.Find (words[1]).GetComponent<InputField> ().text = string.Join (" ", words.Skip (2));
		else if (line.Trim () == "key escape")
			Engine.Press (KeyCode.Escape);
		else if (words[0] == "scene")
			Engine.Load (rest);
		else if (words[0] == "solo")
		{
			// The solo command writes its number to the shared solo model before showing the
			// game-over view that SoloScene built.
			GameManager.Instance.Get<SoloGameModel> ().score = int.Parse (rest);
			soloGameOver.Show ();
		}
		else if (words[0] == "target")
			targetHolder.Init (new TargetVO { type = int.Parse (words[1]), value = int.Parse (words[2]), size = 1, scaleTime = 0.3f, lifeTime = float.Parse (words[3], CultureInfo.InvariantCulture) });
		else if (words[0] == "tip" && words.Length > 2 && Resources.Load<Sprite> ("Images/" + words.Last ()) != null)
			tips.Show (words.Last (), string.Join (" ", words.Skip (1).SkipLast (1)));
		else if (words[0] == "tip")
			tips.Show (rest);
		else if (words[0] != "")
			Engine.Print ("unknown command: " + line);
	}

	static void Build (Action<Transform> build)
	{
		// The root takes the name of the scene being loaded and stays inactive while the builder
		// runs, so the components' Awake, such as HelpPopup hooking its closeButton, waits until
		// every field has been filled and rewired.
		GameObject root = new GameObject (Engine.scene);
		root.SetActive (false);
		build (root.transform);
		root.SetActive (true);
	}

	static GameObject Child (Transform parent, string name)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T> (Transform parent, string name) where T : Component
	{
		return (T)Make (Child (parent, name), typeof (T));
	}

	/// <summary>
	/// Adds the component, a label to a button and a transition to a view, then a child object named after
	/// each of its public fields that is still empty.
	/// </summary>
	static Component Make (GameObject go, Type type)
	{
		// The TextMeshPro goes on first because LabelButton.Awake looks it up on the same object,
		// and Awake runs at AddComponent when the object is active.
		if (typeof (LabelButton).IsAssignableFrom (type))
			go.AddComponent<TextMeshPro> ();
		Component c = go.AddComponent (type);
		if (typeof (BaseGameView).IsAssignableFrom (type))
			go.AddComponent<TransitionComponent> ();
		// Components from other assemblies, such as TextMeshPro or tk2dSprite, keep their fields
		// as they are; only the game's own types get children.
		if (type.Assembly != typeof (BaseGameView).Assembly)
			return c;
		// Only fields still null are filled, so value fields and those set by an initializer are
		// left; array fields such as markers or answers are not Component types and stay null,
		// which is why the scene builders fill them, and Component fields recurse, so nested views
		// get their own children.
		foreach (FieldInfo f in type.GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.GetValue (c) == null))
		{
			if (f.FieldType == typeof (GameObject))
				f.SetValue (c, Child (go.transform, f.Name));
			else if (f.FieldType == typeof (Transform))
				f.SetValue (c, Child (go.transform, f.Name).transform);
			else if (typeof (Component).IsAssignableFrom (f.FieldType))
				f.SetValue (c, Make (Child (go.transform, f.Name), f.FieldType));
		}
		return c;
	}

	/// <summary>
	/// Make puts every field's object straight under its owner, so the builders move objects to
	/// give the hierarchy they need; here the close button goes under the popup, so hiding the
	/// popup also blocks its taps, since LabelButton ignores taps when not active in the hierarchy.
	/// </summary>
	static void OptionsScene (Transform r)
	{
		Options options = Add<Options> (r, "options");
		options.closePopupButton.transform.parent = options.popup.transform;
		options.popup.SetActive (false);
	}

	static void RankingScene (Transform r)
	{
		Ranking ranking = Add<Ranking> (r, "ranking");
		// The scene child Make created for the prefab field is destroyed and replaced by a
		// RankingLine built on Engine.Asset ("rankingLine").
		UnityEngine.Object.Destroy (ranking.rankingLinePrefab.gameObject);
		ranking.rankingLinePrefab = (RankingLine)Make (Engine.Asset ("rankingLine"), typeof (RankingLine));
	}

	static void GameScene (Transform r)
	{
		MainGameController game = Add<MainGameController> (r, "game");
		game.roulette.colors = new Color[] { Color.black, new Color (1, 0, 0), new Color (0, 1, 0), new Color (0, 0, 1), new Color (1, 1, 0) };
		OptionsPopup popup = game.optionsPopup;
		// Each button goes under the panel it belongs to, the four main ones under main and
		// confirm and cancel under quit, so a panel's active state gates its buttons.
		foreach (LabelButton button in new[] { popup.musicButton, popup.sfxButton, popup.quitButton, popup.closeButton })
			button.transform.parent = popup.main.transform;
		popup.confirmButton.transform.parent = popup.quit.transform;
		popup.cancelButton.transform.parent = popup.quit.transform;
		game.trueOrFalseQuestion.progressBar.gameObject.AddComponent<tk2dSlicedSprite> ();
		game.trueOrFalseQuestion.answerOne.value = 1;
		foreach (MultipleChoiceQuestionBehaviour question in new[] { game.multipleChoiceQuestion, game.imageMultipleChoiceQuestion })
			question.answers = Enumerable.Range (1, 3).Select (i => Add<QuestionButton> (question.transform, "answer" + i)).ToArray ();
		// Index 0 is blue and 1 red, matching GameModel's team order, since GameBoardView places
		// markers[i] from teams[i].
		game.boardView.markers = new[] { Child (game.boardView.transform, "blueMarker").transform, Child (game.boardView.transform, "redMarker").transform };
		game.canonGame.zones = Enumerable.Range (1, 5).Select (i => Add<CanonZone> (game.canonGame.transform, "zone" + i)).ToArray ();
		foreach (CanonZone zone in game.canonGame.zones)
		{
			// The score is the fifth character of the name: "zone3"[4] is '3', giving score 3 and
			// x 30, so the zones lie in order from 10 to 50, the span CanonGame's aim sweeps.
			zone.score = zone.name[4] - '0';
			zone.transform.localPosition = new Vector3 (zone.score * 10, 0, 0);
		}
		// Each ball's name carries its score; Substring (4) of "ball-2" is "-2", giving -2, and
		// every ball starts hidden so AspirotronGame shows one at a time.
		game.aspirotronGame.balls = new[] { 3, -2, 1, -1, 2, 4 }.Select (s => Add<AspirotronBall> (game.aspirotronGame.transform, "ball" + s)).ToArray ();
		foreach (AspirotronBall ball in game.aspirotronGame.balls)
		{
			ball.score = int.Parse (ball.name.Substring (4));
			ball.gameObject.SetActive (false);
		}
		// The help buttons go under their mini-games so they can be tapped only while that game is
		// active.
		game.canonGameHelpButton.transform.parent = game.canonGame.transform;
		game.aspirotronGameHelpButton.transform.parent = game.aspirotronGame.transform;
	}

	static void SoloScene (Transform r)
	{
		// The views are kept in Host's static fields for Run, and each is deactivated until a
		// command or the game shows it.
		soloGameOver = Add<SoloGameOverView> (r, "soloGameOver");
		soloGameOver.inputField.transform.parent = soloGameOver.nameContent;
		soloGameOver.gameObject.SetActive (false);
		targetHolder = Add<TargetHolderBehaviour> (r, "targetHolder");
		// The first entry is target1, the prefab that a TargetVO of type 1 stands for.
		targetHolder.targets = new List<GameObject> { Engine.Asset ("target1"), Engine.Asset ("target2") };
		// Renamed to "target" so the click command can reach it by that name; each tap then calls
		// Hit.
		targetHolder.button.name = "target";
		targetHolder.button.OnClick += targetHolder.Hit;
		targetHolder.gameObject.SetActive (false);
		tips = Add<TipsBehaviour> (r, "tips");
		tips.asset.transform.parent = tips.assetContainer;
		tips.gameObject.SetActive (false);
	}
}
