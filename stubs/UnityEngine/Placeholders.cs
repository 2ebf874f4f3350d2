// Stand-in for the Unity engine namespaces UnityEngine.Networking and UnityEngine.Advertisements:
// the game's code only imports them, so each holds one placeholder type for its `using` to bind.
namespace UnityEngine.Networking
{
	static class NetworkingNamespace
	{
	}
}

namespace UnityEngine.Advertisements
{
	static class AdvertisementsNamespace
	{
	}
}
