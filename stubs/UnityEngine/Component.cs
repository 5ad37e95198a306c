// Stand-in for the Unity engine: Component, a part attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set { if( m_GameObject != null ) m_GameObject.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }


		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return m_GameObject.GetComponent( type ); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive ) { return m_GameObject.GetComponentsInChildren<T>( includeInactive ); }

		public void SendMessage( string methodName ) { m_GameObject.SendMessage( methodName, null, SendMessageOptions.RequireReceiver ); }

		// Copies the engine state of a component onto its clone (Instantiate); scripts copy their fields instead.
		internal virtual void CopyStateTo( Component clone ) { }
	}
}
