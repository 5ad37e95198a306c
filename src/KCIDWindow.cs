/*
 * Draws the entry window's localized labels onto one shared system-font texture. Awake builds one
 * TextDataUnit per TU slot; each draw delegate places an MLTable string at the matching m_anchor
 * object. It registers all of them on m_font with a 1024 by 1024 canvas and hides the anchor
 * meshes, so only their positions are used. Start then switches m_fontSpr's material and UVs to
 * the font texture and draws every unit.
 */
using UnityEngine;

// KCIDEntryのアンカーポイント設定スクリプト
public class KCIDWindow : MonoBehaviour {
	/// <summary>
	/// Each value indexes both m_textUnit and m_anchor, so m_anchor needs one object per value
	/// below MAX, in this order.
	/// </summary>
	protected enum TU{
		TITLE,
		ACCOUNT,
		ACC_NOTICE,
		PASSWORD,
		PASS_NOTICE,
		INVITE,
		CAUTION,
		MAX,
	}
	protected const float CANVAS_W = 1024.0f;
	protected const float CANVAS_H = 1024.0f;
	public SharedSystemFontScript m_font = null;
	public GameObject m_fontSpr = null;
	public GameObject[] m_anchor;
	protected TextDataUnit[] m_textUnit;
	
	/// <summary>
	/// String 2017 is used unless the screen was entered from TITLE_HAVE_ACCOUNT.
	/// </summary>
	void ddlgt_TITLE(SimpleSpriteSystemFont sf, Vector2 pos){
		ushort str_no = 2017;
		if (AppGlobal.m_kcid_entry_in == AppGlobal.KCID_ENTRY_IN.TITLE_HAVE_ACCOUNT) {
			str_no = 222; // KCIDを入力してください
		}
		SysFontAnchor.Draw(sf, m_anchor[(int)TU.TITLE], MLTable.GetString(str_no), CANVAS_W, CANVAS_H);
	}
	void ddlgt_ACCOUNT(SimpleSpriteSystemFont sf, Vector2 pos){
		SysFontAnchor.Draw(sf, m_anchor[(int)TU.ACCOUNT], MLTable.GetString(2018), CANVAS_W, CANVAS_H);
	}
	void ddlgt_ACC_NOTICE(SimpleSpriteSystemFont sf, Vector2 pos){
		SysFontAnchor.Draw(sf, m_anchor[(int)TU.ACC_NOTICE], MLTable.GetString(2019), CANVAS_W, CANVAS_H);
	}
	void ddlgt_PASSWORD(SimpleSpriteSystemFont sf, Vector2 pos){
		SysFontAnchor.Draw(sf, m_anchor[(int)TU.PASSWORD], MLTable.GetString(2020), CANVAS_W, CANVAS_H);
	}
	void ddlgt_PASS_NOTICE(SimpleSpriteSystemFont sf, Vector2 pos){
		SysFontAnchor.Draw(sf, m_anchor[(int)TU.PASS_NOTICE], MLTable.GetString(2021), CANVAS_W, CANVAS_H);
	}
	/// <summary>
	/// Draws nothing, but the INVITE unit is still registered, and its anchor mesh is still hidden.
	/// </summary>
	void ddlgt_INVITE(SimpleSpriteSystemFont sf, Vector2 pos){
	}

	void ddlgt_CAUTION(SimpleSpriteSystemFont sf, Vector2 pos) {
		SysFontAnchor.Draw(sf, m_anchor[(int)TU.CAUTION], MLTable.GetString(382), CANVAS_W, CANVAS_H); // 様々な通信が発生しますのでWi-Fiへの接続推奨されます。\nデータ通信量に注意してご利用下さい。
	}

	/// <summary>
	/// Every unit shares this delegate, which returns the zero vector.
	/// </summary>
	Vector2 np_dlgt(){ return Vector2.zero; }
	
	// 渡されたアタッチオブジェクトのメッシュレンダラを有効化/無効化する
	protected void meshEnable(GameObject obj, bool f){
		MeshRenderer rend = obj.GetComponent<MeshRenderer>();
		if(rend){
			rend.enabled = f;
		}
	}

	protected void drawText(){
		m_font.DrawText();
	}

	void Awake(){
		m_textUnit = new TextDataUnit[(int)TU.MAX];
		m_textUnit[(int)TU.TITLE] = new TextDataUnit((int)TU.TITLE, ddlgt_TITLE, np_dlgt);
		m_textUnit[(int)TU.ACCOUNT] = new TextDataUnit((int)TU.ACCOUNT, ddlgt_ACCOUNT, np_dlgt);
		m_textUnit[(int)TU.ACC_NOTICE] = new TextDataUnit((int)TU.ACC_NOTICE, ddlgt_ACC_NOTICE, np_dlgt);
		m_textUnit[(int)TU.PASSWORD] = new TextDataUnit((int)TU.PASSWORD, ddlgt_PASSWORD, np_dlgt);
		m_textUnit[(int)TU.PASS_NOTICE] = new TextDataUnit((int)TU.PASS_NOTICE, ddlgt_PASS_NOTICE, np_dlgt);
		m_textUnit[(int)TU.INVITE] = new TextDataUnit((int)TU.INVITE, ddlgt_INVITE, np_dlgt);
		m_textUnit[(int)TU.CAUTION] = new TextDataUnit((int)TU.CAUTION, ddlgt_CAUTION, np_dlgt);

		// 言語IDの文章を列挙し、アンカー地点に表示するよう登録
		m_font.Create((int)CANVAS_W, (int)CANVAS_H);

		m_font.AddTextDataUnit(m_textUnit[(int)TU.TITLE]);
		m_font.AddTextDataUnit(m_textUnit[(int)TU.ACCOUNT]);
		m_font.AddTextDataUnit(m_textUnit[(int)TU.ACC_NOTICE]);
		m_font.AddTextDataUnit(m_textUnit[(int)TU.PASSWORD]);
		m_font.AddTextDataUnit(m_textUnit[(int)TU.PASS_NOTICE]);
		m_font.AddTextDataUnit(m_textUnit[(int)TU.INVITE]);
		m_font.AddTextDataUnit(m_textUnit[(int)TU.CAUTION]);
		
		// アンカーオブジェクトのメッシュレンダラを無効化する
		foreach (GameObject obj in m_anchor){
			meshEnable(obj, false);
		}
	}
	/// <summary>
	/// The font texture is attached to the sprite only after Awake has registered every unit, and
	/// then all text is drawn once.
	/// </summary>
	void Start (){
		// 全部作成してから切り替えが望ましいらしい
		MeshRenderer mrend = m_fontSpr.GetComponent<MeshRenderer>();
		m_font.ChangeMaterial(mrend, true);
		SimpleSprite obj = m_fontSpr.GetComponent<SimpleSprite>();
		m_font.ChangeSpriteSizeUVs(obj, CANVAS_W, CANVAS_H);
			
		// 文字列の描画
		this.drawText();
	}
}
