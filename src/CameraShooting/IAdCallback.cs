namespace CameraShooting
{
	/// <summary>
	/// Receives how a rewarded ad ended.
	/// </summary>
	public interface IAdCallback
	{
		void OnAdFinished ();

		void OnAdSkipped ();

		void OnAdFailed ();
	}
}
