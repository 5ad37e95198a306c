/*
 * Renders a base name on a 256x32 font canvas as a list entry and reports its index when selected.
 * SetStatus stores the text, so it must run before Start's DrawText for the name to appear.
 */
using UnityEngine;

public class UnitSelectBaseListItem : MonoBehaviour {
    private const int CANVAS_W = 256;
    private const int CANVAS_H = 32;
    public SharedSystemFontScript m_sysFont;
    public GameObject m_sysFontSprite;
    protected TextDataUnit m_textUnit;
    protected string m_baseName = string.Empty;
    protected int m_itemIndex = -1;
    protected int m_contentsNo = -1;

	// Use this for initialization
	void Start () {
        m_sysFont.DrawText();
        MeshRenderer m = m_sysFontSprite.GetComponent<MeshRenderer>();
        m_sysFont.ChangeMaterial(m,true);

        SimpleSprite ss = m_sysFontSprite.GetComponent<SimpleSprite>();
        m_sysFont.ChangeSpriteSizeUVs(ss, CANVAS_W, CANVAS_H);
	}
	
    public void SetStatus(string str,int index, int contentsNo) {
        m_baseName = str;
        m_itemIndex = index;
        m_contentsNo = contentsNo;
    }

    public int GetItemIndex() {
        return m_itemIndex;
    }

    public int GetContentsNumber() {
        return m_contentsNo;
    }

    /// <summary>
    /// Centres the name at x=128, half the 256 canvas width, along the top edge at size 20.
    /// </summary>
    private void drawDlgt_BASENAME(SimpleSpriteSystemFont sf, Vector2 pos) {
        pos.x = 128.0f;
        pos.y = 0.0f;
        sf.AddText(pos, m_baseName, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, 20);
    }

    private Vector2 nextPosDlgt() {
        return Vector2.zero;
    }


    /// <summary>
    /// Creates the canvas and registers the delegate before Start calls DrawText.
    /// </summary>
    private void Awake() {
        m_textUnit = new TextDataUnit(0, drawDlgt_BASENAME, nextPosDlgt);
        m_sysFont.Create((int)CANVAS_W, (int)CANVAS_H);
        m_sysFont.AddTextDataUnit(m_textUnit);
    }

    /// <summary>
    /// Looks for UnitSelectWindow exactly six parents up. If the hierarchy depth changes, usw comes
    /// back null and the selection is silently dropped.
    /// </summary>
    private void Selected() {
        UnitSelectWindow usw = transform.parent.parent.parent.parent.parent.parent.gameObject.GetComponent<UnitSelectWindow>();
        if (usw != null) {
            usw.changeSelectedItem_cb(m_itemIndex);
        }
    }
}
