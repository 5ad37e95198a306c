// Stand-in for the Unity engine: Material, a shader with its colours and textures by property name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material( Shader shader ) { this.shader = shader; }

		public Material( Material source )
		{
			shader = source.shader;
			name = source.name;
			m_Colors = new Dictionary<string, Color>( source.m_Colors );
			m_Textures = new Dictionary<string, Texture>( source.m_Textures );
		}

		public void CopyPropertiesFromMaterial( Material mat )
		{
			m_Colors = new Dictionary<string, Color>( mat.m_Colors );
			m_Textures = new Dictionary<string, Texture>( mat.m_Textures );
		}

		internal override Object CloneAsset()
		{
			Material copy = new Material( this );
			copy.name = name + "(Clone)";
			return copy;
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor( "_Color" ); }
			set { SetColor( "_Color", value ); }
		}

		public Texture mainTexture
		{
			get { return GetTexture( "_MainTex" ); }
			set { SetTexture( "_MainTex", value ); }
		}

		public void SetColor( string propertyName, Color color ) { m_Colors[propertyName] = color; }
		public Color GetColor( string propertyName )
		{
			Color c;
			return m_Colors.TryGetValue( propertyName, out c ) ? c : Color.white;
		}

		public void SetTexture( string propertyName, Texture texture ) { m_Textures[propertyName] = texture; }
		Texture GetTexture( string propertyName )
		{
			Texture t;
			return m_Textures.TryGetValue( propertyName, out t ) ? t : null;
		}

		/// <summary>
		/// It always returns true and activates no shader pass, while Unity's returns false when
		/// the pass cannot be used.
		/// </summary>
		public bool SetPass( int pass ) { return true; }
	}
}
