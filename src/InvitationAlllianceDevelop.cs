/*
 * On Start, hands five identical sample alliances, each with rank 10 and coordinates (100,100), to
 * the assigned InvitationAllianceApp.
 */
using UnityEngine;
[AddComponentMenu("")]
public class InvitationAlllianceDevelop : MonoBehaviour {
	public InvitationAllianceApp m_App;
	
	void Start () {
		SIM_InvitationAlliance[] list = new SIM_InvitationAlliance[5];
		for(int i=0;i<list.Length;++i) {
			list[i] = new SIM_InvitationAlliance();
			list[i].user_name = "名無しまどか";
			list[i].alliance_id = 0;
			list[i].rank = 10;
			list[i].language = 0;
			list[i].lx = 100;
			list[i].ly = 100;
		}
		m_App.SetData(list);
	}
}
