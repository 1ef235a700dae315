namespace CameraShooting
{
	/// <summary>
	/// Level and score at the start of a stage.
	/// </summary>
	public class SaveData
	{
		public int Level { get; private set; }

		public int Score { get; private set; }

		public void SetData (int level, int score)
		{
			Level = level;
			Score = score;
		}
	}
}
