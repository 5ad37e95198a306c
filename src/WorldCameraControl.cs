using UnityEngine;
using System.Collections;

/// <summary>
/// Field map (Map scene) control: asks the server for the fields around the field to show
/// (AppGlobal.fieldJumpID) and keeps the reply, its bookmarks and the simple map. A tile tapped
/// through this object's camera, or chosen by its field id, opens its status window, whose buttons
/// and those of the march confirmation call this manager's *_cb methods by name.
/// </summary>
public class WorldCameraControl : MonoBehaviour
{
	// マップチップの種類(MapChipController.m_chipsの添字).
	public enum MC
	{
	}

	// マップチップ1枚の大きさ(SimpleMapの WORLD_W/H = 2401チップ分).
	private const float CHIP_W = 96.0f;
	/// <summary>
	/// A chip at (lx, ly) sits at (lx*96, ly*64); for example, chip (3, 2) is at (288, 128).
	/// </summary>
	private const float CHIP_H = 64.0f;

	// 行動タイプ(SimFieldBattleMarch: 0:通常攻撃 2:応援 3:斥候).
	private const int MARCH_ATTACK = 0;
	/// <summary>
	/// These numbers are sent as the march type; 1 has no name here.
	/// </summary>
	private const int MARCH_REINFORCE = 2;
	private const int MARCH_RUIN = 3;

	// プリフェッチの結果と、その返答待ち.
	private static SimFieldMapResponse s_Prefetch = null;
	/// <summary>
	/// This stays true from Prefetch until a reply or error arrives, and Start waits on it.
	/// </summary>
	private static bool s_Busy = false;

	public SimpleMap m_SimpleMap;
	public MasuStatusWindow m_MasuStatusWindow;
	public BookmarkInput m_BookmarkInput;
	public MarchConfirm m_MarchConfirm;

	private SimFieldMapResponse m_Data = null;
	private SIM_Bookmark[] m_Bookmarks = null;
	private int m_FieldId = 0;
	private SIM_Field m_Field = null;
	private SIM_FieldBattleMarchConfirm m_Confirm = null;

	// チップ座標からワールド座標.
	public static Vector3 calcChipPos(int lx, int ly)
	{
		return new Vector3(lx * CHIP_W, ly * CHIP_H, 0.0f);
	}

	// Mapシーンのプリフェッチ.
	public static void Prefetch(string scenename)
	{
		// Drop any older result first, so Start never shows a stale field.
		s_Prefetch = null;
		s_Busy = true;
		int field_id = AppGlobal.fieldJumpID;
		AppGlobal.fieldJumpID = field_id;	// Startが同じフィールドを読む.
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimFieldMap.callDelegate(true, RecvPrefetch, field_id);
		// Clearing s_Busy on error keeps Start from waiting forever.
		req.m_errDlgt = (type, isFatal) => s_Busy = false;
		ServerWebAccessMain.Request(req);
	}

	private static CIResponse RecvPrefetch(ServerWebRequest req)
	{
		SimFieldMapResponse res = SimFieldMap.close(req);
		s_Busy = false;
		// A failed reply leaves s_Prefetch null, so Start then requests the fields itself.
		if (res.res_code == 0 && string.IsNullOrEmpty(res.error)) {
			s_Prefetch = res;
		}
		return res;
	}

	IEnumerator Start()
	{
		m_FieldId = AppGlobal.fieldJumpID;
		// 先に出したプリフェッチの返答を待つ.
		while (s_Busy) {
			yield return null;
		}
		if (s_Prefetch != null) {
			SetData(s_Prefetch);
			// The prefetch is used once; a later Start asks the server again.
			s_Prefetch = null;
		} else {
			RequestFields(m_FieldId);
		}
	}

	// タップしたマスの情報ウィンドウを開く(UIへのタップ、フィールドの無いマスへのタップは無視).
	void Update()
	{
		// Nothing can be picked until the first reply has been stored.
		if (m_Data == null || TouchManager.IsScrolling() || !TouchManager.IsSingleTap()) {
			return;
		}
		Vector3 tap_pos = TouchManager.GetTapPosition();
		// A GameObject named SimUI must exist, or Find returns null and this line throws.
		if (GameObject.Find("SimUI").GetComponent<SimUI>().CheckGuiHit(tap_pos)) {
			return;
		}
		// calcChipPosの置いた位置に最も近いチップ.
		Vector3 pos = camera.ScreenToWorldPoint(tap_pos);
		// Adding 0.5 before Floor rounds to the nearest chip. For example, x 150 gives 150 / 96 =
		// 1.56, plus 0.5 floors to 2. No match leaves field null.
		SIM_Field field = System.Array.Find(m_Data.m_data.fields, f => f.x == Mathf.Floor(pos.x / CHIP_W + 0.5f) && f.y == Mathf.Floor(pos.y / CHIP_H + 0.5f));
		if (field != null) {
			SelectField(field.id);
		}
	}

