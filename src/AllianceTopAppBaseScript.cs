/*
 * Shared base for the alliance top screens. InitItems copies the cached alliance in
 * AllianceContextScript.s_SIMAlliance into the text labels, flag and master-alliance widgets.
 * Start plays the background music and runs CoStart, which locks input, fills the items behind a
 * black screen, fades in over 0.2 s and then unlocks. TapMasterAlliance and TapLeader store an id
 * in AppGlobal and fade to the alliance or profile scene, and both return early when the cached
 * alliance or the id is missing.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceTopAppBaseScript : AllianceAppBaseScript {
		public SystemText_SharedScript	m_TextLeaderName;
		public SystemText_SharedScript	m_TextAllianceName;
		public SpriteText				m_TextRank;
		public SpriteText				m_TextState;
		public SpriteText				m_TextSubOrdinate;
		public SpriteText				m_TextLevel;
		public SpriteText				m_TextMember;
		public SpriteText				m_TextExp;
		public SpriteText				m_TextBonus;
		public UIButton					m_ButtonMasterAlliance;
		public SystemText_SharedScript	m_TextMasterAllianceName;
		public SpriteText				m_TextMasterAlliance;
		public NationalFlag				m_NationalFlag;
		/// <summary>
		/// Returns without touching any widget when no alliance is cached.
		/// </summary>
		public override void InitItems(){
				SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
				if(sim==null)
						return;
				m_TextLeaderName.Text=sim.leader_name;
				m_TextAllianceName.Text=sim.name;
				m_TextRank.Text=sim.rank.ToString();
				m_TextSubOrdinate.Text=string.Format("{0}/{1}",sim.slave_member_num,sim.slave_num);
				m_TextLevel.Text=sim.level.ToString();
				m_TextMember.Text=string.Format("{0}/{1}",sim.member_num,sim.member_max);
				// Both bonuses are stored in hundredths, so an exp_bonus_m100 of 150 is shown as
				// 1.5.
				m_TextExp.Text=(sim.exp_bonus_m100/100.0f).ToString();
				m_TextBonus.Text=(sim.material_bonus_m100/100.0f).ToString();
				// The state text defaults to message 1374. A nonzero master_alliance_id switches
				// it to 1375 and also fills in the master alliance's name.
				ushort state_message_id = 1374;
				if(sim.master_alliance_id!=0){
						state_message_id = 1375;
						m_TextMasterAllianceName.Text = sim.master_alliance_name;
				}
				m_TextState.Text=MLTable.GetString(state_message_id);
				if(sim.master_alliance_id == 0){
						m_TextMasterAlliance.gameObject.SetActive(false);
						m_ButtonMasterAlliance.gameObject.SetActive(false);
				}
				m_NationalFlag.Initialize(sim.nation,true);
		}
		/// <summary>
		/// The 0.2 s wait equals the fade-in length, so input is unlocked only after the fade has
		/// finished.
		/// </summary>
		protected override IEnumerator CoStart(){
				if(m_uiManager)
						m_uiManager.LockInput();
				FadeManager.SetBlack();
				InitItems();
				FadeManager.BlackIn(0.2f);
		
				yield return new WaitForSeconds(0.2f);
				if(m_uiManager)
						m_uiManager.UnlockInput();
		}
		public override void Start(){
				BGMManager.Play(BGMManager.RequestID.BGM_010);
				StartCoroutine(CoStart());
		}
		/// <summary>
		/// An id of 0 means there is no master alliance, so the tap is ignored. The return scene
		/// passed as "AllianceTOP" is stored before the fade.
		/// </summary>
		private void TapMasterAlliance(){
				SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
				if(sim==null)
						return;
				if(sim.master_alliance_id==0)
						return;
				AppGlobal.SetAllianceID(sim.master_alliance_id,"AllianceTOP");
				StartCoroutine(WaitFadeOut("AllianceBoot"));
		}
		/// <summary>
		/// A leader_user_id of 0 is treated as no leader and ignored.
		/// </summary>
		private void TapLeader(){
				SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
				if(sim==null)
						return;
				if(sim.leader_user_id==0)
						return;
				AppGlobal.SetUserIDForProfile(sim.leader_user_id);
				StartCoroutine(WaitFadeOut("ProfileTop"));
		}
}
