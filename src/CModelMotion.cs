/*
 * Instantiates an animated character model, attaches a CharacterController, maps its bones into a
 * 52-slot node table, and plays legacy Animation clips chosen by ACT_MOT_ID. Load must succeed
 * first, since Exec, SetMotion and CalcPositionRotY use m_mdl, the controller and node slot 0
 * without null checks. Each Exec moves the controller, applies m_motion_speed to the current clip
 * and writes the yaw from m_rot_y. It then refreshes m_pos, m_vec_pos and m_kosi_pos, keeping the
 * previous values in the m_old fields. SetMotionVec snaps the root to slot 0's pose before
 * switching clips.
 */
using UnityEngine;
using System;

//-------------------------------------------------------------------------------- 
//	モデルモーションクラス
//--------------------------------------------------------------------------------
public class CModelMotion{
	
	//--- メンバー変数

	public GameObject	m_mdl				= null;						// モデル
  public Vector3	m_pos;				// モデル座標
  /// <summary>
  /// Set from m_pos at the start of each Exec, so after Exec it holds the position from the
  /// previous call.
  /// </summary>
  public Vector3	m_old_pos;					// 古いpos
  public Vector3	m_vec_pos;					// ベクトルノード
  public Vector3	m_old_vec_pos;					// 古いベクトルノード
  public Vector3	m_kosi_pos;					// 腰の座標
  public Vector3	m_scale= new Vector3(1,1,1);				// モデルのスケール
  public float		m_rot_y				= 0;			// モデルのY軸回転
	
  public Quaternion m_quaternion		= Quaternion.identity;						// クォータニオン
  public int				m_is_shadow_on	= 0;							// 影おん？
	
  public int				m_node_vector_t	= -1;						// ベクトルノード
  public int				m_node_vector_r	= -1;						// ベクトルノード
  public int				m_node_buki_l		= -1;						// 左手ノード
  public int				m_node_buki_r		= -1;						// 右手ノード
  public int				m_node_kosi		= -1;							// 腰ノード
  
  public float m_motion_speed = 1.0f;
  
  public Transform[]	m_node_trans = new Transform[52]; 	// ノードのトランスフォーム

  public Animation		m_animation;						// アニメーション
  public ACT_MOT_ID		m_mot_id;						// モーションID

  public Vector3			m_mot_local_pos		= Vector3.zero;		// モーションのローカル
  public Vector3			m_old_mot_local_pos	= Vector3.zero;		// モーションのローカル
	
  public CharacterController	m_chara_controller = null;		// キャラコントローラー

  public Renderer	m_renderer	= null;

  //--------------------------------------------------------------------------------
  //	コンストラクタ
  //-------------------------------------------------------------------------------- 
  public CModelMotion(){

  }
	
  // モデルをロード
  public void Load(ACT_MDL_ID mdl_id){
    string file_path = ActLoadData.GetFilePath(mdl_id);
    GameObject org_mdl = ResourceManager.Load(file_path) as GameObject;
    if (org_mdl != null) {
      // 通常モデル作成
      m_mdl = (GameObject)(GameObject.Instantiate(org_mdl));
			
      // 座標,Yaw角設定
      m_mdl.transform.position = Vector3.zero;
      m_mdl.transform.rotation = Quaternion.identity;
			
      // キャラコントローラー追加
      m_chara_controller = (CharacterController)m_mdl.AddComponent(typeof(CharacterController));
			m_chara_controller.slopeLimit	= 45;
			m_chara_controller.stepOffset	= 0.3f;
			m_chara_controller.center		= new Vector3(0,0.5f,0);
			m_chara_controller.height		= 1;
			m_chara_controller.radius		= 0.5f;
			
      
      m_animation = m_mdl.GetComponentInChildren<Animation>();
      m_renderer = m_mdl.GetComponentInChildren<Renderer>();
      
      
      Transform[] obj_mdl_tarnsform_list = m_mdl.GetComponentsInChildren<Transform>() as Transform[];
      // Slots are searched in order and each stops at its first match. With duplicate names, the
      // earliest child in the list wins, the opposite of CModel's loop.
      for (int i = 0; i < 52; ++i) {
        foreach(Transform transform in obj_mdl_tarnsform_list){
			
          // 名前を調整
          string flame_name = transform.name.Replace("tcl_",string.Empty);
          if(flame_name == ActDef.s_act_node_name_tbl[i]){
            m_node_trans[i] = transform;
            break;
          }
        }
      }
			// 頭のノードがないのでgallのpos_posを使う
      if(m_node_trans[(int)ACT_NODE.HEAD] == null){
        m_node_trans[(int)ACT_NODE.HEAD] = m_node_trans[(int)ACT_NODE.POS_POS];
      }
      org_mdl = null;
    }
  }
	
