// The host's input and output: typed lines become frames, taps and button presses, and the screen
// is printed as the scene, the game state, where the enemies are and each visible, non-empty
// Text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using CameraShooting;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
	/// <summary>Carries out one typed line and returns what it says, then the screen.</summary>
	public static string Do (string line)
	{
		var words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string said;
		if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
			Wait (seconds);
			said = "";
		} else if (words.Length == 1 && words [0] == "tap") {
			said = Tap ();
		} else if (words.Length == 1 && words [0] == "miss") {
			said = Miss ();
		} else if (words.Length == 2 && words [0] == "click") {
			said = Click (words [1]);
		} else {
			said = "Unknown line: " + line + " (wait S, tap, miss, click NAME)\n";
		}
		return said + Screen ();
	}

	public static void Wait (float seconds)
	{
		for (var i = 0; i < Math.Round (seconds * Engine.FramesPerSecond); i++) {
			Engine.Step ();
		}
	}

	/// <summary>The first enemy on screen: its EventTrigger's pointer click at its screen position.</summary>
	public static string Tap ()
	{
		var enemy = Engine.Live<EnemyController> ().FirstOrDefault ();
		if (enemy == null) {
			return "No enemy on screen.\n";
		}
		var camera = GameController ().GetComponent<ScoreController> ().mainCamera;
		enemy.OnClick (new PointerEventData { position = RectTransformUtility.WorldToScreenPoint (camera, enemy.transform.position) });
		Engine.Step ();
		return "";
	}

	/// <summary>A click on the background: its EventTrigger resets the combo.</summary>
	public static string Miss ()
	{
		var controller = GameController ();
		if (controller == null) {
			return "No background to click here.\n";
		}
		controller.GetComponent<ScoreController> ().ResetCombo ();
		Engine.Step ();
		return "";
	}

	public static string Click (string name)
	{
		var buttons = Engine.Live<Button> ().Where (b => b.name == name).ToList ();
		var button = buttons.FirstOrDefault (IsVisible);
		if (button == null) {
			return name + " is not on screen; not pressed.\n";
		}
		if (!button.interactable) {
			return name + " is disabled; not pressed.\n";
		}
		button.onClick.Invoke ();
		Engine.Step ();
		return "";
	}

	public static string Screen ()
	{
		var screen = new StringBuilder ("== " + Engine.Scene);
		var controller = GameController ();
		if (controller != null) {
			screen.Append (" (" + controller.GetComponent<GameStateController> ().GameState + ")");
		}
		screen.AppendLine ();
		var enemies = Engine.Live<EnemyController> ();
		if (enemies.Count > 0) {
			screen.AppendLine ("Enemies at: " + string.Join (" ", enemies.Select (e => (Vector2)e.transform.position)));
		}
		foreach (var text in Engine.Live<Text> ().Where (t => t.text != "" && IsVisible (t))) {
			var button = text.GetComponentInParent<Button> ();
			screen.AppendLine (text.name + ": " + text.text + (button != null && !button.interactable ? " (disabled)" : ""));
		}
		return screen.ToString ();
	}

	static GameObject GameController () => GameObject.FindGameObjectWithTag ("GameController");

	static bool IsVisible (Component component)
	{
		var view = component.GetComponentInParent<View> ();
		return view == null || view.shown;
	}
}
