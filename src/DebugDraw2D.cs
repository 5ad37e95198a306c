/*
 * Queues 2D line segments given in screen pixels and draws them with GL after the camera renders.
 * SetLine writes through the static instance set in Awake, so a DebugDraw2D must already be awake
 * on a camera before any call. OnPostRender draws the queue and then empties it, so lines must be
 * submitted again every frame.
 */
using UnityEngine;

/// <summary>
/// 2D描画
/// </summary>
/// <remarks>
/// 使用法
/// カメラからDebugDraw2DをアタッチしてlineMaterialを使用するマテリアルに設定する。
/// DebugDraw2D.SetLineを呼び出して描画させる。
/// </remarks>
public class DebugDraw2D : MonoBehaviour
{
	public struct Line2DSegment
	{
		public Color col;
		public float p0x;
		public float p0y;
		public float p1x;
		public float p1y;
	}

	public Material m_lineMaterial;

	protected static DebugDraw2D m_instance = null;

	protected Line2DSegment[] m_line2DSegmentBuf;
	protected int m_numLine2D;

	public int LINE2D_BUFFER_NUM = 10;
	
	/// <summary>
	/// ラインを描画する
	/// 毎フレームに行う。
	/// </summary>
	static public bool SetLine( Line2DSegment seg )
	{
		// The buffer is sized once in Awake; when it is full, the segment is dropped for this
		// frame and false is returned.
		if( m_instance.m_numLine2D >= m_instance.LINE2D_BUFFER_NUM )
		{
			return false;
		}
		m_instance.m_line2DSegmentBuf[ m_instance.m_numLine2D++ ] = seg;
		return true;
	}
	
	// Use this for initialization
	void Awake ()
	{
		m_instance = this;
		
		m_line2DSegmentBuf = new Line2DSegment[LINE2D_BUFFER_NUM];
		for( int i=0; i<LINE2D_BUFFER_NUM; i++ )
		{
			m_line2DSegmentBuf[i] = new Line2DSegment();
		}
	}

	void OnPostRender()
	{
		GL.PushMatrix();

		m_lineMaterial.SetPass( 0 );
		GL.LoadOrtho();
		GL.Begin(GL.LINES);
		{
			for( int i=0; i<m_numLine2D; i++ )
			{
				Line2DSegment line = m_line2DSegmentBuf[i];
				GL.Color(line.col);
				// Pixels are divided by the screen size to fit the 0 to 1 space set by
				// GL.LoadOrtho; on a 960 by 640 screen, (480, 320) becomes (0.5, 0.5).
				GL.Vertex3( line.p0x / Screen.width, line.p0y / Screen.height,  0.0f );
				GL.Vertex3( line.p1x / Screen.width, line.p1y / Screen.height,  0.0f );
			}
		}
		GL.End();

		GL.PopMatrix();
		// Resetting the count after drawing means each frame shows only the lines queued since the
		// previous render.
		m_numLine2D = 0;
	}

	void OnDestroy()
	{
		m_instance = null;
	}

}
