namespace CameraShooting
{
	/// <summary>
	/// Receives the name that an animation reports when it finishes.
	/// </summary>
	public interface IAnimationCallback
	{
		void OnAnimationFinished (string what);
	}
}
