/*
 * Labels both result panels, shows the one that matches the stage outcome, and turns button keys
 * into game actions. A lost stage can be continued through a rewarded ad, whose callbacks arrive
 * here.
 */
using UnityEngine;

namespace CameraShooting
{
	public class PanelDialogController : MonoBehaviour, IAdCallback
	{
		public GameStateController controller;
		public ResultPanelController stageClear, gameOver;
		public UnityAdsRewarded ad;
		private int count = 0;

		void Start ()
		{
			gameOver.SetUp ("Game Over",
			                "Continue (Ad)",
			                "Exit",
			                "New Game");
			stageClear.SetUp ("Stage Clear",
			                  "Next Stage",
			                  "Exit",
			                  "Save and Exit");
		}

		public void ShowResult (bool isClear)
		{
			gameOver.SetActive (!isClear);
			stageClear.SetActive (isClear);
		}

		public void OnClickResultPanel (string what)
		{
			switch (what) {
			case "Positive":
				// Positive means "Next Stage" on a clear and "Continue (Ad)" otherwise; the
				// continue itself happens only in OnAdFinished.
				if (GameDataManager.Instance.IsClear ()) {
					controller.GoToNextStage ();	
				} else {
					// 広告を出して成功したらpositiveを実行する
					ad.ShowRewardedAd ();
				}
				break;
			case "Negative":
				controller.ExitGame ();
				break;
			case "Neutral":
				if (GameDataManager.Instance.IsClear ()) {
					controller.SaveGame ();
				} else {
					controller.RestartGame ();
				}
				break;
			}
		}

		public void OnAdFinished ()
		{
			controller.ContinueTheGame ();
		}

		public void OnAdSkipped ()
		{
			
		}

		public void OnAdFailed ()
		{
			count++;
			// The counter is never reset here, so after the fourth failure in this object's
			// lifetime, every later failure also continues the game.
			if (count > 3) {
				controller.ContinueTheGame ();
			}
		}
	}
}
