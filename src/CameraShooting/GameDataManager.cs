/*
 * Holds the current run's score, combo, level and defeated-enemy count in one eagerly created
 * singleton, and moves them from stage to stage. A snapshot of level and score taken at each stage
 * start lets ContinueTheGame restart that stage. Save and StartGameWithSavedData go through the
 * continue file instead. Clearing a stage is judged by the Quota, which every change of level
 * updates.
 */
using UnityEngine;

namespace CameraShooting {
    public sealed class GameDataManager {

        // シングルトンインスタンス
        private static readonly GameDataManager instance = new GameDataManager();
        public static readonly int DEFAULT_TIME = 30;

        // パブリックプロパティ
        public int Score { get; set; }
        public int Combo { get; set; }
        public int MaxCombo { get; private set; }
        public int Level { get; set; }
        public int BeatedEnemies { get; set; }

        public Quota Quota { get; private set; }
        private SaveData recentData = new SaveData();

        // コンストラクタ
        private GameDataManager() {
            // Quota must exist before ResetAll runs, because ResetAll calls Quota.SetLevel.
            Quota = new Quota();
            ResetAll();
        }

        // 静的メソッド
        public static GameDataManager Instance {
            get { return instance; }
        }

        public void ResetAll() {
            Score = 0;
            Combo = 0;
            MaxCombo = 0;
            Level = 1;	// 固定
			Quota.SetLevel(Level);
            BeatedEnemies = 0;

            recentData.SetData(Level, Score);
        }

        public void GoToNextStage() {
            Combo = 0;
            MaxCombo = 0;
            BeatedEnemies = 0;
            Level++;
			Quota.SetLevel(Level);

            // The snapshot holds the score carried into the new stage, and ContinueTheGame
            // restores it on a retry.
            recentData.SetData(Level, Score);
        }

        public void ContinueTheGame() {
            // Score, Levelは直前にセーブした値を使う。
            // これによってEnemySpawnController.InitializePool()で生成するスライムの数が決まる
            // Time.timeは再生の度に0になるのでセーブすると不正確な値になってしまう
            Combo = 0;
            // The retried stage's combo quota must be reached again.
            MaxCombo = 0;
            BeatedEnemies = 0;
            Level = recentData.Level;
            Quota.SetLevel(Level);
            Score = recentData.Score;
        }

        public int AddScore(int score) {
            Score += score;
            return Score;
        }


        public int AddCombo() {
            Combo++;
            // MaxCombo keeps the best streak: a combo of 3, then Combo set back to 0 and two more
            // hits, leaves MaxCombo at 3.
            if (MaxCombo < Combo) {
                MaxCombo = Combo;
            }
            return Combo;
        }


        public int BeatEnemy() {
          
            BeatedEnemies++;
            return BeatedEnemies;
        }

        public bool IsClear() {
            return (Quota.IsClearQuota(BeatedEnemies, MaxCombo));
        }

        public void CheckHighScore() {
            // Only a cleared stage can record a high score.
            if (IsClear()) {
                HighScoreController.Instance.UpdateHighScoreIfNewRecord(Score, Level);
            }
        }

        public void Save() {
            ContinueDataController.Instance.WriteContinueData(Score, Level);
        }

        public void StartGameWithSavedData() {
            var contData = ContinueDataController.Instance.ReadContinueData();

            Score = contData.Score;
            // Play resumes at the level after the saved one, so a saved level 3 starts level 4
            // with the saved score.
            Level = contData.Level + 1;
            Combo = 0;
            BeatedEnemies = 0;
            Quota.SetLevel(Level);
            recentData.SetData(Level, Score);
        }
    }
}
