// Stand-in for the UI extensions namespace (UnityEngine.UI.Extensions): the game's code only
// imports it, so it holds one placeholder type for its `using` to bind.
namespace UnityEngine.UI.Extensions
{
	static class ExtensionsNamespace
	{
	}
}
