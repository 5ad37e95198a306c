/*
 * Represents one entry in the unit list of the selection window. SetStatus stores the display text
 * and the list and contents numbers, then applies the commander's card texture tinted with the
 * given color. Awake registers drawDlgt on a 256x32 system-font canvas and Start renders it.
 * Selected reports the item to the owning scroll list and then invokes SelectedDelegate, so
 * ScrollList must be set first.
 */
using UnityEngine;
using System;

// ********************************************************************************************
//! 拠点ユニット リスト項目
// ********************************************************************************************
public class UnitEditTownUnitUnitListItem : MonoBehaviour
{
	const int CANVAS_W = 256;
	const int CANVAS_H = 32;

	const int TOGGLE_STATE_DISABLED = 2;

	public GameObject m_commanderSprite = null;

	public SharedSystemFontScript m_sysFont;
	public GameObject m_sysFontSprite = null;

	public UIListItemContainer m_container;
	public UIStateToggleBtn m_toggle;

	protected TextDataUnit m_textUnit;

	protected int m_itemIndex = -1;
    protected int m_commander_id;
	protected int m_contentsNo = -1;
	
	protected string m_drawStr = string.Empty;

	protected UIScrollList m_scrList = null;
	protected System.Action<UnitEditTownUnitUnitListItem> m_selectedDelegate = null;

	public UIScrollList ScrollList
	{
		get { return m_scrList; }
		set { m_scrList = value; }
	}
	
	public System.Action<UnitEditTownUnitUnitListItem> SelectedDelegate
	{
		set { m_selectedDelegate = value; }
	}
	
	public void SetStatus( int dispNo, int index, int commander_id, int contentsNo, Color color )
	{
        // Replaces the [UNIT_01] placeholder in MLTable string 952 with the display number, e.g.
        // deck index 2 passed as 3 inserts "3".
        m_drawStr = MLTable.GetString((ushort)952).Replace("[UNIT_01]", dispNo.ToString());
        
		m_itemIndex = index;
        m_commander_id = commander_id;
        
		m_contentsNo = contentsNo;

		CommanderDataBase.Commander commaner = AppGlobal.GetCommander(commander_id);
		// The texture path is built from the commander's t_id; when nothing loads, a fixed
		// fallback frame texture is used.
		var text2d = ResourceManager.Load("Cards/Frame/Textures/c" + commaner.t_id) as Texture2D;
		if (text2d == null) {
			text2d = ResourceManager.Load("Cards/Frame/Textures/c20000000", typeof(Texture2D)) as Texture2D;
		}
        MeshRenderer renderer = m_commanderSprite.GetComponent<MeshRenderer>();
        renderer.material.mainTexture = text2d;
        SimpleSprite sss = m_commanderSprite.GetComponent<SimpleSprite>();
        sss.SetColor(color);
    }
	public int GetItemIndex()
	{
		return m_itemIndex;
	}
	public int GetContentsNumber()
	{
		return m_contentsNo;
	}

	public void SetDisable()
	{
		m_toggle.SetToggleState(TOGGLE_STATE_DISABLED);
		m_toggle.controlIsEnabled = false;
	}

	public void SetToggle(bool f)
	{
		// Items that are disabled, either by toggle state 2 or by a disabled control, are left
		// unchanged; otherwise true sets state 1 and false sets state 0.
		if(m_toggle.StateNum == TOGGLE_STATE_DISABLED || !m_toggle.controlIsEnabled) return;
		int id = (f==true)? 1: 0;
		m_toggle.SetToggleState(id);
	}
	
	void drawDlgt(SimpleSpriteSystemFont sf, Vector2 pos)
	{
		// x 128 is half the 256-pixel canvas, so the centred text sits in the middle.
		pos.x = 128f;
		pos.y = 0f;
		sf.AddText(pos, m_drawStr, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, 20.0f);
	}	

	Vector2 nextPosDlgt()
	{
		return Vector2.zero;
	}

	void Selected()
	{
		m_scrList.DidSelect((IUIListObject)m_container);
		m_scrList.PointerReleased();

		if (m_selectedDelegate != null)
		{
			m_selectedDelegate(this);
		}
	}

	void Awake()
    {
		m_textUnit = new TextDataUnit(0, drawDlgt, nextPosDlgt);
		m_sysFont.Create(CANVAS_W, CANVAS_H);
		m_sysFont.AddTextDataUnit(m_textUnit);
	}

	void Start()
	{
		m_sysFont.DrawText();
	}
}
