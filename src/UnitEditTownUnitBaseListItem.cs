/*
 * List entry that draws its base name as centred white text on a 256x32 system-font canvas and
 * forwards selection to the town unit select window above it. Awake registers a text unit whose
 * draw callback renders m_baseName. Start draws it and applies the canvas material and UVs to the
 * sprite, so SetStatus must run before Start for the name to appear.
 */
using UnityEngine;


/// <summary>
/// UnitEditTownUnitBaseListItem.
/// 町ユニットの基本リストのアイテム
/// </summary>
public class UnitEditTownUnitBaseListItem : MonoBehaviour
{
	public SharedSystemFontScript m_sysFont;
	public GameObject m_sysFontSprite;

	private const int CANVAS_W = 256;
	private const int CANVAS_H = 32;

	protected TextDataUnit m_textUnit;
	
	protected string m_baseName = string.Empty;
	
	protected int m_itemIndex = -1;
	protected int m_contentsNo = -1;

	/// <summary>
	/// Sets the status.
	/// </summary>
	/// <param name='str'>
	/// Name.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='contentsNo'>
	/// Contents no.
	/// </param>
	public void SetStatus(string str, int index, int contentsNo)
	{
		m_baseName = str;
		m_itemIndex = index;
		m_contentsNo = contentsNo;
	}
	
	public int GetItemIndex()
	{
		return m_itemIndex;
	}

	public int GetContentsNumber()
	{
		return m_contentsNo;
	}

	private void drawDlgt_BASENAME(SimpleSpriteSystemFont sf, Vector2 pos)
	{
		// The passed position is overwritten, and the text is anchored at the canvas's horizontal
		// centre (128) and top.
		pos.x = CANVAS_W / 2;
		pos.y = 0;
		sf.AddText(pos, m_baseName, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, 20f);
	}
	
	private Vector2 nextPosDlgt()
	{
		return Vector2.zero;
	}
	
	void Awake()
	{
		m_textUnit = new TextDataUnit(0, drawDlgt_BASENAME, nextPosDlgt);
		m_sysFont.Create(CANVAS_W, CANVAS_H);
		m_sysFont.AddTextDataUnit(m_textUnit);
	}

	void Start()
	{
		m_sysFont.DrawText();
		
		MeshRenderer sprite_mr = m_sysFontSprite.GetComponent<MeshRenderer>();
		m_sysFont.ChangeMaterial(sprite_mr, true);
		
		SimpleSprite sprite = m_sysFontSprite.GetComponent<SimpleSprite>();
		m_sysFont.ChangeSpriteSizeUVs(sprite, CANVAS_W, CANVAS_H);
	}

	/// <summary>
	/// Selected this instance.
	/// </summary>
	void Selected()
	{
		// The window is looked up six parents up, so this item must stay at that depth; if no such
		// component is found, the callback is skipped.
		UnitEditTownUnitSelectWindow window = transform.parent.parent.parent.parent.parent.parent.gameObject.GetComponent<UnitEditTownUnitSelectWindow>();
		if (window != null)
		{
			window.changeSelectedItem_cb(m_itemIndex);
		}
	}
}
