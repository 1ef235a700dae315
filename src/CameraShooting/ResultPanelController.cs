/*
 * Wraps one result panel. Awake finds the parent PanelDialogController, the title Text and the
 * three buttons by object name, then hides the panel. SetUp writes the title and button labels,
 * SetActive shows or hides the panel, and OnClick passes a button key to the parent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CameraShooting
{
	public class ResultPanelController : MonoBehaviour
	{
		public GameObject panel;

		private PanelDialogController controller;
		private Text titleText;
		private Button positiveButton, neutralButton, negativeButton;

		// Use this for initialization
		void Awake ()
		{
			controller = GetComponentInParent<PanelDialogController> ();
			// This takes the first active Text in the hierarchy, so the title must come before any
			// button label in child order.
			titleText = GetComponentInChildren<Text> ();
			var buttons = GetComponentsInChildren<Button> ();
			foreach (var button in buttons) {
				switch (button.name) {
				case "PositiveButton":
					positiveButton = button;
					break;
				case "NegativeButton":
					negativeButton = button;
					break;
				case "NeutralButton":
					neutralButton = button;
					break;
				}
			}
			// Hidden at Awake so that it starts closed before any ShowResult call; after the
			// search, which skips inactive children.
			panel.SetActive (false);
		}

		public void SetUp (string title, string positive, string negative, string neutral = null)
		{
			titleText.text = title;
			positiveButton.GetComponentInChildren<Text> ().text = positive;
			negativeButton.GetComponentInChildren<Text> ().text = negative;
			// Passing null for neutral hides the third button; a non-null label shows it again.
			if (neutral == null) {
				neutralButton.gameObject.SetActive (false);
			} else {
				neutralButton.gameObject.SetActive (true);
				neutralButton.GetComponentInChildren<Text> ().text = neutral;
			}
		}

		public void SetActive (bool b)
		{
			panel.SetActive (b);
		}

		public void OnClick (string what)
		{
			controller.OnClickResultPanel (what);
		}
	}

}
