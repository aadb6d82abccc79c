// Stand-in for the Unity engine's Mesh and MeshFilter (no engine here): the arrays are kept, nothing is drawn.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}

		internal Mesh Copy()
		{
			Mesh copy = new Mesh();
			copy.name = name;
			copy.vertices = (Vector3[])vertices.Clone();
			copy.uv = (Vector2[])uv.Clone();
			copy.triangles = (int[])triangles.Clone();
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_OwnMesh;

		// The first use makes this filter's own copy of a shared mesh, as the engine does.
		public Mesh mesh
		{
			get
			{
				if (!m_OwnMesh)
				{
					m_Mesh = m_Mesh is null ? new Mesh() : m_Mesh.Copy();
					m_OwnMesh = true;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				m_OwnMesh = true;
			}
		}

		internal override void EngineCloned()
		{
			m_OwnMesh = false;
		}
	}
}
