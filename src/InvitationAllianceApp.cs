/*
 * Base class whose SetData does nothing; InvitationAllianceAppImp overrides it.
 */
using UnityEngine;


[AddComponentMenu("")]
public class InvitationAllianceApp : UnityEngine.MonoBehaviour {
	public InvitationAllianceApp(){}

	public virtual void SetData(SIM_InvitationAlliance[] recommend_alliance){}
}
