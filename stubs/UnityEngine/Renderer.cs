// Stand-in for the Unity engine: Renderer, keeps whether it shows and its materials; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		/// <summary>
		/// A zero-size box at the transform's position, where Unity gives the world-space box
		/// around the drawn mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds( transform.position, Vector3.zero ); } }

		public Material material
		{
			get
			{
				if( m_Materials.Length == 0 ) m_Materials = new Material[] { new Material( (Shader)null ) };
				return m_Materials[0];
			}
			set
			{
				if( m_Materials.Length == 0 ) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public Material[] materials
		{
			get { return m_Materials; }
			set { m_Materials = value ?? new Material[0]; }
		}

		internal override void CopyStateTo( Component clone )
		{
			Renderer r = (Renderer)clone;
			r.enabled = enabled; r.castShadows = castShadows; r.receiveShadows = receiveShadows;
			r.m_Materials = (Material[])m_Materials.Clone();
		}
	}
}
