// Stand-in for the Unity engine: GameObject, a named object holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject() : this( "New Game Object" ) { }

		public GameObject( string name, params Type[] components )
		{
			base.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add( m_Transform );
			EngineHost.Register( this );
			foreach( Type t in components ) AddComponent( t );
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored, while Unity throws when the tag is not defined in the
			// project's tag list.
			set { m_Tag = value; }
		}

		/// <summary>
		/// Any int is kept, while Unity reports an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if( m_Destroyed || !m_ActiveSelf ) return false;
				Transform parent = m_Transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive( bool value )
		{
			if( m_ActiveSelf == value ) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if( was != activeInHierarchy ) EngineHost.ActiveChanged( this );
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type componentType ) { return EngineHost.AddComponent( this, componentType ); }
		public Component AddComponent( string className )
		{
			Type t = EngineHost.FindType( className );
			return t != null ? AddComponent( t ) : null;
		}

		public T GetComponent<T>()
		{
			foreach( Component c in m_Components ) if( c is T ) return (T)(object)c;
			return default( T );
		}

		public Component GetComponent( Type type )
		{
			foreach( Component c in m_Components ) if( type.IsInstanceOfType( c ) ) return c;
			return null;
		}

		// As in Unity, the array's element type is the type asked for, so callers may cast it.
		static Component[] TypedArray( Type type, List<Component> list )
		{
			Component[] result = (Component[])Array.CreateInstance( typeof( Component ).IsAssignableFrom( type ) ? type : typeof( Component ), list.Count );
			list.CopyTo( result );
			return result;
		}

		public T GetComponentInChildren<T>()
		{
			Component c = GetComponentInChildren( typeof( T ) );
			return c != null ? (T)(object)c : default( T );
		}

		public Component GetComponentInChildren( Type type )
		{
			if( activeInHierarchy )
			{
				Component c = GetComponent( type );
				if( c != null ) return c;
			}
			foreach( Transform child in m_Transform )
			{
				Component c = child.gameObject.GetComponentInChildren( type );
				if( c != null ) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>( false ); }
		public T[] GetComponentsInChildren<T>( bool includeInactive )
		{
			List<T> list = new List<T>();
			foreach( Component c in GetComponentsInChildren( typeof( T ), includeInactive ) ) list.Add( (T)(object)c );
			return list.ToArray();
		}

		public Component[] GetComponentsInChildren( Type type, bool includeInactive )
		{
			List<Component> list = new List<Component>();
			CollectInChildren( type, includeInactive, list );
			return TypedArray( type, list );
		}

		void CollectInChildren( Type type, bool includeInactive, List<Component> list )
		{
			if( includeInactive || activeInHierarchy )
			{
				foreach( Component c in m_Components ) if( type.IsInstanceOfType( c ) ) list.Add( c );
			}
			foreach( Transform child in m_Transform ) child.gameObject.CollectInChildren( type, includeInactive, list );
		}

		public void SendMessage( string methodName, object value, SendMessageOptions options ) { EngineHost.SendMessage( this, methodName, value, options ); }

		public static GameObject Find( string name )
		{
			if( name.IndexOf( '/' ) >= 0 )
			{
				string path = name.TrimStart( '/' );
				int slash = path.IndexOf( '/' );
				string rootName = slash < 0 ? path : path.Substring( 0, slash );
				foreach( GameObject go in EngineHost.AllGameObjects() )
				{
					if( !go.activeInHierarchy || go.name != rootName ) continue;
					if( name.StartsWith( "/" ) && go.transform.parent != null ) continue;
					Transform t = slash < 0 ? go.transform : go.transform.Find( path.Substring( slash + 1 ) );
					if( t != null && t.gameObject.activeInHierarchy ) return t.gameObject;
				}
				return null;
			}
			foreach( GameObject go in EngineHost.AllGameObjects() )
			{
				if( go.activeInHierarchy && go.name == name ) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just finds nothing and gives null in this stub, unlike Unity,
		/// which throws.
		/// </summary>
		public static GameObject FindWithTag( string tag )
		{
			foreach( GameObject go in EngineHost.AllGameObjects() )
			{
				if( go.activeInHierarchy && go.m_Tag == tag ) return go;
			}
			return null;
		}

		internal void CopyStateTo( GameObject clone )
		{
			clone.m_Tag = m_Tag;
			clone.layer = layer;
			clone.m_ActiveSelf = m_ActiveSelf;
			clone.hideFlags = hideFlags;
		}
	}
}
