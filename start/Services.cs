// The host's part: the store, cloud and time services' objects of the main scene.
using UnityEngine;

public static partial class Scenes
{
	static void BuildServices()
	{
		// The store and cloud managers hold their platform halves (iap_An/iap_IOS, save_AN/save_IOS)
		// as children, filled by the wiring rule; the TimeManager makes itself (TimeManager.instance).
		Make<InAppPurchaseManager>("InAppPurchaseManager");
		Make<CloudSaveManager>("CloudSaveManager");
	}
}
