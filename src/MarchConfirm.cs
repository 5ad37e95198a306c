/*
 * Shows a march confirmation dialog that draws distance, remaining time, a time value, unit and
 * field labels and an optional red stamina warning onto a 512x512 font canvas. Awake builds one
 * TextDataUnit per TextUnit entry, each bound to a draw method, creates the canvas and registers
 * the units with m_font. SetStatus or SetStatusMap fill the shared m_drawInfo from a
 * SIM_FieldBattleMarchConfirm, set button states and then call DrawText. SetupInstance points
 * every button's invoke target at a manager. While the dialog is shown, Update counts elapsed
 * seconds and redraws whenever the whole-second count changes.
 */
using UnityEngine;
using System;
using Xml = System.Xml;

public class MarchConfirm : MonoBehaviour {
	/// <summary>
	/// Canvas size passed to m_font.Create in Awake and to ChangeSpriteSizeUVs in Show; the draw
	/// methods repeat the literal 512 for the horizontal centre.
	/// </summary>
	protected const int CANVAS_W = 512;
	protected const int CANVAS_H = 512;
	/// <summary>
	/// Layout is in canvas pixels: labels are left-aligned at x 60 and values right-aligned at x
	/// 452 (512 - 60). Row n starts at y 136 + n*(20+5), so row 1 is at 161, row 2 at 186 and row 4
	/// at 236.
	/// </summary>
	private const float textBaseL		= 60f;
	private const float textBaseR		= 512f - textBaseL;
	private const float textBaseT		= 136f;
	private const float fontSize		= 20f;
	private const float textMarginY	= 5f;
	/// <summary>
	/// Each entry is both an index into m_textUnit and the id given to TextDataUnit. MAX sizes the
	/// array and bounds the registration loop, so a new entry must go before MAX and get a draw
	/// method in Awake.
	/// </summary>
	protected enum TextUnit {
		DISTANCE_NAME = 0,
		REMAIN_NAME,
		TIME_NAME,
		DISTANCE_VALUE,
		REMAIN_VALUE,
		TIME_VALUE,
		UNIT_INFO,
		FIELD_NAME,
		UNIT_INDEX,
		WARNING,
		SENTENCE,
		MAX,
	}
	
	/// <summary>
	/// Holds the strings the draw methods read. They start empty, so FIELD_NAME and WARNING draw
	/// nothing until a value is set.
	/// </summary>
	protected class DrawInfo {
		public string distance = string.Empty;
		public string remain = string.Empty;
		public string time = string.Empty;
		public string fieldName = string.Empty;
		public int    unitIndex = 0;
		public string stamina_msg = string.Empty;
		public DrawInfo() {}
	}
	
	public SharedSystemFontScript m_font = null;
	public GameObject m_window = null;
	public GameObject m_sprite = null;
	public GameObject m_attackButton = null;		// attack
	public GameObject m_reinforceButton = null;	// reinforce
	public GameObject m_ruinButton = null;
	public GameObject m_backButton = null;
	public GameObject m_closeButton = null;
	public GameObject m_ttrlArrow = null;
	
	/// <summary>
	/// Created in Awake, so SetStatus and SetStatusMap must not run before Awake.
	/// </summary>
	protected DrawInfo m_drawInfo = null;
	protected TextDataUnit[]	m_textUnit = null;
	protected bool m_isShow = false;
	/// <summary>
	/// m_marchTime keeps march_tm as given. m_marchDispTime adds frame time to it, and
	/// m_marchDispTimeInt holds its whole-second part so Update can detect a second boundary.
	/// </summary>
	protected long m_marchTime = 0;
	protected double		m_marchDispTime = 0;
	protected long			m_marchDispTimeInt = 0;
	
	
	/// <summary>
	/// Reapplies the font material and sizes the sprite UVs to the canvas on every call, then sets
	/// the flag that lets Update run its timer.
	/// </summary>
	public void Show() {
		this.m_window.SetActive(true);
		MeshRenderer mesh = this.m_sprite.GetComponent<MeshRenderer>();
		m_font.ChangeMaterial(mesh, true);
		SimpleSprite ss = this.m_sprite.GetComponent<SimpleSprite>();
		m_font.ChangeSpriteSizeUVs(ss, CANVAS_W, CANVAS_H);
		this.m_isShow = true;
	}
	
