// Stand-in for the Unity engine (UnityEngine.UIVertex): one vertex of a UI mesh, a plain value
// that is copied, edited and stored back.
namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
		public Vector2 uv1;
	}
}
