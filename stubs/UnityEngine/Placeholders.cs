// Stand-in for the Unity engine namespace UnityEngine.Networking: the game's code only imports it,
// so it holds one placeholder type for its `using` to bind.
namespace UnityEngine.Networking
{
	static class NetworkingNamespace
	{
	}
}