	// AppGlobal.fieldJumpIDのフィールドへ移動.
	public void JumpFields()
	{
		m_FieldId = AppGlobal.fieldJumpID;
		RequestFields(m_FieldId);
	}

	// 表示中のフィールドを読み直す.
	public void ReloadFields()
	{
		RequestFields(m_FieldId);
	}

	// ブックマークの差し替え.
	public void RenewBookmarks(SIM_Bookmark[] bookmarks)
	{
		m_Bookmarks = bookmarks;
	}

	// 全体マップの表示切替.
	public void RequestSimpleMap(bool visible)
	{
		if (m_SimpleMap == null) {
			return;
		}
		if (visible && m_Data != null && m_Data.m_data.smap != null) {
			// The overview is refreshed only when it is shown and data exists; hiding needs no
			// data.
			m_SimpleMap.SetStatus(m_Data.m_data.smap);
		}
		m_SimpleMap.Visible(visible);
	}

	private void RequestFields(int field_id)
	{
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimFieldMap.callDelegate(true, RecvFields, field_id);
		// A failed reply changes nothing, so m_Data keeps the previous fields.
		ServerWebAccessMain.Request(req);
	}

	private CIResponse RecvFields(ServerWebRequest req)
	{
		SimFieldMapResponse res = SimFieldMap.close(req);
		if (res.res_code == 0 && string.IsNullOrEmpty(res.error)) {
			SetData(res);
		}
		return res;
	}

	private void SetData(SimFieldMapResponse res)
	{
		m_Data = res;
		// The reply's bookmarks replace any list set earlier by RenewBookmarks.
		m_Bookmarks = res.m_data.bookmarks;
		ServerWebAccessMain.ServerTime = res.m_data.server_tm;
		ServerWebAccessMain.ReloadTime = res.m_data.reload_time;
		if (m_SimpleMap != null && res.m_data.smap != null) {
			m_SimpleMap.SetStatus(res.m_data.smap);
		}
	}

	// フィールドIDで選んだマスの情報ウィンドウを開く.
	public void SelectField(int field_id)
	{
		SIM_FieldMapData data = m_Data.m_data;
		// field_id must be one of the loaded fields, since m_Field is read below without a check.
		m_Field = System.Array.Find(data.fields, f => f.id == field_id);
		SIM_Field_User usr = null;
		SIM_Field_Alliance alliance = null;
		SIM_Field_Alliance malliance = null;
		if (data.users != null) {
			// A field with no matching user leaves the user and both alliances null.
			usr = System.Array.Find(data.users, u => u.user_id == m_Field.user_id);
		}
		if (usr != null && data.alliances != null) {
			alliance = System.Array.Find(data.alliances, a => a.alliance_id == usr.alliance_id);
			// master_alliance_id is looked up in the same alliance list as alliance_id.
			malliance = System.Array.Find(data.alliances, a => a.alliance_id == usr.master_alliance_id);
		}
		m_MasuStatusWindow.SetupInstance(this);
		m_MasuStatusWindow.Show();
		m_MasuStatusWindow.SetStatus(m_Field, usr, alliance, malliance, false, AppGlobal.m_preparation_mode == 1, isRegistered(field_id));
	}

	public void masu_Close_cb()
	{
		m_MasuStatusWindow.Hide();
	}

	public void masu_Detail_cb()
	{
		// The detail scene reads this id from AppGlobal, so it is set before the fade starts.
		AppGlobal.fieldMapDetailJumpID = m_Field.id;
		UICommon uic = FindObjectOfType(typeof(UICommon)) as UICommon;
		StartCoroutine(uic.WaitFadeOut("FieldMapDetail"));
	}

	public void masu_Coord_cb()
	{
		StartCoroutine(InputBookmark());
	}

