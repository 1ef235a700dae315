/*
 * Enables the continue button only when saved continue data exists; clicking it loads that data
 * into the game state and then starts the game.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CameraShooting {
    public class ContinueButton : MonoBehaviour {
        public Button button;
		public StartSceneController controller;

		// Use this for initialization
		void Start () {
			button.interactable = ContinueDataController.Instance.HasContinueData();
		}

		public void OnClick() {
			GameDataManager.Instance.StartGameWithSavedData();
			controller.StartNewGame();
		}
    }
}
