// Stand-in for the Unity Ads plug-in (namespace UnityEngine.Advertisements): rewarded video adverts.
// Nothing is shown here. An advert is always ready, and asking to show one reports it at once as
// watched to the end (ShowResult.Finished) to the caller's result callback.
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
		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Advertisement: " + placementId + " (nothing shown)");
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(ShowResult.Finished);
			}
		}
	}
}
