// Stand-in for Unity's UI (UnityEngine.UI.VertexHelper): the mesh a Graphic builds before mesh
// effects modify it, kept as a triangle stream (three vertices per triangle, six per quad).
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		readonly List<UIVertex> m_Stream = new List<UIVertex>();

		public void Clear() { m_Stream.Clear(); }

		/// <summary>Fills the list with the mesh's triangle stream, replacing what it held.</summary>
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			stream.AddRange(m_Stream);
		}

		public void AddUIVertexTriangleStream(List<UIVertex> verts) { m_Stream.AddRange(verts); }

		/// <summary>Adds a quad from its four corners, as two triangles (0,1,2) and (2,3,0).</summary>
		public void AddUIVertexQuad(UIVertex[] verts)
		{
			m_Stream.Add(verts[0]); m_Stream.Add(verts[1]); m_Stream.Add(verts[2]);
			m_Stream.Add(verts[2]); m_Stream.Add(verts[3]); m_Stream.Add(verts[0]);
		}
	}
}
