namespace CameraShooting
{
	/// <summary>
	/// Stage flow, in the order GameStateController moves through it.
	/// </summary>
	public enum GameState
	{
		FADE,
		QUOTA,
		READY,
		RUNNING,
		TIMEUP,
		RESULT
	}
}
