using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded video adverts. The first access creates a persistent GameObject, so it needs no
/// placement in a scene.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public const string PLACEMENT_REWARDED_VIDEO = "rewardedVideo";

	private static AdsManager instance;

	public static AdsManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("singleton : AdsManager");
			instance = go.AddComponent<AdsManager>();
			DontDestroyOnLoad(go);
		}
		return instance;
	}

	public bool isAdsReady()
	{
		return Advertisement.IsReady(PLACEMENT_REWARDED_VIDEO);
	}

	/// <summary>
	/// _onRewarded runs only when the advert was watched to the end; a skipped or failed advert
	/// gives nothing.
	/// </summary>
	public void ShowAds_Reward_Video(System.Action _onRewarded)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = (ShowResult _result) => {
			if (_result == ShowResult.Finished)
			{
				_onRewarded();
			}
		};
		Advertisement.Show(PLACEMENT_REWARDED_VIDEO, options);
	}
}
