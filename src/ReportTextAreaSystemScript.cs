/*
 * Builds a scrolling text area whose rows are cloned from m_ListItems and written through
 * SystemText_Active_ItemScript components, and invalidates m_FontRenderTexture after every change.
 * Texts replaces all rows. AddLine adds rows, either splitting text on newlines or filling the
 * columns of a chosen template. AddString splits on newlines and <BR> tags and keeps empty pieces.
 * m_IgnoreBlankLine decides whether null or empty lines are skipped or shown as blank rows.
 */
using UnityEngine;
using System;

//-- Class --//
// 報告テキスト描画
[AddComponentMenu("")]
public class ReportTextAreaSystemScript : MonoBehaviour {
	public UIScrollList m_ScrollList;					//!< スクロールリストコンポーネント取得用.
	public GameObject[]	m_ListItems;					//!< リストのアイテム用ゲームオブジェクト.
	public ArrowSliderScript m_ArrowSlider;				//!< 矢印スライドコンポーネント取得用.
	public SystemText_ActiveManagerScript m_FontRenderTexture;
	public string[] texts;
	public bool m_IgnoreBlankLine;
	//! テキスト設定.
	public string[] Texts{
		set{
			// Clearing texts makes a later Start find null, so the inspector lines are not added
			// on top of these.
			texts = null;
			Clear();
			Init( value );
		}
	}
	public void ResetSliderPos() {
		if(m_ArrowSlider) {
			m_ArrowSlider.Slider.Value = 0;
		}
	}
	//! クリアする.
	public void Clear()
	{
		if( m_ScrollList ){
			m_ScrollList.ClearList( true );
		}
	}
	//! 初期化.
	private void Init( string[] inittexts )
	{
		if( inittexts == null ){
			return;
		}
		if( inittexts.Length <= 0 ){
			return;
		}
		//リストにテキストをセット.
		for( int i = 0; i < inittexts.Length; i++ )
		{
			// With m_IgnoreBlankLine off, null and empty entries still get a row, written below as
			// an empty string.
			if( m_IgnoreBlankLine && inittexts[ i ] == null ){
				continue;
			}
			if( m_IgnoreBlankLine && inittexts[ i ].Length <= 0 ){
				continue;
			}
			// Plain text rows always use m_ListItems[0]; the clone is activated in case the
			// template object is kept inactive.
			GameObject obj = Instantiate(m_ListItems[0]) as GameObject;
			if( obj != null ){
				obj.SetActive( true );
				SystemText_Active_ItemScript active_item = obj.gameObject.GetComponentInChildren<SystemText_Active_ItemScript>();
				if( active_item ){
					active_item.m_Text = inittexts[i] !=null ? inittexts[i] : string.Empty;
					active_item.m_Align = FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
				}
				m_ScrollList.AddItem( obj );
			}
		}
		if( m_ArrowSlider ) {
			m_ArrowSlider.AdjustSlider();
		}
		m_FontRenderTexture.Invalidate();
	}
	// Use this for initialization
	void Start () {
		Init( texts );
	}
	public UIListItemContainer AddLine( string line )
	{
		return AddLine( line, Color.white, -1 );
	}
	//! 行を追加.
	public UIListItemContainer AddLine( string line, Color col, float scrolltime = -1)
	{
		// RemoveEmptyEntries drops blank pieces, so a, an empty line and b give two rows. The
		// result is whatever the last piece's AddLineImp returned, null if that piece was skipped,
		// or null when there were no pieces.
		string[] lines = line.Split(new string[]{"\n"}, System.StringSplitOptions.RemoveEmptyEntries);
		UIListItemContainer retObj = null;
        foreach(string l in lines) {
		    retObj = AddLineImp(l, col, scrolltime);
		}

		return retObj;
	}
	private UIListItemContainer AddLineImp( string line, Color col, float scrolltime = -1)
	{
		if( m_IgnoreBlankLine && line == null ){
			return null;
		}
		if( m_IgnoreBlankLine && line.Length <= 0 ){
			return null;
		}
		GameObject obj = Instantiate(m_ListItems[0]) as GameObject;
		if( obj == null ){
			return null;
		}
		obj.SetActive( true );
		SystemText_Active_ItemScript active_item = obj.gameObject.GetComponentInChildren<SystemText_Active_ItemScript>();
		if( active_item ){
			active_item.m_Color = col;
			active_item.m_Text = line !=null ? line : string.Empty;
		}

		// The slider value is read before the row is added and set back to 1 after AdjustSlider,
		// so a view that was at the bottom stays at the bottom.
		bool down = false;
		if( m_ArrowSlider != null ) {
			down = (m_ArrowSlider.Slider.Value >= 1.0f);
		}
		m_ScrollList.AddItem( obj );
		// The default -1 skips scrolling; any scrolltime of 0 or more scrolls the list to the new
		// row over that time.
		if(scrolltime >= 0) {
    		UIListItemContainer item_container = obj.GetComponent<UIListItemContainer>();
    		m_ScrollList.ScrollToItem(item_container, scrolltime);
		}
		if( m_ArrowSlider != null ) {
			m_ArrowSlider.AdjustSlider();
		}
		m_FontRenderTexture.Invalidate();
		if( down && m_ArrowSlider != null ){
			m_ArrowSlider.Slider.Value =1.0f;
		}

		return obj.GetComponent<UIListItemContainer>();
	}

