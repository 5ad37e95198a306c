/*
 * Instantiates a character model prefab by ID, optionally attaches a CharacterController, and
 * indexes its bones into a fixed 52-slot table. Other code then queries node position, rotation
 * and matrix by ACT_NODE. Until Load or LoadNoCharaController fills the table, the node getters
 * hit DEBUG_BREAK and return fallback values. Exec moves the controller when one exists, copies
 * the resulting position into m_pos and applies m_rot_y as the yaw.
 */
using UnityEngine;
using System;

public class CModel {

  //--- メンバー変数
  public GameObject m_mdl		= null;
  public Vector3 m_pos		= Vector3.zero;				// モデル座標
  public Vector3 m_scale = new Vector3(1,1,1);
  public float m_rot_y		= 0;						// モデルのY軸回転
  
  /// <summary>
  /// Slot i holds the child whose name matches ActDef.s_act_node_name_tbl[i]; slots with no match
  /// stay null.
  /// </summary>
  public Transform[] m_node_trans = new Transform[52]; 	// ノードのトランスフォーム
  public Renderer m_renderer	= null;
  public CharacterController m_chara_controller = null;		// キャラコントローラー
  
  
  // 初期化
  public void LoadNoCharaController(ACT_MDL_ID mdl_id){
    string file_path = ActLoadData.GetFilePath(mdl_id);
    GameObject org_mdl = ResourceManager.Load(file_path) as GameObject;
    // If the resource fails to load, nothing is created and every field keeps its earlier value.
    if(org_mdl != null){
      // 通常モデル作成
      m_mdl = (GameObject)(GameObject.Instantiate(org_mdl));
			
      // 座標,Yaw角設定
      m_mdl.transform.position = Vector3.zero;
      m_mdl.transform.rotation = Quaternion.identity;
			
      // node名から検索
      Transform[] obj_mdl_tarnsform_list = m_mdl.GetComponentsInChildren<Transform>() as Transform[];
      m_renderer = m_mdl.GetComponentInChildren<Renderer>();
			
      // Every transform is compared against every slot without breaking, so when two children map
      // to one name, the later one in the list wins. Replace removes "tcl_" wherever it appears,
      // so "tcl_" plus a name fills the same slot as the bare name.
      foreach(Transform transform in obj_mdl_tarnsform_list){
				for(int i = 0; i < 52; ++i){					
					// 名前を調整
					string flame_name = transform.name.Replace("tcl_",string.Empty);
          if(flame_name == ActDef.s_act_node_name_tbl[i]){
            m_node_trans[i] = transform;
          }
        }
      }
			// 頭のノードがないのでpos_posを使う
      if(m_node_trans[(int)ACT_NODE.HEAD] == null){
        // If POS_POS is missing too, HEAD stays null and the node getters hit DEBUG_BREAK for it.
        m_node_trans[(int)ACT_NODE.HEAD] = m_node_trans[(int)ACT_NODE.POS_POS];
      }
			
      org_mdl = null;
    }
  }
  
  // 初期化
  public void Load(ACT_MDL_ID mdl_id) {

    string file_path = ActLoadData.GetFilePath(mdl_id);
    GameObject org_mdl = ResourceManager.Load(file_path) as GameObject;
    if (org_mdl != null) {
      // 通常モデル作成
      m_mdl = (GameObject)(GameObject.Instantiate(org_mdl));
      
      // 座標,Yaw角設定
      m_mdl.transform.position = Vector3.zero;
      m_mdl.transform.rotation = Quaternion.identity;
      
      // node名から検索
      Transform[] obj_mdl_tarnsform_list = m_mdl.GetComponentsInChildren<Transform>() as Transform[];
      // The only difference from LoadNoCharaController is this controller, which Exec uses to move
      // the model.
      m_chara_controller = (CharacterController)m_mdl.AddComponent(typeof(CharacterController));
			m_chara_controller.slopeLimit	= 45;
			m_chara_controller.stepOffset	= 0.3f;
			m_chara_controller.center		= new Vector3(0,1,0);
			m_chara_controller.radius		= 0.6f;
      m_renderer = m_mdl.GetComponentInChildren<Renderer>();
      
      foreach (Transform transform in obj_mdl_tarnsform_list) {
        for (int i = 0; i < 52; ++i) {	
				
          // 名前を調整
          string flame_name = transform.name.Replace("tcl_",string.Empty);
          if (flame_name == ActDef.s_act_node_name_tbl[i]) {
            m_node_trans[i] = transform;
          }
        }
      }
			// 頭のノードがないのでpos_posを使う
      if(m_node_trans[(int)ACT_NODE.HEAD] == null){
        m_node_trans[(int)ACT_NODE.HEAD] = m_node_trans[(int)ACT_NODE.POS_POS];
      }
      org_mdl = null;
    }
  }

  public bool IsLoadFinish() {
    return true;
  }
  
  // モデル破棄
  public void Cleanup() {
    if (m_mdl != null) {
      GameObject.Destroy(m_mdl);
    }
  }
  
  // 初期化
  public void Init() {
  	m_scale.Set(1,1,1);
  }
  
  // 実行
  public void Exec(Vector3 move_speed) {
    // Models from LoadNoCharaController have no controller, so move_speed is ignored and only the
    // position readback and yaw apply.
    if(m_chara_controller != null)
    {
	  m_chara_controller.Move(move_speed);
	}

    if (m_mdl != null) {
      m_pos = m_mdl.transform.position;

      m_mdl.transform.rotation = Quaternion.Euler(0, m_rot_y, 0);
    }
  }
  
  
  // ノードのマトリックスを取得する
  public Matrix4x4 GetNodeMtx(ACT_NODE node){
    // Unity's object-to-bool conversion is false for an empty slot. The value returned is the
    // node's world-to-local matrix, the inverse of its world placement; a missing node gives
    // identity after the debug break.
    if(m_node_trans[(int)node]){   // なかったらfalse
      return m_node_trans[(int)node].worldToLocalMatrix;
    }else{
			ActDef.DEBUG_BREAK();  // ここに来たらおかしい
    }
		
    return Matrix4x4.identity;
  }

  // ノードの位置を取得する
  public Vector3 GetNodePos(ACT_NODE node){
    if(m_node_trans[(int)node]){   // なかったらfalse
      return m_node_trans[(int)node].position;
    }else{
			ActDef.DEBUG_BREAK();  // ここに来たらおかしい
    }
    return Vector3.zero;
  }
  
  // ノードのローカル座標
  public Vector3 GetNodeLocalPos(ACT_NODE node){
    if(m_node_trans[(int)node]){   // なかったらfalse
      return m_node_trans[(int)node].localPosition;
    }else{
			ActDef.DEBUG_BREAK();  // ここに来たらおかしい
    }
    return Vector3.zero;
  }
  
  // ノードの回転角を取得する
  public Quaternion GetNodeRotation(ACT_NODE node){
    if(m_node_trans[(int)node]){
      return m_node_trans[(int)node].rotation;
    }else{
			ActDef.DEBUG_BREAK();  // ここに来たらおかしい
    }
    return Quaternion.identity;
  }
  
  // 描画
  public void Draw() {
  }  
}
