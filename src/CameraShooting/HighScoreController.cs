/*
 * Keeps the best score and the best level in memory and in a FlatBuffers file under persistent
 * storage. Both values are loaded when the singleton wakes, and the file is rewritten whenever
 * either value improves. Score and level are tracked separately, so the stored pair need not come
 * from the same run. ResetHighScore clears both the file and the in-memory values.
 */
using UnityEngine;
using Google.FlatBuffers;
using System.IO;

using CameraShooting.Save;

namespace CameraShooting
{
    /// <summary>
    /// ハイスコアの保存と読み込みを司るクラス
    /// </summary>
    [Prefab("Prefabs/HighScoreController")]
    public class HighScoreController : SingletonMonoBehavior<HighScoreController>
    {
        private string filePath;
        private int highScore = 0;
        private int highLevel = 0;

        public string FilePath
        {
            get { return filePath; }
        }

        public int Score
        {
            get { return highScore; }
        }

        public int Level
        {
            get { return highLevel; }
        }

        /// <summary>
        /// インスタンス準備
        /// </summary>
        protected override void Awake()
        {
            Persistent = true;
            base.Awake();

            filePath = Path.Combine(Application.persistentDataPath, "hgih.dat");
            Debug.Log(filePath + "," + highScore);
            ReadHighScoreFromFile(filePath);
        }

        public void UpdateHighScoreIfNewRecord(int score, int level)
        {
            bool isNewRecord = false;
            // Each value is compared on its own: with a record of 500 at level 4, a run of 300 at
            // level 5 keeps 500, raises the level to 5 and then writes the file.
            if (score > highScore)
            {
                highScore = score;
                isNewRecord = true;
            }
            if (level > highLevel)
            {
                highLevel = level;
                isNewRecord = true;
            }
            if (isNewRecord)
            {
                WriteHighScoreToFile(filePath);
            }
        }

        private void ReadHighScoreFromFile(string path)
        {
            if (File.Exists(path))
            {
                byte[] buffer = File.ReadAllBytes(path);
                ByteBuffer bb = new ByteBuffer(buffer);
                HighScore root = HighScore.GetRootAsHighScore(bb);
                highLevel = root.Level;
                highScore = root.Score;
            }
            else
            {
                // A missing file means there is no record yet, so both values start at zero.
                highLevel = 0;
                highScore = 0;
            }
        }

        private void WriteHighScoreToFile(string path)
        {
            // The builder starts at size 1 and grows as fields are added; only the finished slice
            // from DataBuffer.Position, builder.Offset bytes long, is written.
            FlatBufferBuilder builder = new FlatBufferBuilder(1);

            HighScore.StartHighScore(builder);
            HighScore.AddLevel(builder, highLevel);
            HighScore.AddScore(builder, highScore);

            var offset = HighScore.EndHighScore(builder);
            builder.Finish(offset.Value);

            using (var ms = new MemoryStream(builder.DataBuffer.ToFullArray(), builder.DataBuffer.Position, builder.Offset))
            {
                File.WriteAllBytes(path, ms.ToArray());
            }
        }

        public void ResetHighScore()
        {
            File.Delete(filePath);
            highScore = 0;
            highLevel = 0;
        }

        void Start()
        {
        }
    }
}
