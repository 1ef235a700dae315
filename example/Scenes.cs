// The host's part that Unity's scenes, prefabs and animation clips would do: the two scenes and
// the two prefabs built in code. Art and sounds are blank placeholders.
using CameraShooting;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code; Engine runs a builder with Awake held back, so fields filled in after
/// AddComponent are set before any component wakes.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		// Registered under a path so Resources.Load can return it; as a prefab it stays outside
		// the scene and wakes only in a copy.
		Engine.Prefab ("HighScoreController", "Prefabs/HighScoreController").AddComponent<HighScoreController> ();
		// Register has to run before Engine.Begin: loading looks the builder up by name, and a
		// name never registered throws KeyNotFoundException.
		Engine.RegisterScene ("StartScene", BuildStartScene);
		Engine.RegisterScene ("MainGame", BuildMainGame);
	}

	static void BuildStartScene ()
	{
		MakeCamera ();
		var controller = new GameObject ("StartSceneController").AddComponent<StartSceneController> ();
		MakeButton (null, "NewGameButton", "New Game").onClick.AddListener (controller.StartNewGame);
		var continueButton = MakeButton (null, "ContinueButton", "Continue");
		var component = continueButton.gameObject.AddComponent<ContinueButton> ();
		component.button = continueButton;
		component.controller = controller;
		continueButton.onClick.AddListener (component.OnClick);
		var reset = MakeButton (null, "ResetHighScoreButton", "Reset High Score");
		reset.gameObject.AddComponent<DebugOnly> ();
		// Instance is read only when the button is pressed, so the singleton is made then, not
		// while the scene is built.
		reset.onClick.AddListener (() => HighScoreController.Instance.ResetHighScore ());
	}

	static void BuildMainGame ()
	{
		var camera = MakeCamera ();
		var canvas = new GameObject ("Canvas").AddComponent<Canvas> ();

		// Player finds the game by this tag: without it the screen shows no game state and a miss
		// has nothing to click.
		var controller = new GameObject ("GameController") { tag = "GameController" };
		var state = controller.AddComponent<GameStateController> ();
		var score = controller.AddComponent<ScoreController> ();
		var area = controller.AddComponent<StageAreaController> ();
		var time = controller.AddComponent<TimeController> ();
		var spawner = controller.AddComponent<EnemySpawner> ();

		var audio = new GameObject ("AudioManager") { tag = "AudioManager" };
		audio.AddComponent<AudioSource> ();
		var sounds = audio.AddComponent<AudioManager> ();
		sounds.gameOver = new AudioClip ("gameOver");
		sounds.stageClear = new AudioClip ("stageClear");
		sounds.enemyDown = new AudioClip ("enemyDown");
		sounds.ready = new AudioClip ("ready");
		sounds.go = new AudioClip ("go");
		sounds.timeUp = new AudioClip ("timeUp");
		sounds.enemySpawn = new AudioClip ("enemySpawn");
		sounds.mission = new AudioClip ("mission");

		// The header covers the top tenth of the screen; the stage area is what lies below it.
		var header = MakeUI<Image> (null, "Header", new Vector2 (0, 4.5f), new Vector2 (5.625f, 1));
		score.scoreText = MakeText (header.gameObject, "Score", "");
		time.timeText = MakeText (header.gameObject, "Time", "");
		score.comboText = MakeUI<Text> (null, "Combo", Vector2.zero, new Vector2 (2, 0.5f));
		score.comboRate = 0.25f;
		score.comboThreadshould = 2;
		score.mainCamera = camera;
		score.canvas = canvas;
		area.mainCamera = camera;
		area.ui = header;

		// 5.625 × 10 is the whole screen in world units: orthographicSize 5 makes it 10 high, and
		// 720/1280 of that is 5.625 wide.
		var background = MakeUI<RawImage> (null, "CameraBackground", Vector2.zero, new Vector2 (5.625f, 10));
		var webCamera = background.gameObject.AddComponent<WebCameraController> ();
		webCamera.targetCamera = camera;

		// No path, so only the spawner reaches it; Instantiate copies public fields, so these
		// sizes and scoreBase hold for each spawned enemy.
		var enemy = Engine.Prefab ("Enemy");
		enemy.AddComponent<SpriteRenderer> ().size = new Vector2 (0.8f, 0.8f);
		enemy.AddComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 0.8f);
		enemy.AddComponent<EnemyController> ().scoreBase = 100;
		spawner.enemyPrefab = enemy;
		spawner.enemyStack = new GameObject ("EnemyStack");
		spawner.gameStateController = state;
		spawner.stageController = area;

		var fade = MakeAnimated ("Fade", false);
		// Each entry is (seconds after SetTrigger, method sent by SendMessage, argument); it goes
		// out on the first frame at or past its time, 30 frames after the trigger for one second.
		fade.clips ["FadeIn"] = new [] { (1f, "OnAnimationFinished", "FadeIn") };
		fade.clips ["FadeOut"] = new [] { (1f, "OnAnimationFinished", "FadeOut") };

		// Hidden: the View starts with shown false, so the quota texts below stay off the printed
		// screen until the clip sends Appear.
		var mission = MakeAnimated ("MissionPanel", true);
		mission.clips ["Show"] = Shown (2, "Mission");
		state.stageText = MakeText (mission.gameObject, "Stage", "");
		state.enemyQuotaText = MakeText (mission.gameObject, "EnemyQuota", "");
		state.comboQuotaText = MakeText (mission.gameObject, "ComboQuota", "");

		var readyGo = MakeAnimated ("ReadyGo", true);
		// Entries with equal times go in array order, so at 1.5 seconds the text is hidden before
		// the finish is reported.
		readyGo.clips ["Show"] = new [] { (0f, "Appear", null), (0f, "PlayReady", null), (1f, "PlayGo", null), (1.5f, "Disappear", null), (1.5f, "OnAnimationFinished", "ReadyGo") };
		readyGo.gameObject.AddComponent<AudioSource> ();
		var readyGoSE = readyGo.gameObject.AddComponent<ReadyGoAnimatorSE> ();
		readyGoSE.ready = sounds.ready;
		readyGoSE.go = sounds.go;
		MakeText (readyGo.gameObject, "ReadyGo", "Ready... Go!");

		var timeUp = MakeAnimated ("TimeUp", true);
		timeUp.clips ["Show"] = Shown (1.5f, "TimeUp");
		MakeText (timeUp.gameObject, "TimeUp", "Time Up!");

		var dialog = MakeAnimated ("ResultDialog", true);
		// The cast gives the tuple's third element a type; with no other entry, the array type
		// could not be inferred.
		dialog.clips ["Show"] = new [] { (0f, "Appear", (string)null) };
		dialog.clips ["Dismiss"] = new [] { (0.5f, "Disappear", null), (0.5f, "OnAnimationFinished", "HideDialog") };
		var panels = dialog.gameObject.AddComponent<PanelDialogController> ();
		panels.controller = state;
		// UnityAdsRewarded looks up the IAdCallback with GetComponent on its own object, so it
		// sits on the dialog's object.
		panels.ad = dialog.gameObject.AddComponent<UnityAdsRewarded> ();
		panels.stageClear = MakeResultPanel (dialog.gameObject, "StageClearPanel");
		panels.gameOver = MakeResultPanel (dialog.gameObject, "GameOverPanel");

		state.readyGoAnimator = readyGo;
		state.timeUpDialogAnimator = dialog;
		state.fadeInOutAnimator = fade;
		state.timeUpAnimator = timeUp;
		state.missionPanelAnimator = mission;
		state.scoreController = score;
		state.timeController = time;
		state.panelController = panels;
		state.enemySpawner = spawner;
		state.webCameraController = webCamera;
	}

	/// <summary>A clip that shows the object's content until it reports finished.</summary>
	static (float, string, string)[] Shown (float finished, string what) =>
		new [] { (0f, "Appear", null), (finished, "Disappear", null), (finished, "OnAnimationFinished", what) };

	static Camera MakeCamera ()
	{
		var camera = new GameObject ("Main Camera").AddComponent<Camera> ();
		// At x and y 0 the world origin is the screen's centre: with 1280 pixels for 10 units,
		// world (1, 0) is screen (488, 640).
		camera.transform.position = new Vector3 (0, 0, -10);
		return camera;
	}

	static Animator MakeAnimated (string name, bool hidden)
	{
		var obj = new GameObject (name);
		obj.AddComponent<AnimationCallback> ();
		if (hidden) {
			obj.AddComponent<View> ();
		}
		return obj.AddComponent<Animator> ();
	}

	static T MakeUI<T> (GameObject parent, string name, Vector2 position, Vector2 size) where T : Component
	{
		var obj = new GameObject (name);
		obj.transform.parent = parent?.transform;
		// Position is in world units, not relative to the parent. The cast holds because every
		// GameObject is made with a RectTransform.
		obj.transform.position = position;
		((RectTransform)obj.transform).sizeDelta = size;
		return obj.AddComponent<T> ();
	}

	static Text MakeText (GameObject parent, string name, string text)
	{
		var label = MakeUI<Text> (parent, name, Vector2.zero, new Vector2 (1, 0.3f));
		label.text = text;
		return label;
	}

	/// <summary>A button with a Text of the same name inside.</summary>
	static Button MakeButton (GameObject parent, string name, string label)
	{
		var button = MakeUI<Button> (parent, name, Vector2.zero, new Vector2 (2, 0.5f));
		// Screen prints each Text under its own name and Click matches button names, so the
		// printed name is the one to click.
		MakeText (button.gameObject, name, label);
		return button;
	}

	static ResultPanelController MakeResultPanel (GameObject dialog, string name)
	{
		var holder = new GameObject (name);
		holder.transform.parent = dialog.transform;
		var controller = holder.AddComponent<ResultPanelController> ();
		var panel = new GameObject ("Panel");
		panel.transform.parent = holder.transform;
		controller.panel = panel;
		// Labels start empty, and Player.Screen skips empty Text, so the title and buttons are not
		// printed until something writes them.
		MakeText (panel, "Title", "");
		foreach (var what in new [] { "Positive", "Negative", "Neutral" }) {
			// Each pass of foreach has its own what, so every listener passes its own word.
			MakeButton (panel, what + "Button", "").onClick.AddListener (() => controller.OnClick (what));
		}
		return controller;
	}
}

/// <summary>
/// The host's stand-in for an animation moving its object on and off screen: the content under
/// an object with a View is seen only between the clip's Appear and Disappear events.
/// </summary>
public class View : MonoBehaviour
{
	public bool shown;

	/// <summary>
	/// Private, but reached by the Animator's SendMessage, since Engine.Call looks up non-public
	/// methods too.
	/// </summary>
	void Appear () => shown = true;

	void Disappear () => shown = false;
}
