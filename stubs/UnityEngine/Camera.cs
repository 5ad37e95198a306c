// Stand-in for the Unity engine: Camera, keeps its settings and does the projection math; renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag( "MainCamera" );
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }
		public bool orthographic { get; set; }
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public Rect rect { get; set; } = new Rect( 0f, 0f, 1f, 1f );
		/// <summary>
		/// Here this is the whole screen's ratio, ignores rect and cannot be set; Unity uses the
		/// camera's pixel rect and allows setting it.
		/// </summary>
		public float aspect { get { return Screen.height != 0 ? (float)Screen.width / Screen.height : 1f; } }
		/// <summary>
		/// Stays identity here and plays no part in the point math; Unity derives it from the
		/// camera's settings.
		/// </summary>
		public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
		float pixelWidth { get { return Screen.width * rect.width; } }
		float pixelHeight { get { return Screen.height * rect.height; } }

		// Screen point of a world point: the camera's view, then a perspective or orthographic projection onto its pixel rect.
		public Vector3 WorldToScreenPoint( Vector3 position )
		{
			Vector3 v = transform.InverseTransformPoint( position );
			Vector2 half = HalfExtents( v.z );
			float px = Screen.width * rect.x, py = Screen.height * rect.y;
			return new Vector3( px + ( v.x / half.x * 0.5f + 0.5f ) * pixelWidth, py + ( v.y / half.y * 0.5f + 0.5f ) * pixelHeight, v.z );
		}

		public Vector3 ScreenToWorldPoint( Vector3 position )
		{
			Vector2 half = HalfExtents( position.z );
			float px = Screen.width * rect.x, py = Screen.height * rect.y;
			float x = ( ( position.x - px ) / pixelWidth - 0.5f ) * 2f * half.x;
			float y = ( ( position.y - py ) / pixelHeight - 0.5f ) * 2f * half.y;
			return transform.TransformPoint( new Vector3( x, y, position.z ) );
		}

		public Ray ScreenPointToRay( Vector3 position )
		{
			if( orthographic )
			{
				Vector3 o = ScreenToWorldPoint( new Vector3( position.x, position.y, nearClipPlane ) );
				return new Ray( o, transform.forward );
			}
			Vector3 far = ScreenToWorldPoint( new Vector3( position.x, position.y, 1f ) );
			return new Ray( transform.position, far - transform.position );
		}

		// Half width and half height of the view at a distance along the camera's forward axis.
		Vector2 HalfExtents( float distance )
		{
			float h = orthographic ? orthographicSize : (float)System.Math.Tan( fieldOfView * 0.5f * Mathf.Deg2Rad ) * distance;
			if( h == 0f ) h = 1E-06f;
			return new Vector2( h * aspect * ( rect.width / rect.height ), h );
		}

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			Camera c = (Camera)clone;
			c.fieldOfView = fieldOfView; c.nearClipPlane = nearClipPlane; c.farClipPlane = farClipPlane;
			c.orthographic = orthographic; c.orthographicSize = orthographicSize; c.depth = depth;
			c.clearFlags = clearFlags; c.rect = rect;
		}
	}
}