	/// <summary>
	/// Same steps as the overload above, but also sets the row's alignment; within this class only
	/// AddString(str, align) calls it.
	/// </summary>
	private UIListItemContainer AddLineImp( string line, Color col, FontRenderTexture.EAlign align, float scrolltime = -1)
	{
		if( m_IgnoreBlankLine && line == null ){
			return null;
		}
		if( m_IgnoreBlankLine && line.Length <= 0 ){
			return null;
		}
		GameObject obj = Instantiate(m_ListItems[0]) as GameObject;
		if( obj == null ){
			return null;
		}
		obj.SetActive( true );
		SystemText_Active_ItemScript active_item = obj.gameObject.GetComponentInChildren<SystemText_Active_ItemScript>();
		if( active_item ){
			active_item.m_Color = col;
			active_item.m_Text = line !=null ? line : string.Empty;
			active_item.m_Align = align;
		}
		bool down = false;
		if( m_ArrowSlider != null ) {
			down = (m_ArrowSlider.Slider.Value >= 1.0f);
		}
		m_ScrollList.AddItem( obj );
		if(scrolltime >= 0) {
    		UIListItemContainer item_container = obj.GetComponent<UIListItemContainer>();
    		m_ScrollList.ScrollToItem(item_container, scrolltime);
		}
		if( m_ArrowSlider != null ) {
			m_ArrowSlider.AdjustSlider();
		}
		m_FontRenderTexture.Invalidate();
		if( down && m_ArrowSlider != null ){
			m_ArrowSlider.Slider.Value =1.0f;
		}

		return obj.GetComponent<UIListItemContainer>();
	}

	//! 行を追加.
	public UIListItemContainer AddLine( int type, string[] cols, Color color, float scrolltime = -1)
	{
		// Because && binds tighter than ||, an empty cols array always returns null, while null
		// cols return null only with m_IgnoreBlankLine set. Otherwise a row is added with its
		// columns left as in the template.
		if( m_IgnoreBlankLine && cols == null || cols != null && cols.Length <= 0){
			return null;
		}
		// type picks the template from m_ListItems, and that template must carry a
		// SystemText_Active_ContainerScript because listmanager is used without a check.
		GameObject obj = Instantiate(m_ListItems[ type ]) as GameObject;
		if( obj == null ){
			return null;
		}
		obj.SetActive( true );
		SystemText_Active_ContainerScript listmanager = obj.gameObject.GetComponent<SystemText_Active_ContainerScript>();
		if(cols != null) {
    		// Fills only as many columns as both the template and cols have.
    		int size = Mathf.Min( listmanager.m_Items.Length, cols.Length );
    		for( int i = 0; i < size; i++ )
    		{
    			SystemText_Active_ItemScript text = listmanager.m_Items[ i ];
    			if( text ){
    				text.m_Color = color;
    				text.m_Text = cols[ i ];
    			}
    		}
		}
		bool down = false;
		if( m_ArrowSlider != null ) {
			down = (m_ArrowSlider.Slider.Value >= 1.0f);
		}
		m_ScrollList.AddItem( obj );
		if(scrolltime >= 0) {
    		UIListItemContainer item_container = obj.GetComponent<UIListItemContainer>();
    		m_ScrollList.ScrollToItem(item_container, scrolltime);
		}
		if( m_ArrowSlider != null ) {
			m_ArrowSlider.AdjustSlider();
		}
		m_FontRenderTexture.Invalidate();
		if( down && m_ArrowSlider != null ){
			m_ArrowSlider.Slider.Value =1.0f;
		}

		return obj.GetComponent<UIListItemContainer>();
	}

	//! 先頭に戻る.
	public void ToTop()
	{
		m_ScrollList.ScrollPosition = 0;
		m_ScrollList.ScrollToItem(0, 0.0f);
		if( m_ArrowSlider != null ) {
			m_ArrowSlider.Slider.defaultValue = 0;
			m_ArrowSlider.Slider.Value = 0;
		}
	}

	public void AddString(string str)
	{
		// StringSplitOptions.None keeps empty pieces, so a<BR><BR>b gives three lines with a blank
		// middle one, unless m_IgnoreBlankLine drops it. These rows never scroll into view.
		string[] data = str.Split(new string[]{"\n", "<BR>", "<br>"}, StringSplitOptions.None);

    	foreach (string i in data)
    	{ 
    		AddLineImp( i, Color.white, -1 );
    	}
	}

	public void AddString(string str, FontRenderTexture.EAlign align)
	{
		string[] data = str.Split(new string[]{"\n", "<BR>", "<br>"}, StringSplitOptions.None);

    	foreach (string i in data)
    	{ 
    		AddLineImp( i, Color.white, align, -1f );
    	}
	}
}
