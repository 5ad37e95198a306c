/*
 * Represents one unit entry in a scroll list: a commander card image plus a
 * "[UNIT_01]"-substituted label. It holds a toggle with normal, selected and disabled states. The
 * label is drawn once in Start, so SetStatus must come first. Selection notifies the owning scroll
 * list, then the optional SelectedDelegate.
 */
using UnityEngine;

public class UnitSelectUnitListItem : MonoBehaviour {
    private const int CANVAS_W = 256;
    private const int CANVAS_H = 32;
    public GameObject m_commanderSprite;
    public SharedSystemFontScript m_sysFont;
    public GameObject m_sysFontSprite;
    public UIListItemContainer m_container;
    public UIStateToggleBtn m_toggle;
    
    protected TextDataUnit m_textUnit;
    protected int m_commander_id;
    protected UIScrollList m_scrList;
    protected System.Action<UnitSelectUnitListItem> m_selectedDelegate = null;
    protected int m_itemIndex = -1;
    protected int m_contentsNo = -1;

    protected string m_drawStr = string.Empty;

    public UIScrollList ScrollList {
        set { m_scrList = value; }
        get { return m_scrList; }
    }

    

    public System.Action<UnitSelectUnitListItem> SelectedDelegate {
        set { m_selectedDelegate = value; }
    }

	// Use this for initialization
	void Start () {
        m_sysFont.DrawText();
	}
	
	/// <summary>
	/// Replaces "[UNIT_01]" in the table string with dispNo. It loads the card texture named by
	/// commander.t_id, falling back to a fixed texture when that load returns null. commander must
	/// not be null.
	/// </summary>
	public void SetStatus(int dispNo,int index,int commander_id, int contentsNo, Color color) {
        m_drawStr = MLTable.GetString(952);
        m_drawStr = m_drawStr.Replace("[UNIT_01]", dispNo.ToString());

        m_itemIndex = index;
        m_commander_id = commander_id;
        m_contentsNo = contentsNo;
        CommanderDataBase.Commander commander = AppGlobal.GetCommander(commander_id);
        Texture2D t2d = ResourceManager.Load("Cards/Frame/Textures/c" + commander.t_id.ToString()) as Texture2D;
        if ( t2d == null ){
            t2d = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D)) as Texture2D;
        }
        MeshRenderer mr = m_commanderSprite.GetComponent<MeshRenderer>();
        mr.material.mainTexture = t2d;

        SimpleSprite ss = m_commanderSprite.GetComponent< SimpleSprite >();
        ss.SetColor( color );
        t2d = null;
    }

    public int GetItemIndex() {
        return m_itemIndex;
    }

    public int GetContentsNumber() {
        return m_contentsNo;
    }

    /// <summary>
    /// Toggle state 2 together with a disabled control marks the entry as unavailable.
    /// </summary>
    public void SetDisable() {
        m_toggle.SetToggleState(2);
        m_toggle.controlIsEnabled = false;
    }

    /// <summary>
    /// Ignored once the entry is disabled. Otherwise true selects state 1 and false selects state
    /// 0.
    /// </summary>
    public void SetToggle(bool f) {
        if (m_toggle.StateNum == 2 || m_toggle.controlIsEnabled == false) {
            return;
        }
        int toggleNum = f ? 1 : 0;
        m_toggle.SetToggleState(toggleNum);
    }

    /// <summary>
    /// Centres the label at x=128 on the 256-wide canvas, along the top edge at size 20.
    /// </summary>
    private void drawDlgt(SimpleSpriteSystemFont sf, Vector2 pos) {
        pos.x = 128.0f;
        pos.y = 0.0f;
        sf.AddText(pos, m_drawStr, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, 20);
    }

    private Vector2 nextPosDlgt() {
        return Vector2.zero;
    }

    /// <summary>
    /// Tells the scroll list which container was selected and that the pointer was released, then
    /// calls the delegate if one was set.
    /// </summary>
    private void Selected() {
        m_scrList.DidSelect(m_container);
        m_scrList.PointerReleased();
        if (m_selectedDelegate != null) {
            m_selectedDelegate(this);
        }
    }
    private void Awake() {
        m_textUnit = new TextDataUnit(0, drawDlgt, nextPosDlgt);
        m_sysFont.Create((int)CANVAS_W, (int)CANVAS_H);
        m_sysFont.AddTextDataUnit(m_textUnit);
    }
}
