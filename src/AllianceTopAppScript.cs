/*
 * Top screen for the player's own alliance, built on the shared base. It adds the comment editor,
 * the donation progress, renaming, donating and nation selection. Each edit runs as a coroutine
 * that opens a prefab window, polls its Status every frame, destroys the window, sends the change
 * through m_NetAccess, and refetches the alliance with m_NetAllianceRequest. The fresh data
 * replaces AllianceContextScript.s_SIMAlliance, and InitItems redraws the screen. A request error
 * stops the chain and leaves the old cached data in place. The three request objects are fields
 * reused across calls, and Init sets their parameters before each Access.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceTopAppScript : AllianceTopAppBaseScript {
		public SpriteText				m_TextContribution;
		public SystemTextFieldScript	m_EditComment;
		public UIButton					m_BtnManage;
		public UIButton					m_BtnNameChange;
		public UIButton					m_BtnNation;
		
		protected AllianceNS.CNetNameChangeRequest		m_NetNameChangeRequest		= new AllianceNS.CNetNameChangeRequest();
		protected AllianceNS.CNetCommentSetRequest		m_NetCommentSetRequest		= new AllianceNS.CNetCommentSetRequest();
		protected AllianceNS.CNetAllianceRequest		m_NetAllianceRequest		= new AllianceNS.CNetAllianceRequest();
		
		/// <summary>
		/// Runs one frame after InitItems, after the base fill. In NvN mode, a leader whose
		/// alliance has a nation of 0 or less is prompted to pick one. Outside that mode the nation
		/// button is hidden instead.
		/// </summary>
		IEnumerator CoInit(){
				yield return null;
				SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
				if(sim==null)
						yield break;
				m_EditComment.SetValueChangedDelegate(EZValueChangedDelegate);
				m_EditComment.Text = HTMLUtility.ProcessNewLine(sim.comment);
				m_TextContribution.Text = string.Format("{0}/{1}",sim.donation_now,sim.donation_next);
				if(AppGlobal.IsEnableNvNMode()){
						if(sim.leader_user_id == ServerComWork.userID){
								if(sim.nation <= 0){
										StartCoroutine(CoNationNotSet());
								}
						}
				}else{
						m_BtnNation.gameObject.SetActive(false);
				}
		}
		public override void InitItems(){
				base.InitItems();
				// Any nonzero m_preparation_mode disables management and hides renaming.
				if(AppGlobal.m_preparation_mode != 0){
						m_BtnManage.controlIsEnabled = false;
						m_BtnNameChange.gameObject.SetActive(false);
				}
				// InitItems is called again after each successful refetch, so CoInit reruns and
				// resets the comment editor from the new data.
				StartCoroutine(CoInit());
		}
		private void TapMember(){
				StartCoroutine(WaitFadeOut("AllianceMember"));
		}
		/// <summary>
		/// Resets the stored unique ids of all three boards to -1 and passes the current alliance
		/// id before fading. s_SIMAlliance must be set, because its alliance_id is read without a
		/// null check.
		/// </summary>
		private void TapBBS(){
				AppGlobal.SetBBSTransition(AppGlobal.BBSTransition.AllianceBBS, true);
			AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.AllianceBBS, -1);
			AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.AllianceJoinBBS, -1);
			AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.WorldBBS, -1);
			AllianceBBSContextScript.SendAllianceID(AllianceContextScript.s_SIMAlliance.alliance_id);
				StartCoroutine(WaitFadeOut("AllianceBBS_TOP"));
		}
		private void TapLog(){
				ReportContextScript.SetAllianceMode(true);
				StartCoroutine(WaitFadeOut("Report"));
		}
		private void TapManagement(){
				StartCoroutine(WaitFadeOut("AllianceManage"));
		}
		private void TapRecruitBBS(){
				StartCoroutine(WaitFadeOut("AllianceBBS_Recruiting"));
		}
		/// <summary>
		/// Opens the rename window and fills it with the current name one frame after it appears.
		/// It then waits until the window's Status leaves NONE and reads the edited name before
		/// destroying the window.
		/// </summary>
		private IEnumerator CoNameChange(){
				GameObject window = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_AlcNameChange")) as GameObject;
				if(window == null){
						yield break;
				}
				SceneManager.AppendSceneRoot(window);
				AllianceNameChangeWindowEditScript script = window.GetComponent<AllianceNameChangeWindowEditScript>();
				if(script == null){
						yield break;
				}
				yield return null;
				if(AllianceContextScript.s_SIMAlliance != null){
						script.m_EditComment.Text = AllianceContextScript.s_SIMAlliance.name;
				}
				while(script.Status == AllianceWindowBaseScript.STATUS.NONE)
						yield return null;
				
				
				AllianceWindowBaseScript.STATUS result = script.Status;
				string newName = script.m_EditComment.Text;
				Destroy(window);
				
				// CANCEL and CLOSE end here. Any other non-NONE status is taken as confirmation,
				// and the edited name is sent.
				switch(result){
				case AllianceWindowBaseScript.STATUS.CANCEL:
				case AllianceWindowBaseScript.STATUS.CLOSE:
						yield break;//何もしない
				}
				// OK
				m_NetNameChangeRequest.Init(newName);
				yield return StartCoroutine(m_NetAccess.Access(m_NetNameChangeRequest));
				if(m_NetNameChangeRequest.IsError())
						yield break;
				// Refetches the alliance so the redrawn screen shows the name as the server now
				// holds it.
				m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
				yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
				if(m_NetAllianceRequest.IsError())
						yield break;
				AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;
				InitItems();
		}
		private void TapAllianceNameChange(){
			StartCoroutine(CoNameChange());
		}
		/// <summary>
		/// Sends the new comment and then refetches the alliance. If the update fails, the editor
		/// is reset to the cached comment, so the unsent text is discarded.
		/// </summary>
		private IEnumerator CoCommentChange(string newComment){
				m_NetCommentSetRequest.Init(newComment);
				yield return StartCoroutine(m_NetAccess.Access(m_NetCommentSetRequest));
				if(m_NetCommentSetRequest.IsError()){
						m_EditComment.Text = AllianceContextScript.s_SIMAlliance.comment;
						yield break;
				}
				m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
				yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
				if(m_NetAllianceRequest.IsError())
						yield break;
				AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;
				InitItems();
		}
		/// <summary>
		/// Keeps at most the first 8 lines, then cuts the text where its display width would exceed
		/// 480. Wide East Asian characters count 2 and all others, newlines included, count 1. For
		/// example, with 300 wide characters the width reaches 482 at index 240, so the first 240
		/// characters (width 480) are kept.
		/// </summary>
		private string ProcessComment(string inputcomment){
				string processedComment = string.Empty;
				string[] lines = inputcomment.Split(new char[]{ '\n' });
				int maxlines = System.Math.Min(lines.Length,8);
				int i=0;
				// Joins all kept lines but the last with newlines and appends the last one bare,
				// so no trailing newline is added. An empty input splits into one empty line and
				// returns empty.
				for(i=0;i<maxlines-1;i++){
						processedComment += lines[i] + "\n";
				}
				processedComment += lines[i];
				int width = 0;
				for(i=0;i<processedComment.Length;i++){
						if(EasternAsianWidth.IsWide(processedComment[i])){
								width += 2;
						}else{
								width += 1;
						}
						if(width > 480){
							processedComment = processedComment.Substring(0,i);
							break;
						}
				}
				return processedComment;
		}
		/// <summary>
		/// Always trims the edited text first. The text is sent only when a cached alliance exists
		/// and its comment differs from the trimmed text.
		/// </summary>
		private void EZValueChangedDelegate(){
				m_EditComment.Text = ProcessComment(m_EditComment.Text);
				SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
				if(sim==null)
						return;
				if(sim.comment!=m_EditComment.Text){
						StartCoroutine(CoCommentChange(m_EditComment.Text));
				}
		}
		/// <summary>
		/// Passes this script and the cached alliance to the donation window. This coroutine sends
		/// no donation request itself. Only an OK status leads to a refetch and redraw, and any
		/// other result ends silently.
		/// </summary>
		private IEnumerator CoDonate(){
			GameObject window = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/Window_Donation")) as GameObject;
			if(window == null){
					yield break;
			}
			SceneManager.AppendSceneRoot(window);
			AllianceDonationWindowScript script = window.GetComponentInChildren<AllianceDonationWindowScript>();
			if(script == null){
					yield break;
			}
			
			script.Init(this,AllianceContextScript.s_SIMAlliance);
			while(script.Status == AllianceWindowBaseScript.STATUS.NONE)
					yield return null;
			
			AllianceWindowBaseScript.STATUS result = script.Status;
			Destroy(window);

			if(result != AllianceWindowBaseScript.STATUS.OK){
					yield break;//何もしない
			}
			// OK
			m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
			yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
			if(m_NetAllianceRequest.IsError())
					yield break;
			AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;
			InitItems();
		}
		private void TapDonate(){
				StartCoroutine( CoDonate() );
		}
		private void TapNation(){
				StartCoroutine(CoRegionSelect());
		}

		/// <summary>
		/// Two-step picker. The region window closes as soon as a region is tapped or its status
		/// changes, and a null selection ends the flow. Otherwise the nation window opens for that
		/// region. If that window returns a nation, only the flag is updated: no request is sent
		/// here, and s_SIMAlliance is unchanged.
		/// </summary>
		private IEnumerator CoRegionSelect(){
				SIM_RegionList.SIM_RegionListItem retSelect = null;
				{
						GameObject window = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_RegionSelect")) as GameObject;
						SceneManager.AppendSceneRoot(window);
						window.transform.position = new Vector3(0.0f,0.0f,-3.0f);
						{
								AllianceRegionSelectWindowScript script = window.GetComponent<AllianceRegionSelectWindowScript>();
								while(script.Status == PoleGenericWindowScript.STATUS.NONE && script.SelectItem == null){
										yield return null;
								}
								retSelect = script.SelectItem;
								Destroy(window);
						}
				}
				if(retSelect == null){
						yield break;
				}
				{
						GameObject window = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_NationSelect")) as GameObject;
						SceneManager.AppendSceneRoot(window);
						window.transform.position = new Vector3(0.0f,0.0f,-3.0f);
						{
								AllianceNationSelectWindowScript script = window.GetComponent<AllianceNationSelectWindowScript>();
								script.Initialize(retSelect);
								while(script.Status == PoleGenericWindowScript.STATUS.NONE){
										yield return null;
								}
								SIM_AllianceNationList.SIM_AllianceNationListItem ret = script.Result;
								if(ret != null){
										m_NationalFlag.Initialize(ret.id,true);
								}
								Destroy(window);
						}
				}
		}
		/// <summary>
		/// Blocks input for half a second, then shows message 563. Once the player dismisses it,
		/// region selection starts.
		/// </summary>
		private IEnumerator CoNationNotSet(){
				UIManager.instance.LockInput();
				yield return new WaitForSeconds(0.5f);
				UIManager.instance.UnlockInput();
				GameObject gObj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_Message")) as GameObject;
				SceneManager.AppendSceneRoot(gObj);
				gObj.transform.position = new Vector3(0.0f,0.0f,-3.0f);
				PoleGenericWindowScript window = gObj.GetComponent<PoleGenericWindowScript>();
				GenericWindow genericWindow = gObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
				genericWindow.m_Text = MLTable.GetString(563);
				while(window.Status == PoleGenericWindowScript.STATUS.NONE){
						yield return null;
				}
				Destroy(gObj);
				StartCoroutine(CoRegionSelect());
		}
}
