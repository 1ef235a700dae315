/*
 * Keeps the score and combo display in step with GameDataManager. AddScore weights points by the
 * current combo and counts a beaten enemy. AddCombo shows the combo text near a screen position,
 * clamped so the text stays on screen. A throttled stream hides the combo text once no new combo
 * has come for displayedSeconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UniRx;

public class ScoreController : MonoBehaviour
{
	public float comboRate;
	public int comboThreadshould;
	public Text scoreText;
	public Text comboText;
	public float displayedSeconds = 0.5f;
	public Camera mainCamera;
	public Canvas canvas;

	private Subject<Unit> comboEvent;
	private Vector2 comboScaleOfScreen;

	private CameraShooting.GameDataManager manager;

	void Start ()
	{
		manager = CameraShooting.GameDataManager.Instance;
		comboEvent = new Subject<Unit> ();
		// Throttle emits only after displayedSeconds with no new event, so each new combo restarts
		// the hide timer.
		comboEvent.Throttle (TimeSpan.FromSeconds (displayedSeconds))
			.Subscribe (value => {
				HideComboUI();
			})
			.AddTo (gameObject);

		var corners = new Vector3[4];
		comboText.text = string.Empty;
		comboText.rectTransform.GetWorldCorners (corners);
		var left_bottom = RectTransformUtility.WorldToScreenPoint (mainCamera, corners [0]);
		var right_top = RectTransformUtility.WorldToScreenPoint (mainCamera, corners [2]);
		// This is half the text's size in screen pixels, from its bottom-left (corner 0) to its
		// top-right (corner 2). It is measured once, so later resizes are not reflected.
		comboScaleOfScreen = new Vector2((right_top.x - left_bottom.x)/2, (right_top.y - left_bottom.y)/2);

		UpdateScoreUI ();
	}

	public void AddScore (int scoreBase)
	{
		// Example: base 100, combo 4 and comboRate 0.1 give 100 × 1.4 = 140, which is then
		// truncated to int.
		var score = scoreBase * (1.0f + (manager.Combo * comboRate));
		manager.AddScore ((int)score);
		manager.BeatEnemy ();

		UpdateScoreUI ();
	}

	public void AddCombo (Vector2 position)
	{
		manager.AddCombo ();
		UpdateComboUI (position);
	}

	public void ResetCombo ()
	{
		manager.Combo = 0;
	}

	public void UpdateScoreUI ()
	{
		if (scoreText != null) {
			scoreText.text = string.Format ("{0:N0}", manager.Score);
		}
	}

	void UpdateComboText(string text, Vector2 position)
	{
		if (comboText != null) {
			comboText.text = text;
			var onScreenPosition = MoveToInsideMainCamera(position);
			var pos = mainCamera.ScreenToWorldPoint (onScreenPosition); 
			comboText.rectTransform.position= new Vector2(pos.x, pos.y);
		}
	}

	Vector2 MoveToInsideMainCamera(Vector2 position)
	{
		var left_bottom = position - comboScaleOfScreen;
		var right_top = position + comboScaleOfScreen;

		float i = 0;
		float j = 0;
		// Shifts the box inward from whichever screen edge it crosses; if the box is larger than
		// the screen, the right and top checks win. With a half-width of 50 at x 30, the box moves
		// 20 to x 50.
		if (left_bottom.x < 0) {
			i = -left_bottom.x;
		}
		if (left_bottom.y < 0) {
			j = -left_bottom.y;
		}
		if (right_top.x > Screen.width) {
			i = -right_top.x + Screen.width;
		}
		if (right_top.y > Screen.height) {
			j = -right_top.y + Screen.height;
		}
		if (i == 0 && j == 0) {
			return position;
		}
		return new Vector2 (position.x + i, position.y + j);
	}

	void UpdateComboUI (Vector2 position)
	{
		if (comboText != null) {
			// Below comboThreadshould the text is cleared and the hide timer is not restarted.
			if (manager.Combo < comboThreadshould) {
				UpdateComboText (string.Empty, Vector2.zero);
			} else {
				UpdateComboText (string.Format ("{0:D} Combos!", manager.Combo), position);
				comboEvent.OnNext (Unit.Default);
			}
		}
	}

	void HideComboUI()
	{
		UpdateComboText (string.Empty, Vector2.zero);
	}
}
