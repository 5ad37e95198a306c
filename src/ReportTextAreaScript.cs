/*
 * Fills a scroll list with text rows cloned from prefabs. Rows come from a whole string array,
 * through the Texts setter or from the inspector texts array at Start, or one at a time through
 * AddLine. Each add instantiates a prefab, writes into its SpriteText children, appends the row
 * and resizes the arrow slider. If the slider was already at the bottom (value 1), it is put back
 * there so new lines stay in view.
 */
using UnityEngine;

//-- Class --//
// 報告テキスト描画
[AddComponentMenu("")]
public class ReportTextAreaScript : MonoBehaviour {
	public UIScrollList ScrollList;						//! スクロールリストコンポーネント取得用.
	public GameObject	PrefabListItem;					//! リストのアイテム用プレハブ.
	public GameObject[] PrefabListItems;				//! リストのアイテム用プレハブ.
	public ArrowSliderScript ArrowSlider;				//! 矢印スライドコンポーネント取得用.
	public string[] texts;
	//! テキスト設定.
	public string[] Texts{
		set{
			// Clearing texts means a later Start finds null and does not add the inspector lines
			// on top of these.
			texts = null;
			Clear();
			Init( value );
		}
	}
	//! クリアする.
	public void Clear()
	{
		if( ScrollList ){
			ScrollList.ClearList( true );
		}
	}
	//! 初期化.
	private void Init( string[] inittexts )
	{
		if( inittexts == null ){
			return;
		}
		//リストにテキストをセット.
		for( int i = 0; i < inittexts.Length; i++ )
		{
			// Null and empty strings produce no row.
			if( inittexts[ i ] == null ){
				continue;
			}
			if( inittexts[ i ].Length <= 0 ){
				continue;
			}
			GameObject obj = Instantiate(PrefabListItem) as GameObject;
			if( obj != null ){
				SpriteText text = obj.gameObject.GetComponentInChildren<SpriteText>();
				if( text ){
					text.Text = inittexts[ i ];
				}
				ScrollList.AddItem( obj );
			}
		}
		ArrowSlider.AdjustSlider();
	}

	// Use this for initialization
	void Start () {
		Init( texts );
	}
	public void AddLine( string line )
	{
		AddLine( line, Color.white );
	}
	//! 行を追加.
	public void AddLine( string line, Color col )
	{
		if( line == null ){
			return;
		}
		if( line.Length <= 0 ){
			return;
		}
		GameObject obj = Instantiate(PrefabListItem) as GameObject;
		if( obj == null ){
			return;
		}
		SpriteText text = obj.gameObject.GetComponentInChildren<SpriteText>();
		if( text ){
			text.color = col;
			text.Text = line;
		}
		bool down = false;
		if( ArrowSlider.Slider.Value >= 1.0f ){
			down = true;
		}
		ScrollList.AddItem( obj );
		ArrowSlider.AdjustSlider();
		if( down ){
			ArrowSlider.Slider.Value =1.0f;
		}
	}
	//! 行を追加.
	public void AddLine( int type, string[] cols, Color color )
	{
		if( cols == null || cols.Length <= 0){
			return;
		}
		// type indexes PrefabListItems directly, and the prefab must carry a
		// ReportScrollLineTextScript because listmanager is used without a check.
		GameObject obj = Instantiate(PrefabListItems[ type ]) as GameObject;
		if( obj == null ){
			return;
		}
		ReportScrollLineTextScript listmanager = obj.gameObject.GetComponent<ReportScrollLineTextScript>();
		// Only as many columns as both sides have are filled: a 3-column prefab given 5 strings
		// fills 3, and given 2 leaves the third as the prefab had it.
		int size = Mathf.Min( listmanager.Cols.Length, cols.Length );
		for( int i = 0; i < size; i++ )
		{
			SpriteText text = listmanager.Cols[ i ];
			if( text ){
				text.color = color;
				text.Text = cols[ i ];
			}
		}
		bool down = false;
		if( ArrowSlider.Slider.Value >= 1.0f ){
			down = true;
		}
		ScrollList.AddItem( obj );
		ArrowSlider.AdjustSlider();
		if( down ){
			ArrowSlider.Slider.Value =1.0f;
		}
	}

	//! 先頭に戻る.
	public void ToTop()
	{
		ScrollList.ScrollPosition = 0;
		ScrollList.ScrollToItem(0, 0.0f);
		ArrowSlider.Slider.defaultValue = 0;
		ArrowSlider.Slider.Value = 0;
	}
}
