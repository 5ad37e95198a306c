/*
 * Hosts a WebView over a rectangle centred on the object's position and sized by m_ViewableArea,
 * scaled from a 960-wide reference to screen pixels. Start creates and places the view once, and
 * Update and OnGUI pass through to it. OnDestroy tears the view down and clears the reference, so
 * the other members become no-ops. The message hooks are virtual so subclasses such as WebText can
 * override them, and a gizmo draws the same area in the editor.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

// シーン上に登録する場合はAddComponentMenu属性は不要
[AddComponentMenu("")]
public class WebAreaBase : MonoBehaviour {

	/// <summary>
	/// WebViewインスタンス
	/// </summary>
	protected WebView m_webView = null;

	public Vector2 m_ViewableArea;

	/// <summary>
	/// の文書範囲を返します
	/// </summary>
	/// <returns>The rect.</returns>
	private Rect CalcRect()
	{
		// World-space rectangle with its corner half the area below and left of the position; only
		// the gizmo uses it.
		Rect rect = new Rect{
			x		=	transform.position.x - m_ViewableArea.x / 2f,
			y		=	transform.position.y - m_ViewableArea.y / 2f,
			width	=	m_ViewableArea.x,
			height	=	m_ViewableArea.y
		};

		return rect;
	}

	/// <summary>
	/// の文書範囲をスクリーン座標系にして返します
	/// </summary>
	/// <returns>The rect.</returns>
	private Rect CalcScreenRect(){
		float height = Screen.height;
		// Usable width is the screen width capped at height times the device aspect, and ratio
		// maps 960 reference units onto it; a capped width of 1440 gives ratio 1.5.
		float width  = System.Math.Min( (float)Screen.width, height * AppGlobal.GetDeviceAspect() );
		float ratio  = width / m_DefaultWidth;

		float w		= m_ViewableArea.x / 2;
		float h		= m_ViewableArea.y / 2;

		Rect rect = new Rect();
		rect.x 		= (transform.position.x - w) * ratio;
		// World y is negated because screen rows grow downwards.
		rect.y 	    = ((-1.0f * transform.position.y) - h) * ratio;
		rect.width 	= m_ViewableArea.x * ratio;
		rect.height = m_ViewableArea.y * ratio;

		// Moves the origin to the screen centre, with Screen.width / 2 in integer division.
		// Example: position (0,0), area 400x200, ratio 1.5 on 1920x1080 gives x -300+960 = 660, y
		// -150+540 = 390, size 600x300.
		rect.x += Screen.width / 2;
		rect.y += Screen.height / 2;

		return rect;
	}

	/// <summary>
	/// デフォルトの文書表示範囲を指定する
	/// </summary>
	protected float m_DefaultWidth   = 960f;
	protected float m_DefaultHeight  = 640f;

    /// <summary>
    /// Start this instance.
    /// </summary>
    public void Start(){
		// Prevents a second view when Start runs again, for instance through WebText.Start calling
		// it.
		if( m_webView != null ){
			return;
		}

		m_webView = WebView.CreateInstance( name );

		Rect rect = CalcScreenRect();
		m_webView.SetRect( rect.x, rect.y, rect.width, rect.height );
		m_webView.Show();
	}

	private void Update(){
		if( m_webView == null ){
			return;
		}
		m_webView.CallUpdate();
	}

	private void OnGUI(){
		if( m_webView == null ){
			return;
		}
		m_webView.CallOnGUI();
	}

	private void OnDestroy(){
		if( m_webView == null ){
			return;
		}
		m_webView.Destroy();
		// Clearing the field makes the null guards in the other methods skip the destroyed view.
		m_webView = null;
	}

	protected virtual void ReceiveMessage(string message){
		message = WWW.UnEscapeURL( message );
	}

	//WebView での LoadURL が呼び出された時に送られる。リンクが選択された時、ページが読み込まれる前に呼び出される。
	protected virtual void LoadRequestMessage(string message){
		message = WWW.UnEscapeURL( message );
	}

	protected virtual void StartLoadMessage(string message){
		message = WWW.UnEscapeURL( message );
	}

	protected virtual void FinishLoadMessage(string message){
		message = WWW.UnEscapeURL( message );
	}

	protected virtual void LoadErrorMessage(string message){
		message = WWW.UnEscapeURL( message );
	}

	public void Show(){
		if( m_webView == null ){
			return;
		}
		m_webView.Show();
	}

	public void Hide(){
		if( m_webView == null ){
			return;
		}
		m_webView.Hide();
	}

	public bool IsShow(){
		if( m_webView == null ){
			return false;
		}
		return m_webView.IsShow();
	}

	public void FadeOut(float time){
		if( m_webView == null ){
			return;
		}
		m_webView.FadeOut( time );
	}

	public void FadeIn(float time){
		if( m_webView == null ){
			return;
		}
		m_webView.FadeIn( time );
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
}