	// ブックマーク名の入力を待ち、OKなら登録する.
	private IEnumerator InputBookmark()
	{
		m_BookmarkInput.Open();
		// Polls every frame until the input reports an end status other than NONE.
		while (m_BookmarkInput.GetEndStatus() == BookmarkInput.EndStatus.NONE) {
			yield return null;
		}
		m_BookmarkInput.Close();
		if (m_BookmarkInput.GetEndStatus() == BookmarkInput.EndStatus.OK) {
			// 新しいブックマークはリストの末尾に入る.
			int slot = (m_Bookmarks != null) ? m_Bookmarks.Length : 0;
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = SimFieldBookmarkRegist.callDelegate(true, RecvBookmarkRegist, m_Field.id, slot, m_BookmarkInput.GetText());
			ServerWebAccessMain.Request(req);
		}
	}

	private CIResponse RecvBookmarkRegist(ServerWebRequest req)
	{
		SimFieldBookmarkRegistResponse res = new SimFieldBookmarkRegistResponse();
		SimFieldBookmarkRegist.Parse(req.stReturn, res);
		if (res.res_code == 0 && string.IsNullOrEmpty(res.error)) {
			RenewBookmarks(res.m_data.bookmarks);
			// The mark is recomputed from the returned list, not assumed to be set.
			m_MasuStatusWindow.SetRegistered(isRegistered(m_Field.id));
		}
		return res;
	}

	private bool isRegistered(int field_id)
	{
		return m_Bookmarks != null && System.Array.Exists(m_Bookmarks, b => b.field_id == field_id);
	}

	// 自分のフィールドから選んだマスへの進軍を確認する.
	public void masu_Attack_cb()
	{
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimFieldBattleMarchConfirm.callDelegate(true, RecvMarchConfirm, MARCH_ATTACK, AppGlobal.fieldID, m_Field.id, 0);
		ServerWebAccessMain.Request(req);
	}

	private CIResponse RecvMarchConfirm(ServerWebRequest req)
	{
		SimFieldBattleMarchConfirmResponse res = new SimFieldBattleMarchConfirmResponse();
		SimFieldBattleMarchConfirm.Parse(req.stReturn, res);
		if (res.res_code == 0 && string.IsNullOrEmpty(res.error)) {
			m_Confirm = res.m_data;
			// 自分のマスへは派遣、それ以外へは攻撃.
			bool isMine = (m_Field.user_id == ServerComWork.userID);
			m_MarchConfirm.SetupInstance(this);
			m_MarchConfirm.Show();
			// A ruins_lev above 0 is passed as its own flag, apart from the attack and dispatch
			// choice.
			m_MarchConfirm.SetStatusMap(m_Confirm, !isMine, isMine, m_Field.ruins_lev > 0, false, string.Empty);
		}
		return res;
	}

	public void cfm_Sortie_cb()
	{
		SendMarch(MARCH_ATTACK);
	}

	public void cfm_Reinforce_cb()
	{
		SendMarch(MARCH_REINFORCE);
	}

	public void cfm_Ruin_cb()
	{
		SendMarch(MARCH_RUIN);
	}

	public void cfm_Back_cb()
	{
		m_MarchConfirm.Hide();
	}

	public void cfm_Close_cb()
	{
		m_MarchConfirm.Hide();
		m_MasuStatusWindow.Hide();
	}

	private void SendMarch(int type)
	{
		// Closes both windows, while m_Field and m_Confirm stay set for the request below.
		cfm_Close_cb();
		ServerWebAccessMain.Wakeup();
		// m_Confirm must hold a confirmation reply, whose unit_idx picks the marching unit.
		ServerWebRequest req = SimFieldBattleMarch.callDelegate(true, RecvMarch, type, AppGlobal.fieldID, m_Field.id, m_Confirm.unit_idx);
		ServerWebAccessMain.Request(req);
	}

	// 進軍中の部隊はフィールドの読み直しで返ってくる.
	private CIResponse RecvMarch(ServerWebRequest req)
	{
		SimFieldBattleMarchResponse res = new SimFieldBattleMarchResponse();
		SimFieldBattleMarch.Parse(req.stReturn, res);
		if (res.res_code == 0 && string.IsNullOrEmpty(res.error)) {
			// Reloading re-asks for the same m_FieldId, so the march appears on the map.
			ReloadFields();
		}
		return res;
	}
}
