/*
 * Runs the confirm-then-start sequence for a raid battle as Unity coroutines. Begin picks a
 * confirmation window from the list's counts: the normal window when remain is positive, otherwise
 * the CP window when cp_remain is positive. The window is polled once per frame until the player
 * answers. On OK, FlowRaidExec sends a unit-entry request and then a battle request through
 * m_NetAccess, one after the other, and stores the returned report in ReportContextScript's static
 * fields. Each confirmation path finishes by calling Completion with DONE, CANCELED or
 * NETWORK_ERROR.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shop;

[AddComponentMenu("")]
public class RaidExecFlowImpScript : RaidExecFlowScript
{
	public ShopNetAccessScript	m_NetAccess;


	
	/// <summary>
	/// Both request objects are created once per component and reused by every run; each owns the
	/// response instance that its Parse fills after the call.
	/// </summary>
	protected CNetArenaUnitEntry		m_NetArenaUnitEntry = new CNetArenaUnitEntry();
	protected CNetArenaRaidBattle		m_NetBattle = new CNetArenaRaidBattle();
	static private string PrefabPath = "SIM/Arena/ExecFlow/Prefabs/";
	private void CallDone()
	{
		Completion( RESULT.DONE );
	}
	private void Canceled()
	{
		Completion( RESULT.CANCELED );
	}
	public override void Begin( SIM_ArenaRaidList list, long raid_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null)
	{
		base.Begin( list, raid_id, fieldID, unitNo, FlowDelegate );

		// Normal plays take priority. With remain 2 and cp_remain 5 the normal window opens, and
		// the CP window appears only once remain reaches 0.
		if (this.m_List.remain > 0)
		{
			base.StartCoroutine( FlowPlay() );
		}
		else if (this.m_List.cp_remain > 0)
		{
			base.StartCoroutine(FlowCPPlay());
		}
	}

	private void SetGenericWindowText(GameObject windowObj, string message)
	{
		// The window prefab must contain a GenericWindow somewhere in its hierarchy, because the
		// message is written straight into its m_Text.
		GenericWindow genericWindow = windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		genericWindow.m_Text = message;
	}

	private IEnumerator FlowCPPlay()
	{
		// The loaded prefab is cloned, moved one unit along negative z and attached under the
		// scene root before its text is filled.
		UnityEngine.GameObject	window = (GameObject)MonoBehaviour.Instantiate( ResourceManager.Load(PrefabPath + "ExecCPConfirmWindow")) ;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot( window );

		string message = MLTable.GetString((ushort)MLID.NUM566);
		// Placeholders in the localized template are replaced with the CP cost and the recovery
		// time string.
		message = message.Replace("[VALUE_01]", this.m_List.cp_cost.ToString());
		message = message.Replace("[TIME_01]", this.m_List.recover_tm);
		this.SetGenericWindowText(window, message);

		// CP要素を設定
		SpriteText CPNumber = window.GetComponentInChildren<SpriteText>();
		CPNumber.Text = this.m_List.cp.ToString();

		PoleGenericWindowScript	poling = window.GetComponent<PoleGenericWindowScript>();


		// Yields one frame at a time until the status leaves SELECTING, so the flow waits here for
		// the player's answer.
		while( poling.Status == PoleGenericWindowScript.STATUS.SELECTING ) {
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;
		
		// The window is destroyed before branching, so it is removed whether the player confirmed
		// or cancelled.
		MonoBehaviour.Destroy( window );
		if(result != PoleGenericWindowScript.STATUS.OK) {
			Completion( RESULT.CANCELED );
			yield break;
		}
		
		// Passing true marks the battle request as a CP play. The exec coroutine runs on its own
		// and this one ends.
		base.StartCoroutine(FlowRaidExec(true));
		yield break;
	}

	private IEnumerator FlowPlay()
	{
		UnityEngine.GameObject  window = (GameObject)MonoBehaviour.Instantiate( ResourceManager.Load(PrefabPath + "ExecConfirmWindow")) ;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot( window );

		string message = MLTable.GetString((ushort)MLID.NUM565);
		message = message.Replace("[VALUE_01]", this.m_List.remain.ToString());
		message = message.Replace("[TIME_01]", this.m_List.recover_tm);
		this.SetGenericWindowText(window, message);

		PoleGenericWindowScript	poling = window.GetComponent<PoleGenericWindowScript>();

		while( poling.Status == PoleGenericWindowScript.STATUS.SELECTING ) {
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;
		
		MonoBehaviour.Destroy( window );
		
		if(result != PoleGenericWindowScript.STATUS.OK) {
			Completion( RESULT.CANCELED );
			yield break;
		}
		base.StartCoroutine(FlowRaidExec(false));
		yield break;
	}

	private IEnumerator FlowRaidExec(bool cp_flag)
	{
		{
			{
				// The unit entry must succeed before the battle request is sent. Either failure
				// completes with NETWORK_ERROR and skips every later step.
				this.m_NetArenaUnitEntry.field_id = this.m_FieldID;
				this.m_NetArenaUnitEntry.unit_no = this.m_UnitNo;
				
				// The regulation id is fixed at 100 for raid entries.
				this.m_NetArenaUnitEntry.regulation_id = 100;
				
				yield return base.StartCoroutine(m_NetAccess.Access(this.m_NetArenaUnitEntry));
				if(this.m_NetArenaUnitEntry.IsError()) {
					Completion( RESULT.NETWORK_ERROR );
					yield break;
				}
				
				this.m_NetBattle.uniq_id = this.m_RaidID;
				// The flag is sent as an integer: 1 for a CP play and 0 otherwise.
				this.m_NetBattle.cp_flag = cp_flag ? 1 : 0;
				yield return base.StartCoroutine(m_NetAccess.Access(this.m_NetBattle));
				if(this.m_NetBattle.IsError()) {
					Completion( RESULT.NETWORK_ERROR );
					yield break;
				}
			}
		}

		// The report context is filled before Completion so that the completion callback can read
		// the new report. The detail cache is cleared, and paging restarts at 1. Completion comes
		// last because it may destroy this object.
		ReportContextScript.m_Detail = null; // キャッシュクリア
		ReportContextScript.Current = this.m_NetBattle.ResponseData.data.report;
		ReportContextScript.Type = ReportContextScript.TYPE.RAID;
		ReportContextScript.Page = 1;
		Completion( RESULT.DONE );

		yield break;
	}

	/// <summary>
	/// Wraps the unit-entry call for m_NetAccess. CreateRequest builds the web request from the
	/// three properties, and Parse stores the reply in the owned response.
	/// </summary>
	public class CNetArenaUnitEntry : Shop.INetAccessRequest
	{
		public int field_id { get; set; }
		public int unit_no { get; set; }
		public int regulation_id { get; set; }


		protected SimArenaUnitEntryResponse 	m_Response = new SimArenaUnitEntryResponse();
		public SimArenaUnitEntryResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }
		public override void Parse(Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaUnitEntry.callDelegate( true, dlgt,
				this.field_id, this.unit_no, this.regulation_id );
		}
	}

	/// <summary>
	/// Follows the same pattern for the raid battle call, sending the raid id and the CP flag;
	/// ResponseData later supplies the report.
	/// </summary>
	public class CNetArenaRaidBattle : Shop.INetAccessRequest
	{
		public long uniq_id { get; set; }
		public int cp_flag { get; set; }

		protected SimArenaRaidBattleResponse 	m_Response = new SimArenaRaidBattleResponse();
		public SimArenaRaidBattleResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }
		public override void Parse(Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaRaidBattle.callDelegate( true, dlgt,
				this.uniq_id, this.cp_flag );
		}
	}
}
