/*
 * A trigger on a floor hazard. On each physics step in which the local player's character
 * controller stays inside it, the trigger calls ActMain.ColliStageWana with the player, the player
 * id, yuka_type and an attack id chosen from that type.
 */
using UnityEngine;

public class StageWanaCollision : MonoBehaviour
{
	public ACT_YUKA_TYPE yuka_type;

	//! 攻撃ステータス
	private ACT_ATTACK_EN at_id = ACT_ATTACK_EN.STG_GMK_DOKU;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	void OnTriggerStay( Collider other )
	{
		if( ActMain.m_player == null ) {
			return;
		}		
		
		// Only the local player's own controller counts, and each link in the chain is
		// null-checked first.
		if( ((ActMain.m_player[ActDef.m_self_id] != null) && (ActMain.m_player[ActDef.m_self_id].m_model != null)) &&
			(ActMain.m_player[ActDef.m_self_id].m_model.m_chara_controller != null) &&
			other.Equals( ActMain.m_player[ActDef.m_self_id].m_model.m_chara_controller ) ){

			// DOKU selects STG_GMK_DOKU; any other floor type selects STG_GMK_MAGUMA.
			if( yuka_type == ACT_YUKA_TYPE.DOKU ){
				at_id = ACT_ATTACK_EN.STG_GMK_DOKU;
			}else{
				at_id = ACT_ATTACK_EN.STG_GMK_MAGUMA;
			}
			ActMain.ColliStageWana( ActMain.m_player[ActDef.m_self_id], ActDef.m_self_id, yuka_type, at_id );
		}
	}
}