  //--------------------------------------------------------------------------------
	//	アニメーションの設定
  //-------------------------------------------------------------------------------- 
  public void SetMotion(ACT_MOT_ID mot_id){
    if (mot_id == ACT_MOT_ID.NONE) {
      ActDef.DEBUG_BREAK();
      return;
    }
    
    // 以前と同じモーションなら停止しておく
    if (mot_id == m_mot_id) {
      m_mdl.animation.Stop();
    }

    m_mot_id = mot_id;
    string mot_name = ActLoadData.GetMotionName(mot_id);
    m_mdl.animation.Play(mot_name,PlayMode.StopAll);
              
    m_mot_local_pos = Vector3.zero;
      
  }
  
  	//--------------------------------------------------------------------------------
	//	アニメーションの設定
  //-------------------------------------------------------------------------------- 
  public void SetMotionVec(ACT_MOT_ID mot_id){
    // Moves the root to node 0's world position and yaw before the new clip resets the pose, so
    // the new motion starts where the previous one left node 0.
    CalcPositionRotY();
	
    SetMotion(mot_id);  
  }
  
  	//--------------------------------------------------------------------------------
	//	位置合わせとアニメーション
  //-------------------------------------------------------------------------------- 
  public void SetMotionKosi(ACT_MOT_ID mot_id){
	
    CalcPositionRotY_Kosi();
    // CalcPositionRotY_Kosi is empty, so no snap happens first. Example: m_vec_pos.y is 1.0 here
    // and Exec after the switch reads node 0 at 1.2; diff is then 0.2 and m_vec_pos.y ends at 1.4,
    // so the height change is applied twice.
    float old_y = m_vec_pos.y;
	
    SetMotion(mot_id);  
    Exec(Vector3.zero);
  	
    float diff_y = m_vec_pos.y - old_y;
    m_vec_pos.y += diff_y;
  }

	
	//--------------------------------------------------------------------------------
	//	重心位置合わせ
  //-------------------------------------------------------------------------------- 
  public void CalcPositionRotY(){
    m_pos = m_node_trans[0].position;
    // m_rot_y stores node 0's yaw minus 180, and the root gets 180 + m_rot_y, which is the node's
    // own yaw. A node yaw of 90 gives m_rot_y -90 and a root yaw of 90; Exec uses the same 180
    // offset.
    m_rot_y = m_node_trans[0].eulerAngles.y - 180;
    
    m_vec_pos = m_pos;
    m_mdl.transform.position = m_pos;
    m_mdl.transform.rotation = Quaternion.Euler(0, 180 + m_rot_y, 0);
  }
		
  public void CalcPositionRotY_Kosi(){
  }
	
	//--------------------------------------------------------------------------------
	//	ノードの回転角を返す
  //-------------------------------------------------------------------------------- 
  public Quaternion GetNodeRotation(ACT_NODE node){
    if(node == ACT_NODE.DEF){
		ActDef.DEBUG_BREAK();  // ここに来たらおかしい
      return Quaternion.identity;
    }

    if(m_node_trans[(int)node]){
      return m_node_trans[(int)node].rotation;
    }else{
		ActDef.DEBUG_BREAK();  // ここに来たらおかしい
    }
    return Quaternion.identity;
  }
  
	//--------------------------------------------------------------------------------
	//	ノード位置を返す
  //-------------------------------------------------------------------------------- 
  public Vector3 GetNodePos(ACT_NODE node){
    if(node == ACT_NODE.DEF){
      ActDef.DEBUG_BREAK();
      return Vector3.zero;
    }

    if(m_node_trans[(int)node]){
      return m_node_trans[(int)node].position;
    }else{
      ActDef.DEBUG_BREAK();
    }
    return Vector3.zero;
  }
  
