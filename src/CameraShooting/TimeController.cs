/*
 * Counts down the stage time and ends the stage when it runs out. ResetTime restores the limit and
 * StartCountDown records the start. While the state is RUNNING, Update works out the remaining
 * whole seconds from level time and calls StopGame once when they reach zero.
 */
using UnityEngine;

using UnityEngine.UI;

namespace CameraShooting
{
	public class TimeController : MonoBehaviour
	{
		public GameStateController gameStateController;
		public Text timeText;

		private float startedTime;
		private int limitSec;
		private int remainingTime;
		private int elapsedTime;
		private bool isTimeUp;

		public bool TimeUp ()
		{
			return isTimeUp;
		}

		public int RemainingTime {
			get {
				return remainingTime;
			}
		}

		public int ElapsedTime {
			get { return elapsedTime; }
		}

		// Use this for initialization
		void Start ()
		{
			// 初期値
			ResetTime ();
			UpdateTimeUI ();
			// This replaces any inspector value, so the GameStateController must be on this same
			// object.
			gameStateController = gameObject.GetComponent<GameStateController> ();
		}

		public void ResetTime ()
		{
			remainingTime = limitSec = GameDataManager.DEFAULT_TIME;
			elapsedTime = 0;
			isTimeUp = false;
			UpdateTimeUI ();
		}

		// Update is called once per frame
		void Update ()
		{
			if (gameStateController.GameState != GameState.RUNNING) {
				// ゲーム状態でない場合は処理しない
				return;
			}
			if (isTimeUp) {
				return;
			}
			// 経過時間を計算
			elapsedTime = (int)(Time.timeSinceLevelLoad - startedTime);
			// 残り時間を計算
			remainingTime = limitSec - elapsedTime;
			// UI更新
			UpdateTimeUI ();
			// 時間切れでゲームオーバー
			if (remainingTime <= 0) {
				// Example: with a limit of 60 started at 12.3 s, at 72.4 s elapsed is 60 and
				// remaining is 0, so the stage stops; isTimeUp then blocks repeat calls.
				TimeUpGame ();
			}
		}

		void UpdateTimeUI ()
		{
			// 残り時間を表示。
			timeText.text = string.Format ("{0:d}", remainingTime);
		}

		void TimeUpGame ()
		{
			gameStateController.StopGame ();
			isTimeUp = true;
		}

		public void StartCountDown ()
		{
			startedTime = Time.timeSinceLevelLoad;
		}
	}

}
