/*
 * One row of the skill list: Set binds a skill record, fills the name, level text and icons, and
 * stores the tap and drag-drop callbacks. A tap runs the stored callback and then SelectItem;
 * DragdropIcon forwards the chosen set number with slot 1. IsBaseSkill and bEquiPossible together
 * decide whether the drag handle is active, whether the set mark is pushed to z -100, and the name
 * colour.
 */
using UnityEngine;

// 最後となるスキル名をクリックした時の振る舞い付きの汎用コンテナ
[AddComponentMenu("")]
public partial class StatusSkillItemSetSkillListScript : StatusSkillItemSetListScript
{
	public SIM_ActplaySkillSetMenu.SkillList m_SkillList;
	protected Callback m_TapCallback;

	public SpriteText m_SkillName;
	public SpriteText m_SkillLv;

	public GameObject	m_DDIcon;		//!< アイコンのメモリ

	public GameObject	m_DragDrop;
	public StatusSkillSetIconScript m_SkillSetIcon;
	public StatusSkillSetIconScript m_SkillSetIconBg;

	public GameObject	m_SetMark;

	private bool	m_IsBaseSkill;
	/// <summary>
	/// Setting this re-evaluates the drag handle at once, so the handle is right whether it is set
	/// before or after Set.
	/// </summary>
	public bool IsBaseSkill {
		get {
			return m_IsBaseSkill;
		}
		set {
			m_IsBaseSkill = value;
			UpdateIconDraggable();
		}
	}

	public UIButton m_ContainerButton;

	public delegate void Callback(SIM_ActplaySkillSetMenu.SkillList skill_list);

	void Start()
	{
		// タップ音の指定
		GameObject seObject = SEManager.GetSEInstance("SE_00_SELECT");
		if( seObject != null ) {
			m_ContainerButton.soundOnClick = seObject.GetComponent<AudioSource>();
		}
	}

	// data の然るべきウィジェットに SKILL_LIST を設定
	public void Set(SIM_ActplaySkillSetMenu.SkillList skill_list,
										Callback dlgt, CallbackDragdrop dd_dlgt)
	{
		// A null record leaves the row and its stored callbacks unchanged.
		if( skill_list == null ) {
			return;
		}
		m_SkillList = skill_list;
		m_TapCallback = dlgt;
		m_DragdropCallback = dd_dlgt;
		m_SkillName.Text = StatusUtil.GetSkillName( skill_list.skill_id );
		// The colour tag prefix keeps the level text black whatever colour the name gets.
		m_SkillLv.Text = "[#000000ff]" + StatusUtil.MakeSkillLevelString( skill_list );

		// This reads IsBaseSkill as it stands when Set runs, so IsBaseSkill must be set first for
		// a base skill's mark to move.
		if (m_IsBaseSkill && m_SetMark != null) {
			// セットマーク非表示
			Vector3 pos = m_SetMark.transform.localPosition;
			pos.z = -100.0f;
			m_SetMark.transform.localPosition = pos;
		}

		// スキルアイコン
		if (m_SkillSetIcon != null)
		{
			m_SkillSetIcon.SetData(skill_list.skill_id, -1);
		}

		// 使用不能の場合アイコンを映さない
		if (!m_SkillList.bEquiPossible && m_SkillSetIcon != null) {
			// Only the z coordinate changes; x and y stay as they were.
			Vector3 pos = m_SkillSetIcon.transform.localPosition;
			pos.z = 100.0f;
			m_SkillSetIcon.transform.localPosition = pos;
		}

		// スキルアイコンの背景（ドラッグ時は表示自体をtrueにしているので）
		if (m_SkillSetIconBg != null)
		{
			m_SkillSetIconBg.SetData(skill_list.skill_id, -1);
		}
		// Each Set shows the row unselected, in the enabled or disabled colour chosen by
		// bEquiPossible.
		UpdateButtonNameState( false );
		UpdateIconDraggable();
	}

	// ドラッグアイコンは装備可能で基本スキルでない時だけ有効
	private void UpdateIconDraggable()
	{
		if( m_DragDrop != null ) {
			m_DragDrop.SetActive( m_SkillList != null && m_SkillList.bEquiPossible && !m_IsBaseSkill );
		}
	}

	private void TapContainer()
	{
		if( m_TapCallback != null ) {
			m_TapCallback( m_SkillList );
		}
		// The callback runs first, then SelectItem from the base class.
		SelectItem();
	}

	public override void UpdateButtonNameState( bool bActive )
	{
		if( bActive ) {
			m_SkillName.Color = s_SelectColor;
		} else if( m_SkillList.bEquiPossible ) {
			m_SkillName.Color = s_EnableColor;
		} else {
			m_SkillName.Color = s_DisableColor;
		}
	}

	public override void CallTap() {
		TapContainer();
	}

	public override void DragdropIcon( int set_num ) {
		// Rows of this list always pass slot 1 along with the set number.
		int slot = 1;
		m_DragdropCallback( set_num, slot, m_SkillList.skill_id, m_SkillList.skill_count );
	}

	protected void OnEnable()
	{
		// Rows never Set are left untouched; for others a base skill pushes the set mark and a
		// non-base skill pushes the drag icon to z -100, so m_DDIcon must be assigned on non-base
		// rows.
		if( m_SkillList != null ) {
			if( m_IsBaseSkill ) {
				if ( m_SetMark != null ) {
					Vector3 pos = m_SetMark.transform.localPosition;
					pos.z = -100.0f;
					m_SetMark.transform.localPosition = pos;
				}
			} else {
				Vector3 pos = m_DDIcon.transform.localPosition;
				pos.z = -100.0f;
				m_DDIcon.transform.localPosition = pos;
			}
		}
	}
}
