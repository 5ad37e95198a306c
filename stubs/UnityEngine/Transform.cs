// Stand-in for the Unity engine: Transform, the position, rotation and scale of a GameObject in its hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler( value ); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint( m_LocalPosition ); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse( m_Parent.rotation ) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler( value ); }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale( m_Parent.lossyScale, m_LocalScale ); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS( m_LocalPosition, m_LocalRotation, m_LocalScale );
				return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 TransformPoint( Vector3 position ) { return localToWorldMatrix.MultiplyPoint3x4( position ); }
		public Vector3 InverseTransformPoint( Vector3 position ) { return worldToLocalMatrix.MultiplyPoint3x4( position ); }

		public void Translate( Vector3 translation ) { position += rotation * translation; }
		public void Translate( float x, float y, float z ) { Translate( new Vector3( x, y, z ) ); }

		public void Rotate( float xAngle, float yAngle, float zAngle ) { m_LocalRotation = m_LocalRotation * Quaternion.Euler( new Vector3( xAngle, yAngle, zAngle ) ); }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if( m_Parent == value ) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				if( m_Parent != null ) m_Parent.m_Children.Remove( this );
				m_Parent = value;
				if( m_Parent != null ) m_Parent.m_Children.Add( this );
				position = pos;
				rotation = rot;
				if( m_Parent != null )
				{
					Vector3 ps = m_Parent.lossyScale;
					m_LocalScale = new Vector3( ps.x != 0f ? scale.x / ps.x : 0f, ps.y != 0f ? scale.y / ps.y : 0f, ps.z != 0f ? scale.z / ps.z : 0f );
				}
				else m_LocalScale = scale;
				if( wasActive != gameObject.activeInHierarchy ) EngineHost.ActiveChanged( gameObject );
			}
		}

		// Hangs the transform under a parent without touching its local values (used by Instantiate).
		internal void AttachLocal( Transform newParent )
		{
			m_Parent = newParent;
			if( newParent != null ) newParent.m_Children.Add( this );
		}

		// Takes the transform out of its parent's children when its object is destroyed.
		internal void Detach()
		{
			if( m_Parent != null ) m_Parent.m_Children.Remove( this );
			m_Parent = null;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while( t.m_Parent != null ) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }
		public int GetChildCount() { return m_Children.Count; }
		/// <summary>
		/// An index outside the children gives ArgumentOutOfRangeException from the list in this
		/// stub, where Unity throws a UnityException saying the transform child is out of bounds.
		/// </summary>
		public Transform GetChild( int index ) { return m_Children[index]; }

		public Transform Find( string name )
		{
			Transform t = this;
			foreach( string part in name.Split( '/' ) )
			{
				Transform found = null;
				foreach( Transform child in t.m_Children )
				{
					if( child.name == part ) { found = child; break; }
				}
				if( found == null ) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild( string name ) { return Find( name ); }

		public IEnumerator GetEnumerator() { return new List<Transform>( m_Children ).GetEnumerator(); }

		internal override void CopyStateTo( Component clone )
		{
			Transform t = (Transform)clone;
			t.m_LocalPosition = m_LocalPosition;
			t.m_LocalRotation = m_LocalRotation;
			t.m_LocalScale = m_LocalScale;
		}
	}
}
