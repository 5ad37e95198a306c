/*
 * Navigation handlers: back to AllianceReboot, to the Map scene at the field id computed from (lx,
 * ly), or to the AllianceBoot scene of the given alliance.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceSubAppBaseScript : AllianceAppBaseScript {
		public void TapReturn()
		{
				NextScene("AllianceReboot");
		}
		public void ToField(int lx,int ly){
				int tile_id = ServerUtility.GetMapFieldId(lx,ly);
				AppGlobal.fieldJumpID=tile_id;
				NextScene("Map");
		}
		public void ToSlave(int alliance_id){
				AppGlobal.SetAllianceID(alliance_id,"AllianceBoot");
				NextScene("AllianceBoot");
		}
}
