// Stand-in for Unity Ads. No ad network is reachable here, so every ad answers Failed; only a
// test's own call may set another answer.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static ShowResult answer = ShowResult.Failed;

		public static void Show (string placementId, ShowOptions options) => options.resultCallback?.Invoke (answer);
	}
}
