/*
 * Queues 3D line segments and draws them with GL after the camera renders. SetLine writes through
 * the static instance set in Awake, so a DebugDraw3D must be awake on a camera before any call.
 * OnPostRender draws the queue and then empties it, so lines must be submitted again every frame.
 */
using UnityEngine;

/// <summary>
/// 3D描画
/// </summary>
/// <remarks>
/// 使用法
/// カメラからDebugDraw3DをアタッチしてlineMaterialを使用するマテリアルに設定する。
/// DebugDraw3D.SetLineを呼び出して描画させる。
/// </remarks>
public class DebugDraw3D : MonoBehaviour
{
	public struct Line3DSegment
	{
		public Color col;
		public Vector3 p0;
		public Vector3 p1;
	}

	public Material m_lineMaterial;

	protected static DebugDraw3D m_instance = null;

	protected Line3DSegment[] m_line3DSegmentBuf;
	protected int m_numLine3D;

	public int LINE3D_BUFFER_NUM = 10;
	
	/// <summary>
	/// ラインを描画する
	/// 毎フレームに行う。
	/// </summary>
	static public bool SetLine( Line3DSegment seg )
	{
		// The buffer is sized once in Awake; when it is full, the segment is dropped for this
		// frame and false is returned.
		if( m_instance.m_numLine3D >= m_instance.LINE3D_BUFFER_NUM )
		{
			return false;
		}
		m_instance.m_line3DSegmentBuf[ m_instance.m_numLine3D++ ] = seg;
		return true;
	}
	
	// Use this for initialization
	void Awake ()
	{
		m_instance = this;
		
		m_line3DSegmentBuf = new Line3DSegment[LINE3D_BUFFER_NUM];
		for( int i=0; i<LINE3D_BUFFER_NUM; i++ )
		{
			m_line3DSegmentBuf[i] = new Line3DSegment();
		}
	}

	void OnPostRender()
	{
		GL.PushMatrix();

		m_lineMaterial.SetPass( 0 );
		// Points are run through this camera's projection matrix rather than the orthographic 0 to
		// 1 space used by the 2D version.
		GL.LoadProjectionMatrix( camera.projectionMatrix );
		GL.Begin(GL.LINES);
		{
			for( int i=0; i<m_numLine3D; i++ )
			{
				Line3DSegment line = m_line3DSegmentBuf[i];
				GL.Color(line.col);
				GL.Vertex3( (float)line.p0.x, (float)line.p0.y,  (float)line.p0.z );
				GL.Vertex3( (float)line.p1.x, (float)line.p1.y,  (float)line.p1.z );
			}
		}
		GL.End();

		GL.PopMatrix();
		// Resetting the count after drawing means each frame shows only the lines queued since the
		// previous render.
		m_numLine3D = 0;
	}

	void OnDestroy()
	{
		m_instance = null;
	}

}
