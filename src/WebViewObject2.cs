/*
 * Places the inherited web view by the object's position and m_ViewableArea instead of margins. It
 * overrides SetRect with the same 960-reference scaling and y flip that WebAreaBase uses, draws
 * that area as a gizmo, and TapBack returns to the stored back scene.
 */
using UnityEngine;
using System;

public class WebViewObject2 : WebViewObject
{
	public Vector2 m_ViewableArea;

    /// <summary>
    /// マーカーから演算される中心位置よりの大きさにより矩形のサイズを返す
    /// </summary>
    /// <returns>The rect.</returns>
	private Rect CalcRect()
	{
		Rect rect = new Rect{
			x		=	transform.position.x - m_ViewableArea.x / 2f,
			y		=	transform.position.y - m_ViewableArea.y / 2f,
			width	=	m_ViewableArea.x,
			height	=	m_ViewableArea.y
		};

		return rect;
	}

    // 基準となる解像度
    private const float m_DefaultWidth   =   960.0f;
	
    /// <summary>
    /// マーカーから演算される中心位置と大きさにより、スクリーン位置でのRectを計算する
    /// </summary>
    /// <returns>The screen rect.</returns>
	private Rect CalcScreenRect(){
		float height = Screen.height;
		// Width is capped at height times the device aspect; ratio scales 960 reference units to
		// it, e.g. a capped width of 1440 gives 1.5.
		float width  = Math.Min( (float)Screen.width, height * AppGlobal.GetDeviceAspect() );
        float ratio  = width / m_DefaultWidth;

        float w		= m_ViewableArea.x / 2;
		float h		= m_ViewableArea.y / 2;

        Rect rect = new Rect();
        rect.x 		= (transform.position.x - w) * ratio;
        rect.y 	    = ((-1.0f * transform.position.y) - h) * ratio;
        rect.width 	= m_ViewableArea.x * ratio;
        rect.height = m_ViewableArea.y * ratio;

        // Shifts the origin to the screen centre after flipping world y, since screen rows grow
        // downwards.
        rect.x += Screen.width / 2;
        rect.y += Screen.height / 2;

		Debug.Log("offset screenH:" + Screen.height + " screenW:" + Screen.width + " left:" + rect.x + " top:" + rect.y + " right:" + rect.width + " bottom" + rect.height);

		return rect;
	}

	public override void SetRect(){
		Rect rect	=	CalcScreenRect();
		// Called from the base Awake, so the transform's position at that point decides the
		// placement.
		m_webView.SetRect( rect.x, rect.y, rect.width, rect.height );
	}

	private void OnDrawGizmosSelected()
	{
		Rect rect	=	CalcRect();

		Vector3	seg1	=	new Vector3(rect.x, rect.y, 0);
		Vector3	seg2	=	new Vector3(rect.x, rect.y + rect.height, 0);
		Vector3	seg3	=	new Vector3(rect.x + rect.width, rect.y + rect.height, 0);
		Vector3	seg4	=	new Vector3(rect.x + rect.width, rect.y, 0);

		Gizmos.color	=	new Color(1,0.0f,0.5f, 1);

		Gizmos.DrawLine( seg1,	seg2);
		Gizmos.DrawLine( seg2,	seg3);
		Gizmos.DrawLine( seg3,	seg4);
		Gizmos.DrawLine( seg4,	seg1);
	}

	private void TapBack(){
		// An empty message is passed; ReceiveMessage_back only reads
		// AppGlobal.webBrowserBackScene.
		ReceiveMessage_back( string.Empty );
	}
}