	public void Hide() {
		this.m_window.SetActive(false);
		this.m_isShow = false;
	}
	
	public bool IsShow() {
		return this.m_isShow;
	}
	/// <summary>
	/// In this variant reinforce is always disabled, attack is shown but disabled during
	/// preparation, and the ruin button and tutorial arrow are hidden. fieldName is not touched, so
	/// a value left by an earlier SetStatusMap is still drawn.
	/// </summary>
	public void SetStatus(SIM_FieldBattleMarchConfirm src, bool isPreparation) {
		this.setDrawInfo(src);
		this.m_drawInfo.unitIndex = src.unit_idx;
		this.m_drawInfo.stamina_msg = src.stamina_warn_msg;
		
		UIButton ub = this.m_reinforceButton.GetComponent<UIButton>();
		if(ub != null) {
			ub.SetControlState(UIButton.CONTROL_STATE.DISABLED);	// reinforceは常にDisable
		}
		this.m_attackButton.SetActive(true);
		ub = this.m_attackButton.GetComponent<UIButton>();
		if(ub != null) {
			if(isPreparation) {
				ub.SetControlState(UIButton.CONTROL_STATE.DISABLED);
								
			}else {
				ub.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
		}
		this.m_ruinButton.SetActive(false);
		this.m_ttrlArrow.SetActive(false);
		this.m_font.DrawText();
	}
	/// <summary>
	/// Each flag maps directly to NORMAL or DISABLED for attack and reinforce, and to visibility
	/// for the ruin button and tutorial arrow. Unlike SetStatus, this method does not call
	/// SetActive on the attack button.
	/// </summary>
	public void SetStatusMap(SIM_FieldBattleMarchConfirm src, bool isAttack, bool isReinforce, bool isRuin, bool isTutorial, string fieldName) {
		this.setDrawInfo(src);
		
		this.m_drawInfo.fieldName = fieldName;
		this.m_drawInfo.unitIndex = src.unit_idx;
		this.m_drawInfo.stamina_msg = src.stamina_warn_msg;
		
		this.m_ruinButton.SetActive(isRuin);
		UIButton ub;
		ub = this.m_attackButton.GetComponent<UIButton>();
		// A missing UIButton skips the state change.
		if(ub)
		{
			if(isAttack)
			{ ub.SetControlState(UIButton.CONTROL_STATE.NORMAL); }
			else
			{ ub.SetControlState(UIButton.CONTROL_STATE.DISABLED); }
		}
		
		ub = this.m_reinforceButton.GetComponent<UIButton>();
		if(ub)
		{
			if(isReinforce)
			{ ub.SetControlState(UIButton.CONTROL_STATE.NORMAL); }
			else
			{ ub.SetControlState(UIButton.CONTROL_STATE.DISABLED); }
		}
		
		this.m_ttrlArrow.SetActive(isTutorial);
		
		this.m_font.DrawText();
	}
	
	
	
	/// <summary>
	/// Each of the five button objects must carry a UIButton, because setButtonInvoke does not
	/// check for null.
	/// </summary>
	public void SetupInstance(MonoBehaviour manager) {
		this.setButtonInvoke(this.m_attackButton, manager);
		this.setButtonInvoke(this.m_reinforceButton, manager);
		this.setButtonInvoke(this.m_ruinButton, manager);
		this.setButtonInvoke(this.m_backButton, manager);
		this.setButtonInvoke(this.m_closeButton, manager);
	}
	
	
	protected void setDrawInfoMarchTime() {
		this.m_drawInfo.time = BundleInfo.GetSystemDateTime(this.m_marchTime, BundleInfo.DateStyle.MEDIUM);
	}
	
	/// <summary>
	/// distance_m100 is divided by 100: 1234 gives 12.34, which "0.0" formats as "12.3". All three
	/// timer fields restart from march_tm, so Update counts from the new value.
	/// </summary>
	protected void setDrawInfo(SIM_FieldBattleMarchConfirm src) {
		float distance_km = ((float)src.distance_m100) / 100f;
		this.m_drawInfo.distance = distance_km.ToString("0.0");
		this.m_drawInfo.remain = ServerWebAccessMain.GetStringFromSecond(((long)src.march_tm));
		this.m_marchTime = src.march_tm;
		this.m_marchDispTime = src.march_tm;
		this.m_marchDispTimeInt = src.march_tm;
		this.m_drawInfo.time = BundleInfo.GetSystemDateTime(src.march_tm, BundleInfo.DateStyle.MEDIUM);
	}

	/// <summary>
	/// Every draw method overwrites both coordinates of pos, so the zero vector from nextPosDlgt
	/// never affects placement.
	/// </summary>
	private void drawDlgt_DISTANCE_NAME(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseL;
		pos.y = textBaseT;
		string text = MLTable.GetString((ushort)1325);
		sf.AddText(pos, text, Color.white,
		           FontRenderTexture.EAlign.ALIGN_LEFT_TOP, fontSize);
	}
	
	private void drawDlgt_REMAIN_NAME(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseL;
		pos.y = textBaseT + fontSize + textMarginY;
		string text = MLTable.GetString((ushort)1326);
		sf.AddText(pos, text, Color.white,
		           FontRenderTexture.EAlign.ALIGN_LEFT_TOP, fontSize);
	}
	
	private void drawDlgt_TIME_NAME(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseL;
		pos.y = textBaseT + (fontSize + textMarginY) * 2;
		string text = MLTable.GetString((ushort)1327);
		sf.AddText(pos, text, Color.white,
		           FontRenderTexture.EAlign.ALIGN_LEFT_TOP, fontSize);
	}
	
	private void drawDlgt_DISTANCE_VALUE(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseR;
		pos.y = textBaseT;
		sf.AddText(pos, this.m_drawInfo.distance, Color.white,
		           FontRenderTexture.EAlign.ALIGN_RIGHT_TOP, fontSize);
	}
	
	private void drawDlgt_REMAIN_VALUE(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseR;
		pos.y = textBaseT + fontSize + textMarginY;
		sf.AddText(pos, this.m_drawInfo.remain, Color.white,
		           FontRenderTexture.EAlign.ALIGN_RIGHT_TOP, fontSize);
	}
	
	private void drawDlgt_TIME_VALUE(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseR;
		pos.y = textBaseT + (fontSize + textMarginY) * 2;
		sf.AddText(pos, this.m_drawInfo.time, Color.white,
		           FontRenderTexture.EAlign.ALIGN_RIGHT_TOP, fontSize);
	}
	
	/// <summary>
	/// Row 3 sits at y = 136 + 60 + 15 = 211 and shares its line with FIELD_NAME, which is drawn on
	/// the right.
	/// </summary>
	private void drawDlgt_UNIT_INFO(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseL;
		pos.y = textBaseT + (fontSize * 3) + (textMarginY * 3);
		string text = MLTable.GetString((ushort)2126);
		sf.AddText(pos, text, Color.white,
		           FontRenderTexture.EAlign.ALIGN_LEFT_TOP, fontSize);
	}
	
	private void drawDlgt_FIELD_NAME(SimpleSpriteSystemFont sf, Vector2 pos) {
		// Skipped when there is no field name, which is the case after SetStatus unless
		// SetStatusMap set one earlier.
		if(string.IsNullOrEmpty(this.m_drawInfo.fieldName)) { return; }
		pos.x = textBaseR;
		pos.y = textBaseT + (fontSize * 3) + (textMarginY * 3);
		sf.AddText(pos, this.m_drawInfo.fieldName, Color.white,
		           FontRenderTexture.EAlign.ALIGN_RIGHT_TOP, fontSize);
	}
	
	/// <summary>
	/// Drawn on row 4 at y 236. unitIndex is zero-based, so index 0 replaces the [UNIT_01] token
	/// with "1".
	/// </summary>
	private void drawDlgt_UNIT_INDEX(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = textBaseR;
		pos.y = textBaseT + (fontSize * 4) + (textMarginY * 4);
		string text = MLTable.GetString((ushort)952);
		text = text.Replace("[UNIT_01]", (this.m_drawInfo.unitIndex + 1).ToString());
		sf.AddText(pos, text, Color.white,
		           FontRenderTexture.EAlign.ALIGN_RIGHT_TOP, fontSize);
	}
	
	/// <summary>
	/// Drawn on row 5 at y 261, centred at x 256 and in red. It is omitted when the stamina message
	/// is null or empty.
	/// </summary>
	private void drawDlgt_WARNING(SimpleSpriteSystemFont sf, Vector2 pos) {
		if(string.IsNullOrEmpty(this.m_drawInfo.stamina_msg)) { return; }
		pos.x = 512f/2f;
		pos.y = textBaseT + (fontSize * 5) + (textMarginY * 5);
		sf.AddText(pos, this.m_drawInfo.stamina_msg, Color.red,
		           FontRenderTexture.EAlign.ALIGN_CENTER_TOP, fontSize);
	}
	/// <summary>
	/// Uses a fixed y of 336 with middle alignment, below the numbered rows.
	/// </summary>
	private void drawDlgt_SENTENCE(SimpleSpriteSystemFont sf, Vector2 pos) {
		pos.x = 512f/2f;
		pos.y = 336;
		string text = MLTable.GetString((ushort)1324);
		sf.AddText(pos, text, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, fontSize);
	}
	
	
	
	/// <summary>
	/// Shared by every text unit; always returns the zero vector.
	/// </summary>
	private Vector2 nextPosDlgt() {
		Vector2 ret = Vector2.zero;
		return(ret);
	}

	/// <summary>
	/// The GetComponent result is used without a check, so an object lacking a UIButton throws a
	/// NullReferenceException.
	/// </summary>
	protected void setButtonInvoke(GameObject obj, MonoBehaviour manager)
	{
		UIButton ub = obj.GetComponent<UIButton>();
		ub.scriptWithMethodToInvoke = manager;
	}
	

	// Use this for initialization
	void Awake () {
		// The array is filled first, m_font.Create runs next, and only then are the units added to
		// the font.
		this.m_drawInfo = new DrawInfo();
		
		this.m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
		this.m_textUnit[(int)TextUnit.DISTANCE_NAME] = new TextDataUnit((int)TextUnit.DISTANCE_NAME,
			this.drawDlgt_DISTANCE_NAME, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.REMAIN_NAME] = new TextDataUnit((int)TextUnit.REMAIN_NAME,
			this.drawDlgt_REMAIN_NAME, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.TIME_NAME] = new TextDataUnit((int)TextUnit.TIME_NAME,
			this.drawDlgt_TIME_NAME, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.DISTANCE_VALUE] = new TextDataUnit((int)TextUnit.DISTANCE_VALUE,
			this.drawDlgt_DISTANCE_VALUE, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.REMAIN_VALUE] = new TextDataUnit((int)TextUnit.REMAIN_VALUE,
			this.drawDlgt_REMAIN_VALUE, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.TIME_VALUE] = new TextDataUnit((int)TextUnit.TIME_VALUE,
			this.drawDlgt_TIME_VALUE, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.UNIT_INFO] = new TextDataUnit((int)TextUnit.UNIT_INFO,
			this.drawDlgt_UNIT_INFO, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.FIELD_NAME] = new TextDataUnit((int)TextUnit.FIELD_NAME,
			this.drawDlgt_FIELD_NAME, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.UNIT_INDEX] = new TextDataUnit((int)TextUnit.UNIT_INDEX,
			this.drawDlgt_UNIT_INDEX, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.WARNING] = new TextDataUnit((int)TextUnit.WARNING,
			this.drawDlgt_WARNING, this.nextPosDlgt);
		this.m_textUnit[(int)TextUnit.SENTENCE] = new TextDataUnit((int)TextUnit.SENTENCE,
			this.drawDlgt_SENTENCE, this.nextPosDlgt);
		
		
		m_font.Create((int)CANVAS_W, (int)CANVAS_H);
		
		// Registers the units in enum order, from 0 up to MAX-1.
		for(int i = 0; i < (int)TextUnit.MAX; ++i) {
			this.m_font.AddTextDataUnit(this.m_textUnit[i]);
		}
	}
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update () {
		// Example: with m_marchDispTime at 100.9 and a 0.2 s frame, it becomes 101.1 and the whole
		// part changes from 100 to 101. The time text is then reformatted from m_marchTime and
		// redrawn; frames within the same second skip the redraw.
		if( this.IsShow() ) {
			this.m_marchDispTime += Time.deltaTime;
			long lastTime = this.m_marchDispTimeInt;
			this.m_marchDispTimeInt = (int)this.m_marchDispTime;
			if( this.m_marchDispTimeInt != lastTime ) {
				this.setDrawInfoMarchTime();
				this.m_font.DrawText();
			}
		}
	}
}
