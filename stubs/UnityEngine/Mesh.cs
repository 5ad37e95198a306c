// Stand-in for the Unity engine: Mesh, vertex data kept in memory (drawn by nothing).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if( vertices.Length == 0 ) { bounds = new Bounds(); return; }
			Bounds b = new Bounds( vertices[0], Vector3.zero );
			foreach( Vector3 v in vertices ) b.Encapsulate( v );
			bounds = b;
		}
	}
}
