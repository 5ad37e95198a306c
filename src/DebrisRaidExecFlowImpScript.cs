/*
 * Runs the debris raid execution sequence: Begin starts the normal flow when m_List.remain is
 * positive, otherwise the CP flow when cp_remain is positive. Each flow shows a confirmation
 * window from the ExecFlow prefab folder, polls its status each frame, then destroys it, and any
 * answer other than OK completes as CANCELED. A confirmed flow hands off to FlowDebrisRaidExec,
 * which sends a unit entry request and then a battle request through m_NetAccess, completing with
 * NETWORK_ERROR on the first failure. On success it loads the battle report into
 * ReportContextScript and completes as DONE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class DebrisRaidExecFlowImpScript : DebrisRaidExecFlowScript
{
	/// <summary>
	/// Request wrapper: the properties set before Access are passed to
	/// SimArenaUnitEntry.callDelegate, and the parsed reply is written into the one m_Response
	/// instance, so each reuse of the wrapper overwrites the previous reply.
	/// </summary>
	public class CNetArenaUnitEntry : Shop.INetAccessRequest {
		public int field_id { get; set; }
		public int unit_no { get; set; }
		public int regulation_id { get; set; }

		protected SimArenaUnitEntryResponse m_Response = new SimArenaUnitEntryResponse();

		public SimArenaUnitEntryResponse ResponseData {
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ) { return SimArenaUnitEntry.callDelegate( true, dlgt, field_id, unit_no, regulation_id ); }
		public override void Parse( Dictionary<string, object> dict ) { m_Response.Parse(dict); }
	}
	
	public ShopNetAccessScript m_NetAccess;

	/// <summary>
	/// One holder reused for every entry request made by this component; its fields are overwritten
	/// right before each call.
	/// </summary>
	protected CNetArenaUnitEntry m_NetArenaUnitEntry = new CNetArenaUnitEntry();

	/// <summary>
	/// Battle request wrapper built like CNetArenaUnitEntry; ResponseData carries the report that
	/// FlowDebrisRaidExec hands to ReportContextScript.
	/// </summary>
	public class CNetArenaDebrisRaidBattle : Shop.INetAccessRequest {
		public long uniq_id { get; set; }
		public int cp_flag { get; set; }

		protected SimArenaDebrisRaidBattleResponse m_Response = new SimArenaDebrisRaidBattleResponse();
		public SimArenaDebrisRaidBattleResponse ResponseData {
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ) { return SimArenaDebrisRaidBattle.callDelegate( true, dlgt, uniq_id, cp_flag ); }
		public override void Parse( Dictionary<string, object> dict ) { m_Response.Parse(dict); }
	}
	
	protected CNetArenaDebrisRaidBattle m_NetBattle = new CNetArenaDebrisRaidBattle();

	/// <summary>
	/// Both confirmation window prefabs are loaded by appending their names to this folder path.
	/// </summary>
	private static string PrefabPath = "SIM/Arena/ExecFlow/Prefabs/";


	private void CallDone()
	{
		Completion(DebrisRaidExecFlowScript.RESULT.DONE);
	}

	private void Canceled()
	{
		Completion(DebrisRaidExecFlowScript.RESULT.CANCELED);
	}

	public override void Begin( SIM_ArenaDebrisRaidList list, long d_raid_id, int fieldID, int unitNo, System.Action<DebrisRaidExecFlowScript.RESULT> FlowDelegate = null )
	{
		// The base call stores the list, ids and callback first, because both flows read m_List,
		// m_FieldID, m_UnitNo and m_DebrisRaidID.
		base.Begin( list, d_raid_id, fieldID, unitNo, FlowDelegate );

		// Remaining normal plays take priority, so the CP flow is offered only once remain has
		// reached zero.
		if (m_List.remain > 0)
		{
			StartCoroutine(FlowPlay());
			return;
		}
		
		if (m_List.cp_remain > 0)
		{
			StartCoroutine(FlowCPPlay( d_raid_id ));
			return;
		}
	}

	private void SetGenericWindowText(GameObject windowObj, string message)
	{
		GenericWindow windowSegment = windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		windowSegment.m_Text = message;
	}
	
	IEnumerator FlowCPPlay(long d_raid_id)
	{
		GameObject window = Instantiate( ResourceManager.Load(PrefabPath + "ExecCPConfirmWindow") ) as GameObject;
		window.transform.Translate(0f, 0f, -1f);
		SceneManager.AppendSceneRoot(window);

		// 文言生成
		string message = MLTable.GetString(566);						// ガレキをw 倒しますか？
		string counter_msg = MLTable.GetString(604);					// 時間
		string counter_msg2 = MLTable.GetString(605);					// w 反撃までに 残り w 回

		// 反撃コストとカウンター時間を取り出す
		int cp_cost = -1;
		int cp_atk_num = -1;
		// Finds the debris entry whose uniq_id matches the requested raid; the loop does not stop
		// early, so if several entries match, the last one supplies the cost and count.
		for(int i = 0; m_List.debris_monsters.Length > i; i++)
		{
			if(null != m_List.debris_monsters[i] && m_List.debris_monsters[i].uniq_id == d_raid_id)
			{
				cp_cost = m_List.debris_monsters[i].next_cp;
				cp_atk_num = m_List.debris_monsters[i].cp_atk_num;
			}
		}
		
		// When no entry matched, the cost falls back to the list-wide cp_cost, clamped so a
		// negative value becomes 0, e.g. -5 becomes 0 and 30 stays 30.
		if( cp_cost == -1 )
		{
			Debug.LogError("debris_monsters[i].uniq_id を探してもd_raid_idが存在しない");
			// CP配置コストを使用してください。
			cp_cost = (0 < m_List.cp_cost) ? m_List.cp_cost : 0;
		}

		// 文言の置き換え
		{
			// The countdown text with the recovery time goes into the window's GenericWindow body.
			counter_msg = counter_msg.Replace("[TIME_01]", m_List.recover_tm);
			SetGenericWindowText(window, counter_msg);
		}
		{
			// Cost and count replace their placeholders in the second text, which is shown in
			// yellow in the child named "Free Text"; FindChild returns null if the prefab lacks
			// that child.
			counter_msg2 = counter_msg2.Replace("[VALUE_01]", cp_cost.ToString());
			counter_msg2 = counter_msg2.Replace("[VALUE_02]", cp_atk_num.ToString());
			SimpleSpriteSystemFont Color_Text = window.transform.FindChild("Free Text").GetComponent(typeof(SimpleSpriteSystemFont)) as SimpleSpriteSystemFont;
			Color_Text.m_Text = counter_msg2;
			Color_Text.m_Color = Color.yellow;

			// 配置(暫定　x:471 y:490 z:-2.05)
			Color_Text.transform.position += new Vector3( 0.0f, 90.0f, 0.0f );
		}
		{
			// The player's current CP value is written into the "CP Number Text" child, and it and
			// the icon are shifted by the same offset so they stay aligned.
			SpriteText CPNumber = window.transform.FindChild("CP Number Text").GetComponent<SpriteText>();
			CPNumber.Text = m_List.cp.ToString();

			// 配置(暫定　x:-54 y:439 z:-2.05)
			CPNumber.transform.position += new Vector3( 0.0f, -29.0f, 0.0f );
			GameObject CPIcon = window.transform.FindChild("CP Icon Image").gameObject;
			CPIcon.transform.position += new Vector3( 0.0f, -29.0f, 0.0f );
		}

		// ウィンドウ表示
		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		// Waits one frame at a time until the window leaves WAITING, that is, until the player
		// answers.
		while (poling.Status == PoleGenericWindowScript.STATUS.WAITING)
		{
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;
		
		// The window is destroyed before the result is acted on, so it is gone on both the cancel
		// and the confirm path.
		Destroy(window);
		
		if (result != PoleGenericWindowScript.STATUS.OK)
		{
			Completion(DebrisRaidExecFlowScript.RESULT.CANCELED);
			yield break;
		}

		// The server steps run in their own coroutine and this one ends here; true marks the
		// battle as paid with CP.
		StartCoroutine(FlowDebrisRaidExec(true));
	}
	
	IEnumerator FlowPlay()
	{
		GameObject window = Instantiate( ResourceManager.Load(PrefabPath + "ExecConfirmWindow") ) as GameObject;
		window.transform.Translate(0f, 0f, -1f);
		SceneManager.AppendSceneRoot(window);
		
		string message = MLTable.GetString(565);
		// The normal confirmation shows the remaining play count and the recovery time.
		message = message.Replace("[VALUE_01]", m_List.remain.ToString());
		message = message.Replace("[TIME_01]", m_List.recover_tm);
		SetGenericWindowText(window, message);
		
		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		while (poling.Status == PoleGenericWindowScript.STATUS.WAITING)
		{
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;
		
		Destroy(window);
		
		if (result != PoleGenericWindowScript.STATUS.OK)
		{
			Completion(DebrisRaidExecFlowScript.RESULT.CANCELED);
			yield break;
		}

		StartCoroutine(FlowDebrisRaidExec(false));
	}
	
	IEnumerator FlowDebrisRaidExec(bool cp_flag)
	{
		// The unit entry must finish without error before the battle request is sent, since a
		// failed entry ends the flow.
		m_NetArenaUnitEntry.field_id = m_FieldID;
		m_NetArenaUnitEntry.unit_no = m_UnitNo;
		// 暫定　オリジンガレキ用ルール
		m_NetArenaUnitEntry.regulation_id = 99;
		yield return StartCoroutine( m_NetAccess.Access(m_NetArenaUnitEntry) );
		if (m_NetArenaUnitEntry.IsError())
		{
			Completion(DebrisRaidExecFlowScript.RESULT.NETWORK_ERROR);
			yield break;
		}

		m_NetBattle.uniq_id = m_DebrisRaidID;
		// The server takes the flag as an int: 1 for a CP battle, 0 for a normal one.
		m_NetBattle.cp_flag = cp_flag == true ? 1 : 0;
		yield return StartCoroutine( m_NetAccess.Access(m_NetBattle) );
		if (m_NetBattle.IsError())
		{
			Completion(DebrisRaidExecFlowScript.RESULT.NETWORK_ERROR);
			yield break;
		}

		// The old detail is cleared before the new report is set, so the report screen starts from
		// this battle's data on page 1.
		ReportContextScript.m_Detail = null;

		ReportContextScript.Current = m_NetBattle.ResponseData.data.report;
		ReportContextScript.Type = 14;	// アリーナガレキ周回戦
		ReportContextScript.Page = 1;
		Completion(DebrisRaidExecFlowScript.RESULT.DONE);
	}
}
