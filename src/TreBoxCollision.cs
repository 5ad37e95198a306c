using UnityEngine;

public class TreBoxCollision : MonoBehaviour
{
	// 自分が乗るフロア情報
	public int m_floor_no = -1;
	public int m_floor_idx = -1;
	public int m_uniq_id = -1;
	public int m_idx = -1;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	//////////////////////
	// 宝箱と何かが接触したときに呼ばれるメソッド
	// 引数		other	接触したコライダー
	// 戻り値	なし
	//////////////////////
	void OnTriggerEnter( Collider other )
	{
		// Does not check m_model for null, unlike StageWanaCollision.
		if( ActMain.m_player[ActDef.m_self_id] != null &&
			other.Equals( ActMain.m_player[ActDef.m_self_id].m_model.m_chara_controller ) ){
			
			// Destroy removes only this component, so the pickup is reported at most once per box.
			ActMain.ColiTreBox( ActDef.m_self_id, m_floor_no, m_floor_idx, m_uniq_id, m_idx );
			Destroy( this );
		}
	}
}
