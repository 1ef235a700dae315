using UnityEngine;
using UnityEngine.Advertisements;

namespace CameraShooting
{
	/// <summary>
	/// Shows a rewarded ad and hands how it ended to the IAdCallback on this GameObject.
	/// </summary>
	public class UnityAdsRewarded : MonoBehaviour
	{
		public void ShowRewardedAd ()
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}

		void HandleShowResult (ShowResult result)
		{
			var callback = GetComponent<IAdCallback> ();
			switch (result) {
			case ShowResult.Finished:
				callback.OnAdFinished ();
				break;
			case ShowResult.Skipped:
				callback.OnAdSkipped ();
				break;
			case ShowResult.Failed:
				callback.OnAdFailed ();
				break;
			}
		}
	}
}
