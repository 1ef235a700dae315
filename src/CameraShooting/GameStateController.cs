/*
 * Moves a stage through its phases by chaining animations: each animator reports its end through
 * OnAnimationFinished, which starts the next phase. The order is fade-in, mission quota panel,
 * ready-go, then running. TimeController calls StopGame when time runs out, and the time-up
 * animation then leads to ShowResult. The result buttons either dismiss the dialog, which returns
 * to the quota panel, or fade out and load a scene. Other components, such as the enemy spawner
 * and the timer, poll GameState.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CameraShooting
{
	public class GameStateController : MonoBehaviour, IAnimationCallback
	{
		public Animator readyGoAnimator;
		public Animator timeUpDialogAnimator;
		public Animator fadeInOutAnimator;
		public Animator timeUpAnimator;
		public Animator missionPanelAnimator;
		public Text stageText;
		public Text enemyQuotaText;
		public Text comboQuotaText;
		public ScoreController scoreController;
		public TimeController timeController;
		public PanelDialogController panelController;
		public EnemySpawner enemySpawner;
		public WebCameraController webCameraController;

		public GameState GameState { get; private set; }
		private bool newGame = false;

		private AudioManager audioManager;

		// Use this for initialization
		void Start ()
		{
			GameState = GameState.FADE;
			fadeInOutAnimator.SetTrigger ("FadeIn");
			var am = GameObject.FindGameObjectWithTag("AudioManager");
			audioManager = am.GetComponent<AudioManager>();
		}

		public void OnAnimationFinished (string what)
		{
			switch (what) {
			case "FadeIn":
				ShowQuota ();
				break;
			case "Mission":
				StartReadyGo ();
				break;
			case "ReadyGo":
				StartGame ();
				break;				
			case "FadeOut":
				// RestartGame or ExitGame sets newGame when it triggers the fade-out, so this
				// reads the scene they chose.
				if (newGame) {
					SceneManager.LoadScene ("MainGame");
				} else {
					webCameraController.StopWebCamera ();
					SceneManager.LoadScene ("StartScene");
				}
				break;
			case "HideDialog":
				ShowQuota ();
				break;
			case "TimeUp":
				ShowResult ();
				break;
			}
		}

		/// <summary>
		/// Ignores a repeat of the current state; it accepts any other value in any order.
		/// </summary>
		public void OnStateChanged (GameState newState)
		{
			if (GameState == newState) {
				return;	
			}
			GameState = newState;
		}

		public void ShowQuota ()
		{
			OnStateChanged (GameState.QUOTA);
			audioManager.Mission ();
			// This runs both after fade-in and after the result dialog is dismissed, so the texts
			// show the level GameDataManager holds at that moment.
			stageText.text = string.Format ("STAGE {0:D}", GameDataManager.Instance.Level);
			enemyQuotaText.text = string.Format ("{0:D} Enemies", GameDataManager.Instance.Quota.Enemies);
			comboQuotaText.text = string.Format ("{0:D} Combos", GameDataManager.Instance.Quota.Combos);
			missionPanelAnimator.SetTrigger ("Show");
		}

		public void StartReadyGo ()
		{
			OnStateChanged (GameState.READY);
			readyGoAnimator.SetTrigger ("Show");
		}

		public void StartGame ()
		{
			// カウントダウンを開始など
			OnStateChanged (GameState.RUNNING);
			// The state and the countdown start are set in the same call, so the timer's first
			// RUNNING frame already has a start time.
			timeController.StartCountDown ();
			enemySpawner.SetLevel(GameDataManager.Instance.Level);
		}

		public void StopGame ()
		{
			timeUpAnimator.SetTrigger ("Show");
			audioManager.TimeUp ();
			OnStateChanged (GameState.TIMEUP);

			// The result panel appears at once, but the time-up sound and dialog wait for the
			// TimeUp animation to finish.
			CheckResult ();
		}

		void CheckResult ()
		{
			var isClear = GameDataManager.Instance.IsClear ();
			panelController.ShowResult (isClear);
		}

		public void ShowResult ()
		{
			timeUpDialogAnimator.SetTrigger ("Show");

			if (GameDataManager.Instance.IsClear ()) {
				audioManager.StageClear ();
				GameDataManager.Instance.CheckHighScore ();
			} else {
				audioManager.GameOver ();
			}
			// Enemies are despawned here and not in StopGame, so they stay on screen during the
			// time-up animation.
			enemySpawner.DestroyAllEnemies ();

			OnStateChanged (GameState.RESULT);
		}

		public void GoToNextStage ()
		{
			var manager = GameDataManager.Instance;
			manager.GoToNextStage ();
			timeController.ResetTime ();

			timeUpDialogAnimator.SetTrigger ("Dismiss");
		}

		/// <summary>
		/// Unlike GoToNextStage, this also redraws the score text.
		/// </summary>
		public void ContinueTheGame() {
			GameDataManager.Instance.ContinueTheGame();
			timeController.ResetTime ();
			scoreController.UpdateScoreUI ();

			timeUpDialogAnimator.SetTrigger ("Dismiss");
		}

		public void SaveGame ()
		{
			GameDataManager.Instance.Save ();
			// Saving happens before ExitGame, which calls ResetAll on the manager.
			ExitGame ();
		}

		public void RestartGame ()
		{
			var manager = GameDataManager.Instance;
			manager.ResetAll ();
			timeController.ResetTime ();
			fadeInOutAnimator.SetTrigger ("FadeOut");
			newGame = true;
		}

		public void ExitGame ()
		{
			GameDataManager.Instance.ResetAll();
			fadeInOutAnimator.SetTrigger ("FadeOut");
			newGame = false;
		}
	}

}
