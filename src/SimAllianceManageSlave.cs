/*
 * Builds a request for one page of an alliance's list from AllianceManageSlave.do.
 * SIM_AllianceManageSlave holds a page number, a page count and an array of Slave entries with
 * ids, name, level, member count, material, coordinates, field id and nation.
 */
using UnityEngine;

public class SIM_AllianceManageSlave
{
	public class Slave
	{
		public int idx;				// 隷属可能首脳部情報ID.
		public int alliance_id;		// 同盟ID.
		public string name;			// 常設首脳部名.
		public int level;			// 隷属対象同盟レベル.
		public int member_num;		// 隷属対象同盟メンバー数.
		public int material;		// 隷属必要技術力.
		public int lx;				// 常設隠し砦LX.
		public int ly;				// 常設隠し砦LY.
		public int field_id;		// 常設隠し砦ID.
		public int nation;			// 隷属対象同盟ネーション.
	}

	public int page;						// 現在ページ番号.
	public int page_max;					// ページ最大.
	public Slave[] slaves;					// 隷属可能首脳部リスト.
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　隷属可能首脳部一覧
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceManageSlave
{
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int alliance_id,
		int page)
	{
		string url = ServerComWork.stBaseURL + "AllianceManageSlave.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		// Only a negative alliance_id omits the field, so 0 is sent, as in the dungeon list
		// request and unlike SimAllianceManage.
		if (alliance_id >= 0)
		{
			dat.AddField("alliance_id", alliance_id);
		}
		// page is sent on every call, with no range check.
		dat.AddField("page", page);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceManageSlave,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}
