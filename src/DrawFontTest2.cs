/*
 * Test screen that lays date and time strings onto a 512x512 system-font texture. Awake builds one
 * TextDataUnit per TextUnit value, each with its own draw delegate plus nextPosDlgt, and registers
 * them with m_sysFont. Start then draws, puts the result on this object's MeshRenderer material
 * and sizes the SimpleSprite to the full texture. Awake must run first, since DrawText can only
 * use units already added. The first five delegates draw nothing.
 */
using UnityEngine;

public class DrawFontTest2 : MonoBehaviour {
	/// <summary>
	/// Half of the 512 canvas width; with ALIGN_CENTER_TOP each line is centred on it.
	/// </summary>
	private const float CENTER_X = 256;
	private const float OFFS_Y = 40;
	private const float Y_MARGIN = 10;

	public int ID;
	public SharedSystemFontScript m_sysFont;

	public float							m_fontSize = 20.0f;
	
	protected enum TextUnit{
		DATETIME,
		SHORTDATE,
		LONGDATE,
		SHORTTIME,
		LONGTIME,
		SYSTEMFULL,
		SYSTEMSHORT,
		SYSTEMMEDIUM,
		SYSTEMLONG,
		FORMAT,
		
		/// <summary>
		/// MAX is the count of units and sizes m_textUnit.
		/// </summary>
		MAX
	};
	
	protected TextDataUnit[]				m_textUnit;
	
	private void drawDlgt_DATETIME(SimpleSpriteSystemFont sf, Vector2 pos){
	}
	
	private void drawDlgt_SHORTDATE(SimpleSpriteSystemFont sf, Vector2 pos){
	}
	private void drawDlgt_LONGDATE(SimpleSpriteSystemFont sf, Vector2 pos){
	}
	private void drawDlgt_SHORTTIME(SimpleSpriteSystemFont sf, Vector2 pos){
	}
	private void drawDlgt_LONGTIME(SimpleSpriteSystemFont sf, Vector2 pos){
	}
	private void drawDlgt_SYSTEMFULL(SimpleSpriteSystemFont sf, Vector2 pos){
		pos.x = CENTER_X;
		// Each line ignores the incoming pos and uses a fixed row: y = OFFS_Y + (m_fontSize +
		// Y_MARGIN) * row. With font size 20, row 6 gives 40 + 30 * 6 = 220, and row 10 gives 340.
		pos.y = OFFS_Y + (m_fontSize + Y_MARGIN) * 6;
		sf.AddText(pos, BundleInfo.GetSystemDateTime(0, BundleInfo.DateStyle.FULL), Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, m_fontSize);
	}
	private void drawDlgt_SYSTEMSHORT(SimpleSpriteSystemFont sf, Vector2 pos){
		pos.x = CENTER_X;
		pos.y = OFFS_Y + (m_fontSize + Y_MARGIN) * 7;
		sf.AddText(pos, BundleInfo.GetSystemDateTime(0, BundleInfo.DateStyle.SHORT), Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, m_fontSize);
	}
	private void drawDlgt_SYSTEMMEDIUM(SimpleSpriteSystemFont sf, Vector2 pos){
		pos.x = CENTER_X;
		pos.y = OFFS_Y + (m_fontSize + Y_MARGIN) * 8;
		sf.AddText(pos, BundleInfo.GetSystemDateTime(0, BundleInfo.DateStyle.MEDIUM), Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, m_fontSize);
	}
	private void drawDlgt_SYSTEMLONG(SimpleSpriteSystemFont sf, Vector2 pos){
		pos.x = CENTER_X;
		pos.y = OFFS_Y + (m_fontSize + Y_MARGIN) * 9;
		sf.AddText(pos, BundleInfo.GetSystemDateTime(0, BundleInfo.DateStyle.LONG), Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, m_fontSize);
	}
	private void drawDlgt_FORMAT(SimpleSpriteSystemFont sf, Vector2 pos){
		pos.x = CENTER_X;
		pos.y = OFFS_Y + (m_fontSize + Y_MARGIN) * 10;
		// Same row scheme at row 10, showing BundleInfo.GetKCTime instead of a styled date.
		sf.AddText(pos, BundleInfo.GetKCTime(), Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_TOP, m_fontSize);
	}
	
	/// <summary>
	/// Always returns (0, 0); every unit shares it.
	/// </summary>
	private Vector2 nextPosDlgt(){
		Vector2 v = new Vector2(0, 0);
		return v;
	}

	void Awake(){
		m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
		m_textUnit[(int)TextUnit.DATETIME] = new TextDataUnit((int)TextUnit.DATETIME, drawDlgt_DATETIME, nextPosDlgt);
		m_textUnit[(int)TextUnit.SHORTDATE] = new TextDataUnit((int)TextUnit.SHORTDATE, drawDlgt_SHORTDATE, nextPosDlgt);
		m_textUnit[(int)TextUnit.LONGDATE] = new TextDataUnit((int)TextUnit.LONGDATE, drawDlgt_LONGDATE, nextPosDlgt);
		m_textUnit[(int)TextUnit.SHORTTIME] = new TextDataUnit((int)TextUnit.SHORTTIME, drawDlgt_SHORTTIME, nextPosDlgt);
		m_textUnit[(int)TextUnit.LONGTIME] = new TextDataUnit((int)TextUnit.LONGTIME, drawDlgt_LONGTIME, nextPosDlgt);
		m_textUnit[(int)TextUnit.SYSTEMFULL] = new TextDataUnit((int)TextUnit.SYSTEMFULL, drawDlgt_SYSTEMFULL, nextPosDlgt);
		m_textUnit[(int)TextUnit.SYSTEMSHORT] = new TextDataUnit((int)TextUnit.SYSTEMSHORT, drawDlgt_SYSTEMSHORT, nextPosDlgt);
		m_textUnit[(int)TextUnit.SYSTEMMEDIUM] = new TextDataUnit((int)TextUnit.SYSTEMMEDIUM, drawDlgt_SYSTEMMEDIUM, nextPosDlgt);
		m_textUnit[(int)TextUnit.SYSTEMLONG] = new TextDataUnit((int)TextUnit.SYSTEMLONG, drawDlgt_SYSTEMLONG, nextPosDlgt);
		m_textUnit[(int)TextUnit.FORMAT] = new TextDataUnit((int)TextUnit.FORMAT, drawDlgt_FORMAT, nextPosDlgt);
		m_sysFont.Create(512,512);
		for(int i = 0; i < (int)TextUnit.MAX; i++){
			m_sysFont.AddTextDataUnit(m_textUnit[i]);
		}
	}
	
	void Start (){
		m_sysFont.DrawText();
		MeshRenderer mr = this.gameObject.GetComponent<MeshRenderer>();
		m_sysFont.ChangeMaterial(mr,true);
		SimpleSprite ss = this.gameObject.GetComponent<SimpleSprite>();
		// Sizes and maps the sprite to the whole 512x512 texture created in Awake.
		m_sysFont.ChangeSpriteSizeUVs(ss, 512, 512);
	}
}
