using UnityEngine;

/// <summary>
/// Field map (Map scene) control: asks the server for the fields around the field to show
/// (AppGlobal.fieldJumpID) and keeps the reply, its bookmarks and the simple map.
/// </summary>
public class WorldCameraControl : MonoBehaviour
{
	// マップチップの種類(MapChipController.m_chipsの添字).
	public enum MC
	{
	}

	// マップチップ1枚の大きさ(SimpleMapの WORLD_W/H = 2401チップ分).
	private const float CHIP_W = 96.0f;
	private const float CHIP_H = 64.0f;

	// プリフェッチの結果.
	private static SimFieldMapResponse s_Prefetch = null;

	public SimpleMap m_SimpleMap;

	private SimFieldMapResponse m_Data = null;
	private SIM_Bookmark[] m_Bookmarks = null;
	private int m_FieldId = 0;

	// チップ座標からワールド座標.
	public static Vector3 calcChipPos(int lx, int ly)
	{
		return new Vector3(lx * CHIP_W, ly * CHIP_H, 0.0f);
	}

	// Mapシーンのプリフェッチ.
	public static void Prefetch(string scenename)
	{
		s_Prefetch = null;
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimFieldMap.callDelegate(true, RecvPrefetch, AppGlobal.fieldJumpID);
		ServerWebAccessMain.Request(req);
	}

	private static CIResponse RecvPrefetch(ServerWebRequest req)
	{
		SimFieldMapResponse res = SimFieldMap.close(req);
		if (res.res_code == 0 && string.IsNullOrEmpty(res.error)) {
			s_Prefetch = res;
		}
		return res;
	}

	void Start()
	{
		m_FieldId = AppGlobal.fieldJumpID;
		if (s_Prefetch != null) {
			SetData(s_Prefetch);
			s_Prefetch = null;
		} else {
			RequestFields(m_FieldId);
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
			m_SimpleMap.SetStatus(m_Data.m_data.smap);
		}
		m_SimpleMap.Visible(visible);
	}

	private void RequestFields(int field_id)
	{
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimFieldMap.callDelegate(true, RecvFields, field_id);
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
		m_Bookmarks = res.m_data.bookmarks;
		ServerWebAccessMain.ServerTime = res.m_data.server_tm;
		ServerWebAccessMain.ReloadTime = res.m_data.reload_time;
		if (m_SimpleMap != null && res.m_data.smap != null) {
			m_SimpleMap.SetStatus(res.m_data.smap);
		}
	}
}