	//--------------------------------------------------------------------------------
	//	ノードモデル取得
  //-------------------------------------------------------------------------------- 
  public bool IsNode(ACT_NODE node){
    // Unlike the getters, a missing node returns false without DEBUG_BREAK, so callers can test
    // for optional nodes; only DEF breaks.
    if(node == ACT_NODE.DEF){   // なかったらfalse
      ActDef.DEBUG_BREAK();
      return false;
    }
    if(m_node_trans[(int)node]){   // なかったらfalse
      return true;
    }
	
    return false;
  }
	


	//--------------------------------------------------------------------------------
	//	リソースが全てロードされたかのフラグを返す
  //-------------------------------------------------------------------------------- 
  public bool IsLoadFinish(){
    return true;
  }

	//--------------------------------------------------------------------------------
	//	モデル破棄
  //-------------------------------------------------------------------------------- 
  public void Cleanup() {
    if (m_mdl != null) {
	    GameObject.Destroy(m_mdl);
    }
  }

	//--------------------------------------------------------------------------------
	//	初期化
  //-------------------------------------------------------------------------------- 
  public void Init(){
  	m_scale.Set(1,1,1);
  	m_motion_speed = 1.0f;
  }
  
  // 実行
  public void Exec(Vector3 move_speed){
	
    m_old_pos = m_pos;							// 古い座標保存
    m_old_vec_pos = m_vec_pos;							// 古い座標保存

    // Unlike CModel.Exec there is no null check, so Load must have created the controller.
    m_chara_controller.Move(move_speed); 
    
    // モーションレート
    string mot_name = ActLoadData.GetMotionName(m_mot_id);
    // The current clip is looked up by name on each call, so m_mot_id must map to a clip on the
    // model, as SetMotion arranges.
    m_mdl.animation[mot_name].speed = m_motion_speed;
    
    m_pos = m_mdl.transform.position;

    float rot_y = 180 + m_rot_y; 
    // A yaw within ±0.01 degrees of zero is replaced by 0.001, and pitch is fixed at 0.001, so the
    // rotation is never exactly identity. For example, an m_rot_y of -180 gives 0, which becomes
    // 0.001.
    if(rot_y <= 0.01f && rot_y >= -0.01f){
    	rot_y = 0.001f;
    }
    m_mdl.transform.rotation = Quaternion.Euler(0.001f, rot_y, 0);
    
    
    // Node 0 is read after the move and rotation, so m_vec_pos reflects this call. KOSI must
    // exist, or GetNodePos breaks and returns zero.
    m_vec_pos = GetVectorPos();
    
    // 腰の位置
    m_kosi_pos = GetNodePos(ACT_NODE.KOSI);
  }

  // 描画
  public void Draw() {
  }

  //--------------------------------------------------------------------------------
  //	プレイヤーのフレーム取得
  //-------------------------------------------------------------------------------- 
  public int GetMotionFrame(){
    string mot_name = ActLoadData.GetMotionName(m_mot_id);
    float fream = 0; 
    if(m_mdl != null){
      float time_current = m_mdl.animation[mot_name].time;
      // Assumes 30 frames per second and truncates: a clip time of 0.5 s gives frame 15, and 0.99
      // s gives 29. Returns 0 when m_mdl is null.
      fream = time_current * 30;
    }
  	return (int)fream;
  }  

  //--------------------------------------------------------------------------------
  //	プレイヤーの最大フレーム取得
  //-------------------------------------------------------------------------------- 
  public int GetMotionFrameMax(){
    float time_length = 0;
    float frame = 0; 
    if(m_mdl != null){  
      string mot_name = ActLoadData.GetMotionName(m_mot_id);    
      time_length = m_mdl.animation[mot_name].length;
      // Uses the same 30 fps scale: a 1.25 s clip gives 37.5, truncated to 37.
      frame = time_length * 30;
    }
  	return (int)frame;
  }  
  
  //--------------------------------------------------------------------------------
  //	MOT終了
  //-------------------------------------------------------------------------------- 
  public bool IsMotionEnd(){
    // Checks whether any clip is playing, not m_mot_id in particular, so it turns true once the
    // last clip stops, such as when a non-looping motion finishes.
    if(!m_mdl.animation.isPlaying){
      return true;
    }
  	return false;
  }

  	//--------------------------------------------------------------------------------
	//	ベクトル位置取得
  //-------------------------------------------------------------------------------- 
  public Vector3 GetVectorPos(){
    // Slot 0 belongs to the first name in ActDef.s_act_node_name_tbl and must have been found by
    // Load, since it is read here without a null check.
    return m_node_trans[0].position;
  }
  
  
}
