/*
 * Stores one FlatBuffers record of score and level in a file under persistent storage so a run can
 * be resumed later, and reading that record also deletes the file.
 */
using UnityEngine;
using System.IO;
using Google.FlatBuffers;
using CameraShooting.Save;

namespace CameraShooting {
    public class ContinueDataController : SingletonMonoBehavior<ContinueDataController> {
        private string filePath;

        protected override void Awake() {
            Persistent = true;
            base.Awake();
            filePath = Path.Combine(Application.persistentDataPath, "con.dat");
        }

        public bool HasContinueData() {
            return File.Exists(filePath);
        }

        /// <summary>
        /// The file is deleted right after parsing, so each save can be resumed once and
        /// HasContinueData returns false afterwards.
        /// </summary>
        public ContinueData ReadContinueData() {
            byte[] buffer = File.ReadAllBytes(filePath);
            ByteBuffer bb = new ByteBuffer(buffer);
            ContinueData root = ContinueData.GetRootAsContinueData(bb);
	
			DeleteContinueData();
			
            return root;

        }

        public void WriteContinueData(int score, int level) {
            FlatBufferBuilder builder = new FlatBufferBuilder(1);

            ContinueData.StartContinueData(builder);
            ContinueData.AddLevel(builder, level);
            ContinueData.AddScore(builder, score);

            var offset = ContinueData.EndContinueData(builder);
            builder.Finish(offset.Value);

            // The builder fills its buffer from the end, so the finished bytes start at
            // DataBuffer.Position and run for builder.Offset bytes.
            using (var ms = new MemoryStream(builder.DataBuffer.ToFullArray(), builder.DataBuffer.Position, builder.Offset)) {
                File.WriteAllBytes(filePath, ms.ToArray());
            }
        }

        public void DeleteContinueData() {
			File.Delete(filePath);
        }
    }
}
