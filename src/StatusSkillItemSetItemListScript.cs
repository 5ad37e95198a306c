/*
 * Represents one consumable row in the set list. Set stores the entry and both callbacks, then
 * fills the name, owned count and icons. Tapping the row reports the entry through the tap
 * callback and marks the row as selected. Dropping its icon on a slot reports item type 2 with a
 * capped count.
 */
using UnityEngine;

//設定消費アイテム1行分処理
[AddComponentMenu("")]
public class StatusSkillItemSetItemListScript : StatusSkillItemSetListScript
{
	public SIM_ActplaySkillSetMenu.ConsumeList m_ConsumeList;

	public delegate void Callback( SIM_ActplaySkillSetMenu.ConsumeList consume_list );
	protected Callback m_TapCallback;
	
	public SpriteText m_ItemName;
	public SpriteText m_ItemNum;
	public GameObject m_DDIcon;
	
	public StatusSkillSetIconScript m_SkillSetIcon;
	public StatusSkillSetIconScript m_SkillSetIconBg;
	
	public UIButton m_ContainerButton;

	
	void Start()
	{
		// The row's click sound comes from the SE_00_SELECT instance when one exists; otherwise
		// the button keeps its own.
		GameObject _InstantSe = SEManager.GetSEInstance ("SE_00_SELECT" );
		if ( _InstantSe != null ) {
			m_ContainerButton.soundOnClick =  _InstantSe.GetComponent<AudioSource>();
		}	
	}
	
	public void Set( SIM_ActplaySkillSetMenu.ConsumeList consume_list,
	                 Callback dlgt, StatusSkillItemSetListScript.CallbackDragdrop dd_dlgt )
	{
		// A null entry leaves the row and its earlier callbacks unchanged.
		if( consume_list == null ) { return; }
		
		m_ConsumeList = consume_list;
		
		m_TapCallback = dlgt;
		m_DragdropCallback = dd_dlgt;
		
		m_ItemName.Text = StatusUtil.GetItemName( consume_list.consume_id );
 		m_ItemNum.Text = System.Convert.ToString(MLTable.GetString(MLMessageTable.ID_02255) + " " + consume_list.consume_num.ToString());
		// The count is shown in the normal colour, and the name gets the enabled colour through
		// UpdateButtonNameState(false).
		m_ItemNum.Color = s_NormalColor;
		
		if( m_SkillSetIcon != null )
		{
			m_SkillSetIcon.SetData( consume_list.consume_id, -1 );
		}
		if( m_SkillSetIconBg != null )
		{
			m_SkillSetIconBg.SetData( consume_list.consume_id, -1 );
		}
		
		UpdateButtonNameState( false );
	}
	
	void TapContainer()
	{
		if( m_TapCallback != null )
		{
			m_TapCallback( m_ConsumeList );
		}
		
		// The callback runs before this row is marked selected in the scroll list.
		SelectItem();
	}
	
	/// <summary>
	/// 選択中のアイテム名を表示
	/// </summary>
	/// <param name="bActive"></param>
	public override void UpdateButtonNameState( bool bActive )
	{
		if( bActive )
		{
			m_ItemName.Color = s_SelectColor;
		}
		else
		{
			m_ItemName.Color = s_EnableColor;
		}
	}

	/// <summary>
	/// 選択した状態で決定ボタンを押すと使います
	/// </summary>
	public override void CallTap()
	{
		TapContainer();
	}

	/// <summary>
	/// スキル設定のアイコンをドラッグアンドドロップで選んだ時に使います
	/// </summary>
	public override void DragdropIcon( int set_num )
	{
		int set_type = 2;//アイテム
		// The count is capped by the set limit: max 3 and owned 5 gives 3, and owned 0 gives 0.
		int set_cnt = Mathf.Min( m_ConsumeList.consume_max, m_ConsumeList.consume_num );
		// The callback is called without a null check, so Set must have run first.
		m_DragdropCallback( set_num, set_type, m_ConsumeList.consume_id, set_cnt );
	}

	protected void OnEnable()
	{
		// When the row has data, the drag icon is pushed back to z -100 each time the row is
		// enabled.
		if( m_ConsumeList != null )
		{
			//ドラッグドロップのアイコン
			Vector3 p = m_DDIcon.transform.localPosition;
			p.z = -100.0f;
			m_DDIcon.transform.localPosition = p;
		}
	}
}
