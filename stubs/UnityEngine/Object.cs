// Stand-in for the Unity engine: Object, the base of everything the engine owns (name, life, find, clone).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextID = 1;

		string m_Name = "";
		int m_InstanceID = s_NextID++;
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public HideFlags hideFlags { get; set; }

		// An asset's copy for Instantiate: its fields as they are, under a new id and a "(Clone)" name.
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = s_NextID++;
			copy.m_Name = m_Name + "(Clone)";
			return copy;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals( object o ) { return this == ( o as Object ) && ( o == null || o is Object ); }
		public override int GetHashCode() { return m_InstanceID; }

		public static implicit operator bool( Object exists ) { return (object)exists != null && !exists.m_Destroyed; }

		public static bool operator ==( Object x, Object y )
		{
			bool xNull = (object)x == null || x.m_Destroyed;
			bool yNull = (object)y == null || y.m_Destroyed;
			if( xNull || yNull ) return xNull && yNull;
			return ReferenceEquals( x, y );
		}

		public static bool operator !=( Object x, Object y ) { return !( x == y ); }

		public static Object Instantiate( Object original ) { return EngineHost.Clone( original, null, null ); }
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) { return EngineHost.Clone( original, position, rotation ); }

		public static void Destroy( Object obj ) { EngineHost.ScheduleDestroy( obj, 0f ); }
		public static void DestroyObject( Object obj ) { Destroy( obj ); }
		public static void DestroyImmediate( Object obj ) { EngineHost.DestroyNow( obj ); }

		public static void DontDestroyOnLoad( Object target )
		{
			GameObject go = target as GameObject;
			if( go == null && target is Component ) go = ( (Component)target ).gameObject;
			// For a child object this stub marks the root of its hierarchy, where Unity only logs
			// a warning that DontDestroyOnLoad works for root objects and keeps nothing.
			if( go != null ) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType( Type type )
		{
			Object[] found = FindObjectsOfType( type );
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType( Type type )
		{
			List<Object> list = new List<Object>();
			foreach( GameObject go in EngineHost.AllGameObjects() )
			{
				if( !go.activeInHierarchy ) continue;
				if( type.IsInstanceOfType( go ) ) list.Add( go );
				foreach( Component c in go.m_Components )
				{
					if( type.IsInstanceOfType( c ) ) list.Add( c );
				}
			}
			// As in Unity, the array's element type is the type asked for, so callers may cast it.
			Object[] result = (Object[])Array.CreateInstance( typeof( Object ).IsAssignableFrom( type ) ? type : typeof( Object ), list.Count );
			list.CopyTo( result );
			return result;
		}

		public static Object[] FindSceneObjectsOfType( Type type ) { return FindObjectsOfType( type ); }
	}
}
