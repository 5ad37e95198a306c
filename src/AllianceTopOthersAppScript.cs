/*
 * Top screen for viewing another alliance. After the shared fill it shows the comment read-only
 * one frame later and disables the join-request button in preparation mode. It also offers the
 * member list, the request scene, and a return button.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceTopOthersAppScript : AllianceTopAppBaseScript {
		public SystemText_ActiveScript	m_TextComment;
		public UIButton					m_BtnRequest;
		
		IEnumerator CoInit(){
				yield return null;
				SIM_Alliance sim = AllianceContextScript.s_SIMAlliance;
				if(sim!=null)
						m_TextComment.Text=sim.comment;
		}
		public override void InitItems(){
				base.InitItems();
				if(AppGlobal.m_preparation_mode != 0){
						m_BtnRequest.controlIsEnabled = false;
				}
				StartCoroutine(CoInit());
		}
		private void TapMember(){
				StartCoroutine(WaitFadeOut("AllianceMember"));
		}
		private void TapRequest(){
				StartCoroutine(WaitFadeOut("AllianceRequest"));
		}
		/// <summary>
		/// Does nothing when no origin scene was recorded in s_SceneFrom, otherwise fades back to
		/// that scene.
		/// </summary>
		private void TapReturn(){
				if(AllianceContextScript.s_SceneFrom.Length<=0)
						return;
				StartCoroutine(WaitFadeOut(AllianceContextScript.s_SceneFrom));
		}
}
