namespace CameraShooting
{
	/// <summary>
	/// 敵の状態. WAIT comes first: it is the state an enemy has from Awake on.
	/// </summary>
	public enum EnemyState
	{
		WAIT,
		MOVE,
		DESTROY
	}
}
