// Stand-in for the Unity Ads plug-in (namespace UnityEngine.Advertisements): rewarded video adverts.
// Nothing is shown here. An advert is always ready, and asking to show one reports it at once as
// watched to the end (ShowResult.Finished) to the caller's result callback, unless a test has
// called SkipNext() first: that advert is reported skipped. After NoneReadyNext() the next
// readiness check finds none ready.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool skipNext;
		static bool noneReadyNext;

		/// <summary>For tests only: the next advert is skipped before its end.</summary>
		public static void SkipNext() { skipNext = true; }

		/// <summary>For tests only: the next readiness check finds no advert ready.</summary>
		public static void NoneReadyNext() { noneReadyNext = true; }

		public static bool IsReady(string placementId)
		{
			bool ready = !noneReadyNext;
			noneReadyNext = false;
			return ready;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = skipNext ? ShowResult.Skipped : ShowResult.Finished;
			skipNext = false;
			Debug.Log("Advertisement: " + placementId + " (nothing shown)");
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(result);
			}
		}
	}
}
