/*
 * Runs the confirm-then-start sequence for a trial (exam) battle as Unity coroutines. Begin
 * chooses the normal confirmation window when remain is positive, otherwise the CP window when
 * cp_remain is positive. The chosen window is polled each frame until the player answers. On OK,
 * FlowTrialExec registers the unit and then requests the battle through m_NetAccess in strict
 * order. It stores the report in ReportContextScript with type TRIAL. Each confirmation path ends
 * in Completion with DONE, CANCELED or NETWORK_ERROR.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shop;

[AddComponentMenu("")]
public class TrialExecFlowImpScript : TrialExecFlowScript
{
	public ShopNetAccessScript	m_NetAccess;


	
	/// <summary>
	/// These request objects live for the component's lifetime and are refilled on each run; each
	/// keeps its own response object for Parse to fill.
	/// </summary>
	protected CNetArenaUnitEntry		m_NetArenaUnitEntry = new CNetArenaUnitEntry();
	protected CNetArenaTrialBattle		m_NetBattle = new CNetArenaTrialBattle();
	static private string PrefabPath = "SIM/Arena/ExecFlow/Prefabs/";
	private void CallDone()
	{
		Completion( RESULT.DONE );
	}
	private void Canceled()
	{
		Completion( RESULT.CANCELED );
	}
	public override void Begin( SIM_ArenaExamList list, long exam_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null)
	{
		base.Begin( list, exam_id, fieldID, unitNo, FlowDelegate );
		
		// Normal plays win over CP plays. Remain 1 with cp_remain 3 opens the normal window.
		if (this.m_ExamList.remain > 0)
		{
			base.StartCoroutine( FlowPlay() );
		}
		else if (this.m_ExamList.cp_remain > 0)
		{
			base.StartCoroutine(FlowCPPlay());
		}
	}

	private void SetGenericWindowText(GameObject windowObj, string message)
	{
		// The GenericWindow is looked up in the window's children, and the finished message is
		// assigned to its m_Text.
		GenericWindow genericWindow = windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		genericWindow.m_Text = message;
	}

	private IEnumerator FlowCPPlay()
	{
		// The prefab clone is pushed one unit along negative z and added under the scene root.
		UnityEngine.GameObject	window = (GameObject)MonoBehaviour.Instantiate( ResourceManager.Load(PrefabPath + "ExecCPConfirmWindow")) ;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot( window );

		string message = MLTable.GetString((ushort)MLID.NUM581);
		message = message.Replace("[VALUE_01]", this.m_ExamList.cp_cost.ToString());
		// Unlike the raid flow, the CP template also receives cp_remain as a second value
		// alongside the cost and recovery time.
		message = message.Replace("[VALUE_02]", this.m_ExamList.cp_remain.ToString());
		message = message.Replace("[TIME_01]", this.m_ExamList.recover_tm);
		this.SetGenericWindowText(window, message);

		// CP要素を設定
		SpriteText CPNumber = window.GetComponentInChildren<SpriteText>();
		// The first SpriteText under the window shows the current CP.
		CPNumber.Text = this.m_ExamList.cp.ToString();

		PoleGenericWindowScript	poling = window.GetComponent<PoleGenericWindowScript>();


		// Waits frame by frame while the window is still SELECTING.
		while( poling.Status == PoleGenericWindowScript.STATUS.SELECTING ) {
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;

		// The window is destroyed first, so no window is left behind on either answer.
		MonoBehaviour.Destroy( window );
		if(result != PoleGenericWindowScript.STATUS.OK) {
			Completion( RESULT.CANCELED );
			yield break;
		}
		
		// Starts the exec step as a CP play; this coroutine ends immediately afterwards.
		base.StartCoroutine(FlowTrialExec(true));
		yield break;
	}

	private IEnumerator FlowPlay()
	{
		UnityEngine.GameObject  window = (GameObject)MonoBehaviour.Instantiate( ResourceManager.Load(PrefabPath + "ExecConfirmWindow")) ;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot( window );

		string message = MLTable.GetString((ushort)MLID.NUM580);
		message = message.Replace("[VALUE_01]", this.m_ExamList.remain.ToString());
		message = message.Replace("[TIME_01]", this.m_ExamList.recover_tm);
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
		// Starts the exec step as a normal play with the CP flag off.
		base.StartCoroutine(FlowTrialExec(false));
		yield break;
	}

	private IEnumerator FlowTrialExec(bool cp_flag)
	{
		{
			{
				// The entry request runs first, and the battle is only requested if it succeeded.
				// Any error completes with NETWORK_ERROR and stops the flow.
				this.m_NetArenaUnitEntry.field_id = this.m_FieldID;
				this.m_NetArenaUnitEntry.unit_no = this.m_UnitNo;
				
				// The regulation id is fixed at 98 for trial entries.
				this.m_NetArenaUnitEntry.regulation_id = 98;
				
				yield return base.StartCoroutine(m_NetAccess.Access(this.m_NetArenaUnitEntry));
				if(this.m_NetArenaUnitEntry.IsError()) {
					Completion( RESULT.NETWORK_ERROR );
					yield break;
				}
				
				this.m_NetBattle.uniq_id = this.m_ExamID;
				// The battle request carries the exam id and 1 or 0 for the CP flag.
				this.m_NetBattle.cp_flag = cp_flag ? 1 : 0;
				yield return base.StartCoroutine(m_NetAccess.Access(this.m_NetBattle));
				if(this.m_NetBattle.IsError()) {
					Completion( RESULT.NETWORK_ERROR );
					yield break;
				}
			}
		}
		// The report context is prepared before Completion, so the callback sees the new report on
		// page 1 with the detail cache cleared. Completion is last because it may destroy this
		// object.
		ReportContextScript.m_Detail = null; // キャッシュクリア
		ReportContextScript.Current = this.m_NetBattle.ResponseData.data.report;
		ReportContextScript.Type = ReportContextScript.TYPE.TRIAL;
		ReportContextScript.Page = 1;
		Completion( RESULT.DONE );

		yield break;
	}

	/// <summary>
	/// This wrapper serialises the unit entry for m_NetAccess: it builds the request from the
	/// properties and parses the reply into its response.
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
	/// Trial battle wrapper. Its response's data.report becomes the current report after a
	/// successful call.
	/// </summary>
	public class CNetArenaTrialBattle : Shop.INetAccessRequest
	{
		public long uniq_id { get; set; }
		public int cp_flag { get; set; }

		protected SimArenaExamBattleResponse 	m_Response = new SimArenaExamBattleResponse();
		public SimArenaExamBattleResponse ResponseData { get { return m_Response; } }
		public override CIResponse GetCIResponse() { return m_Response; }
		public override void Parse(Dictionary<string,object> dict)
		{
			m_Response.Parse(dict);
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaExamBattle.callDelegate( true, dlgt,
				this.uniq_id, this.cp_flag );
		}
	}
}
