//----------------------------------------------------------------------------
// Act画面 ステージ制御
//----------------------------------------------------------------------------
using UnityEngine;
//----------------------------------------------------------------------------
//----------------------------------------------------------------------------
public class CActStage
{
  //----------------------------------------------
  public static int STAGE_EFF_MAX = 500;
  /// <summary>
  /// Root object names for each floor, indexed by floor. The constructor reads indices 0 to
  /// TOWER_MAX - 1, so this table and the eye position table need at least TOWER_MAX entries.
  /// </summary>
  public static string[] s_stage_name = { "stg_01_f", "stg_02_f", "stg_03_f",
                                          "stg_04_f", "stg_05_f", "stg_06_f",
                                          "stg_07_f",
                                        };
  /// <summary>
  /// Eye position objects for each floor, looked up by name in the same floor order.
  /// </summary>
  public static string[] s_stage_eye_pos_name = { "door_eye_pos_1", "door_eye_pos_2", "door_eye_pos_3",
                                                  "door_eye_pos_4", "door_eye_pos_5", "door_eye_pos_6",
                                                  "door_eye_pos_7",
                                                };

  //variable
	//魔導具用 攻撃対象決定用
	public int m_attack_uniq; //0でどれでもなし 数値はURDID
	//召喚用
	public int m_shoukan_idx; //-1でなし

  /// <summary>
  /// One 0/1 release flag per placement slot of the current floor; 1 means the slot's enemy group
  /// may appear. ExecPlaceStage indexes it up to MAX_PLACE_STAGE, which must not exceed its length
  /// of 3.
  /// </summary>
  public int[] m_en_pack_ok;

  /// <summary>
  /// Countdown in Exec calls that spaces out spawns. SetStageEnemyAppear sets it to 15 after
  /// bringing one enemy in, and ExecPlaceStage lowers it by one per call.
  /// </summary>
  public int m_wave_wait_time;
  /// <summary>
  /// Treasure boxes for every floor, in slot kaisou * TREBOX_MAX + i; the same index is stored in
  /// each box's collision component.
  /// </summary>
  public CActTreBox[] m_trebox;
  /// <summary>
  /// Heal stones, laid out like m_trebox with a stride of HEAL_STONE_MAX per floor.
  /// </summary>
  public CActHealStone[] m_heal_stone;
  //Stage Object
  public GameObject[] m_stage_object;
  /// <summary>
  /// Every transform under each floor root, packed into STAGE_EFF_MAX shared slots.
  /// m_stage_eff_kaisou holds each slot's floor index, or -1 while the slot is unused.
  /// </summary>
  public GameObject[] m_stage_eff_obj;
  public GameObject[] m_stage_eye_pos_obj;
  public int[] m_stage_eff_kaisou;

  //constructor
  public CActStage()
  {
    // Everything is built up front: the treasure and heal stone holders for all floors, and the
    // scene objects found by name. GameObject.Find returns only active objects, so a floor root
    // that is inactive when this runs stays null, and its effects are never registered.
    m_en_pack_ok = new int[ 3 ];
    m_trebox = new CActTreBox[ ActDef.TREBOX_MAX * ActDef.TOWER_MAX ];
    m_heal_stone = new CActHealStone[ ActDef.HEAL_STONE_MAX * ActDef.TOWER_MAX ];
    for ( int i = 0 ; i < ( ActDef.TREBOX_MAX * ActDef.TOWER_MAX ) ; i++ )
    {
      m_trebox[ i ] = new CActTreBox();
    }
    for ( int i = 0 ; i < ( ActDef.HEAL_STONE_MAX * ActDef.TOWER_MAX ) ; i++ )
    {
      m_heal_stone[ i ] = new CActHealStone();
    }

    m_stage_object = new GameObject[ ActDef.TOWER_MAX ];
    m_stage_eff_obj = new GameObject[ STAGE_EFF_MAX ];
    m_stage_eff_kaisou = new int[ STAGE_EFF_MAX ];
    m_stage_eye_pos_obj = new GameObject[ ActDef.TOWER_MAX ];

    for ( int i = 0 ; i < STAGE_EFF_MAX ; i++ )
    {
      m_stage_eff_kaisou[ i ] = -1;
    }
    int idx = 0;
    for ( int i = 0 ; i < ActDef.TOWER_MAX ; i++ )
    {
      m_stage_object[ i ] = GameObject.Find( s_stage_name[ i ] );
      if ( ( m_stage_object[ i ] != null ) && ( idx < STAGE_EFF_MAX ) )
      {
        // GetComponentsInChildren includes the root's own Transform, so the floor root takes a
        // slot as well, followed by its descendants.
        Transform[] transform_array = m_stage_object[ i ].GetComponentsInChildren<Transform>();
        foreach ( Transform transform in transform_array )
        {
          m_stage_eff_obj[ idx ] = transform.gameObject;
          m_stage_eff_kaisou[ idx ] = i;
          idx++;
          // All floors share the STAGE_EFF_MAX slots; once full, later children and later floors
          // get no slots, and idx stays at the limit, so each later floor is skipped.
          if ( idx >= STAGE_EFF_MAX )
          {
            ActDef.DEBUG_BREAK();
            break;
          }
        }
      }
      m_stage_eye_pos_obj[ i ] = GameObject.Find( s_stage_eye_pos_name[ i ] );
    }

  }

  //method
  //--------------------------------------------
  //データ ロード
  public void Load( ACT_TOWER tower )
  {
    // Places treasure boxes and heal stones on every floor of the tower, walking from the top
    // floor down; the tower's floor count must not exceed TOWER_MAX. A floor whose stage data is
    // missing is skipped entirely, treasure included, even though treasure positions come from
    // ActDef.act_load_param rather than from the stage data.
    ActTowerData act_tower_data = ActLoadData.GetActTowerData( tower );

    //階層データ取ってくる
    for ( int kaisou = ( act_tower_data.stage_id.Length - 1 ); kaisou >= 0 ; kaisou-- )
    {
      ActStageData act_stage_data = ActLoadData.GetActStageData( act_tower_data.stage_id[ kaisou ] );
      //ダメなら無視
      if ( act_stage_data != null )
      {
        for ( int i = 0 ; i < ActDef.TREBOX_MAX ; i++ )
        {
          int idx = kaisou * ActDef.TREBOX_MAX + i;
          // The slot is reset first, so a box that does not appear this time is left flagged off
          // with no type.
          m_trebox[ idx ].m_flag = false;
          m_trebox[ idx ].m_type = ACT_TREASURE_TYPE.NONE;
          if ( ( ActDef.act_load_param.takara[ kaisou, i ].is_appear != 0 ) &&
               ( ( ActDef.act_load_param.takara[ kaisou, i ].type != ACT_TREASURE_TYPE.NONE ) )
             )
          {
            m_trebox[ idx ].m_flag = true;
            m_trebox[ idx ].m_model = new CModel();
            // LV_1 to LV_3 choose the matching box model; any other type breaks in debug and falls
            // back to the LV_1 model.
            switch ( ActDef.act_load_param.takara[ kaisou, i ].type )
            {
            case ACT_TREASURE_TYPE.LV_1:
              m_trebox[ idx ].m_model.LoadNoCharaController( ACT_MDL_ID.TREBOX01 );
              break;
            case ACT_TREASURE_TYPE.LV_2:
              m_trebox[ idx ].m_model.LoadNoCharaController( ACT_MDL_ID.TREBOX02 );
              break;
            case ACT_TREASURE_TYPE.LV_3:
              m_trebox[ idx ].m_model.LoadNoCharaController( ACT_MDL_ID.TREBOX03 );
              break;
            default:
              ActDef.DEBUG_BREAK();
              m_trebox[ idx ].m_model.LoadNoCharaController( ACT_MDL_ID.TREBOX01 );
              break;
            }
            m_trebox[ idx ].m_type = ActDef.act_load_param.takara[ kaisou, i ].type;
            //位置 セット
            m_trebox[ idx ].m_model.m_mdl.transform.position = new Vector3( ActDef.act_load_param.takara[ kaisou, i ].x,
                                                                             ActDef.act_load_param.takara[ kaisou, i ].y,
                                                                             ActDef.act_load_param.takara[ kaisou, i ].z );
            //角度セット
            m_trebox[ idx ].m_model.m_mdl.transform.rotation = Quaternion.Euler( -90.0f, ActDef.act_load_param.takara[ kaisou, i ].ang , 0.0f );
            //当たり判定追加
            TreBoxCollision collision;
            // The collision component carries the slot index, plus the floor number, in-floor
            // index and unique id from the load parameters, so a hit can be traced back to this
            // box.
            collision = m_trebox[ idx ].m_model.m_mdl.AddComponent( typeof( TreBoxCollision ) ) as TreBoxCollision;
            collision.m_idx = idx;
            collision.m_floor_no  = (int)ActDef.act_load_param.takara[ kaisou, i ].floor;
            collision.m_floor_idx = (int)ActDef.act_load_param.takara[ kaisou, i ].idx;
            collision.m_uniq_id = ActDef.act_load_param.takara[ kaisou, i ].uid;
          }
        }
        
        //回復魔法陣
        for ( int i = 0 ; i < 2 ; i++ )
        {
          // Only the first two heal stone entries of each floor are read. The floor number and
          // index on the collision come from the loop itself rather than from load data.
          int idx = kaisou * ActDef.HEAL_STONE_MAX + i;
          m_heal_stone[ idx ].m_flag = false;
          if ( act_stage_data.heal_stone[i].flag != 0 )
          {
            m_heal_stone[ idx ].m_flag = true;
           
            m_heal_stone[ idx ].m_model = new CModel();
            m_heal_stone[ idx ].m_model.LoadNoCharaController( ACT_MDL_ID.HEAL_STONE );
            //位置 セット
            m_heal_stone[ idx ].m_model.m_mdl.transform.position = new Vector3( act_stage_data.heal_stone[i].x,
                                                                                act_stage_data.heal_stone[i].y,
                                                                                act_stage_data.heal_stone[i].z );
            //角度セット
            m_heal_stone[ idx ].m_model.m_mdl.transform.rotation = Quaternion.identity;
            //当たり判定追加
            HealStoneCollision collision;
            collision = m_heal_stone[ idx ].m_model.m_mdl.AddComponent( typeof( HealStoneCollision ) ) as HealStoneCollision;
            collision.m_idx = idx;
            collision.m_floor_no  = (int)kaisou;
            collision.m_floor_idx = (int)i;
          }
        }



      }
    }
  }

  //男道座標に行くまで、使ってない階層消しておく
  public void SetNoUseFloor( ACT_TOWER tower, int kaisou )
  {
    // Leaves only floor kaisou active. Floors below it are deactivated with all their children and
    // then destroyed; floors above it are only deactivated. Example with four floors and kaisou 2:
    // floors 0 and 1 are destroyed, 2 is shown and 3 is hidden.
    ActTowerData act_tower_data = ActLoadData.GetActTowerData( tower );

    //下層
    for ( int i = 0; i < act_tower_data.stage_id.Length; i++ )
    {
      bool active_flag = false;
      if ( i == kaisou )
      {
        active_flag = true;
      }
      if ( m_stage_object[ i ] != null )
      {
        //アクティブ化
        m_stage_object[ i ].SetActive( active_flag );
        // SetActive on the root alone would leave each child's own active flag unchanged; setting
        // every child keeps the stored effect objects in step with their floor.
        Transform[] transform_array = m_stage_object[ i ].GetComponentsInChildren<Transform>();
        foreach ( Transform transform in transform_array )
        {
          transform.gameObject.SetActive( active_flag );
        }

        if ( i < kaisou )
        {
          GameObject.Destroy( m_stage_object[ i ] );
        }
      }
      // Effect slots registered for this floor are switched on or off the same way.
      for ( int j = 0; j < STAGE_EFF_MAX; j++ )
      {
        if ( ( m_stage_eff_obj[ j ] != null ) &&
             ( m_stage_eff_kaisou[ j ] == i )
           )
        {
          m_stage_eff_obj[ j ].gameObject.SetActive( active_flag );
        }
      }
    }
  }
  //暗転用 描画フラグ
  public void SetDrawFlag( ACT_TOWER tower, int kaisou, bool draw_flag )
  {
    // Hides or shows only the renderer on each floor root, for the blackout. Child objects keep
    // their own renderers, and roots that are null are skipped.
    ActTowerData act_tower_data = ActLoadData.GetActTowerData( tower );

    //下層
    for ( int i = 0; i < act_tower_data.stage_id.Length; i++ )
    {
      if ( m_stage_object[ i ] != null )
      {
        m_stage_object[ i ].renderer.enabled = draw_flag;
      }
    }
  }
  //--------------------------------------------
  //データ 解放
  public void Release()
  {
    // Disposes of the models created by Load and clears the references. The m_flag values are
    // kept, so SetFlagTreBox and SetFlagHealStone would dereference a null model if run after
    // this.
    for ( int i = 0 ; i < ( ActDef.TREBOX_MAX * ActDef.TOWER_MAX ) ; i++ )
    {
      if ( m_trebox[ i ].m_model != null )
      {
        m_trebox[ i ].m_model.Cleanup();
        m_trebox[ i ].m_model = null;
      }
    }
    for ( int i = 0 ; i < ( ActDef.HEAL_STONE_MAX * ActDef.TOWER_MAX ) ; i++ )
    {
      if ( m_heal_stone[ i ].m_model != null )
      {
        m_heal_stone[ i ].m_model.Cleanup();
        m_heal_stone[ i ].m_model = null;
      }
    }
  }

  //--------------------------------------------
  //演出用初期化
  public void Init( ACT_TOWER tower, int kaisou )
  {
    // Resets the appearance state for a floor: no slot released, no spawn delay pending, no attack
    // target (0) and no summon (-1).
    for ( int i = 0 ; i < 3 ; i++ )
    {
      m_en_pack_ok[ i ] = 0;
    }
    m_wave_wait_time = 0;
    //Stage
    m_attack_uniq = 0;
    m_shoukan_idx = -1;
  }

  public void SetFlagTreBox()
  {
    // Turns the box collider of every placed treasure box into a trigger. It expects Load to have
    // created the models, and the box model to carry a BoxCollider; otherwise col is null.
    for ( int i = 0 ; i < ( ActDef.TREBOX_MAX * ActDef.TOWER_MAX ) ; i++ )
    {
      if ( m_trebox[ i ].m_flag == true )
      {
        BoxCollider col = m_trebox[ i ].m_model.m_mdl.GetComponent<BoxCollider>();
        col.isTrigger = true;
      }
    }
  }
  /// <summary>
  /// Same for heal stones, whose model is expected to carry a CapsuleCollider.
  /// </summary>
  public void SetFlagHealStone()
  {
    for ( int i = 0 ; i < ( ActDef.HEAL_STONE_MAX * ActDef.TOWER_MAX ) ; i++ )
    {
      if ( m_heal_stone[ i ].m_flag == true )
      {
        CapsuleCollider col = m_heal_stone[ i ].m_model.m_mdl.GetComponent<CapsuleCollider>();
        col.isTrigger = true;
      }
    }
  }

  //--------------------------------------------
  //演出 実行
  public void Exec( ACT_TOWER tower, int kaisou )
  {
    // The per-frame step; only placement handling is done.
    ExecPlaceStage( tower, kaisou );
  }


  //ステージ上に置く敵の制御
  public void ExecPlaceStage( ACT_TOWER tower, int kaisou )
  {
    // Runs once per Exec call on the current floor's placement data and releases enemy groups slot
    // by slot. START and WAIT slots are only marked as released. ENEMY and SHOUKAN slots are
    // released when their condition holds; once released, they call SetStageEnemyAppear on every
    // call to bring in their waiting enemies.
    ActTowerData act_tower_data = ActLoadData.GetActTowerData( tower );
    ActStageData act_stage_data = ActLoadData.GetActStageData( act_tower_data.stage_id[ kaisou ] );
    ActPlacementData act_placement_data = ActLoadData.GetActPlacementData( act_stage_data.placement_id );

    // The countdown drops before any spawn, so after a spawn sets it to 15, the next spawn can
    // happen on the 15th following call.
    if ( m_wave_wait_time > 0 )
    {
      m_wave_wait_time--;
    }
    
    // Once a slot is released in this pass, the flag stays 1 for the remaining slots of the same
    // pass and is passed on to SetStageEnemyAppear.
    int all_wait_flag = 0;//全部行くよの敵を一緒に行動させるフラグ
    for ( int i = 0 ; i < ActDef.MAX_PLACE_STAGE ; i++ )
    {
      if ( act_placement_data.place_stage[ i ].place_en != ACT_PLACEMENT_EN.NONE )
      {
        ActPlaceStageData act_place_stage_data = act_placement_data.place_stage[ i ];
        switch ( act_place_stage_data.appear )
        {
        case ACT_EN_APPEAR.START:
          //開始時点から計算
          m_en_pack_ok[ i ] = 1;
          break;
        case ACT_EN_APPEAR.WAIT:
          //敵グループ終了待ち
          //実際はフラグを立てるだけ
          m_en_pack_ok[ i ] = 1;
          break;
        case ACT_EN_APPEAR.ENEMY:
          //特定の数になったら
          //実際はフラグを立てるだけ
          {
            int appear_ok_flag = 0;
            int enemy_count = GetStageEnemyCount();
            // Example: with val 3 and two enemies counted, 2 < 3 releases the slot. This check is
            // made only while the slot is still unreleased.
            if ( ( enemy_count < act_place_stage_data.val ) &&
                 ( m_en_pack_ok[ i ] == 0 )
               )
            {
              m_en_pack_ok[ i ] = 1;
              all_wait_flag = 1;
            }
            if ( m_en_pack_ok[ i ] == 1 )
            {
              appear_ok_flag = 1;
            }

            if ( appear_ok_flag == 1 )
            {
              //待機敵を出現 OKにする
              //ただし 一定時間 後続OKにしない
              SetStageEnemyAppear( tower, kaisou, i, all_wait_flag );
            }
          }
          break;
        case ACT_EN_APPEAR.SHOUKAN:
          {
            int appear_ok_flag = 0;
            //特定の敵召喚時
            if ( m_shoukan_idx == i )
            {
              //待機敵を出現 OKにする
              //ただし 一定時間 後続OKにしない
              for ( int j = 0 ; j < ActDef.MAX_ENEMY ; j++ )
              {
                CActEnemy act_enemy = ActMain.m_enemy[ j ];
                if ( act_enemy != null)
                {
                  if ( ( ( (int)act_enemy.m_exist == 1 ) ||
                         ( (int)act_enemy.m_exist == 3 )
                       ) )
                  {
                    if ( act_enemy.m_place_stage_idx == i )
                    {
                      act_enemy.m_state = ACT_ENEMY_STATE.APPEAR_WAIT;
                    }
                  }
                }
              }
              if ( m_en_pack_ok[ i ] == 0 )
              {
                m_en_pack_ok[ i ] = 1;
                all_wait_flag = 1;
                //後続処理で参照するので 召喚終了ではなく
                //出現許可が出たときに 召喚終了にする
                m_shoukan_idx = -1;
              }
            }
            if ( m_en_pack_ok[ i ] == 1 )
            {
              appear_ok_flag = 1;
            }

            if ( appear_ok_flag == 1 )
            {
              //待機敵を出現 OKにする
              //ただし 一定時間 後続OKにしない
              SetStageEnemyAppear( tower, kaisou, i, all_wait_flag );
            }
          }
          break;
        default:
          //なし
          ActDef.DEBUG_BREAK();
          break;
        }
      }
    }
  }

  //ステージを制御して ステージ上に存在している敵
  public bool IsClearStage()
  {
    // Enemy pass: any enemy for which IsCalc_NoDead holds makes the result false. The boss pass
    // overrides that when any boss slot is filled: each present boss sets false, and the first
    // present boss whose IsCalc is false sets true and ends the loop. Example: boss A computing
    // and boss B not computing give true, whatever the enemies are.
    bool ret = true;

    for ( int i = 0 ; i < ActDef.MAX_ENEMY ; i++ )
    {
      CActEnemy act_enemy = ActMain.m_enemy[ i ];
      if ( act_enemy != null)
      {
        if ( act_enemy.IsCalc_NoDead() == true )
        {
          ret = false;
          break;
        }
      }
    }

    for ( int i = 0 ; i < ActDef.MAX_BOSS_MDL ; i++ )
    {
      if ( ActMain.m_boss[ i ] != null )
      {
        ret = false;
        if ( ActMain.m_boss[ i ].IsCalc() == false )
        {
          ret = true;
          break;
        }
      }
    }
    return ret;
  }

  //ステージを制御して ステージ上に存在している敵
  public int GetStageEnemyCount()
  {
    //意味ない待機中を除く 稼働中の待機中は含む
    int enemy_count = 0;
    // Counts enemies still computing, plus idle ones whose slot is already released and whose
    // m_exist is not 3. For the second case the slot index must be from 1 to MAX_PLACE_STAGE - 1,
    // so idle enemies of slot 0 are never counted.
    for ( int i = 0 ; i < ActDef.MAX_ENEMY ; i++ )
    {
      if ( ( ActMain.m_enemy[ i ] != null) )
      {
        if ( ActMain.m_enemy[ i ].IsCalc() == true )
        {
          enemy_count++;
        }
        else if ( ( ActMain.m_enemy[ i ].m_place_stage_idx > 0  ) &&
                  ( ActMain.m_enemy[ i ].m_place_stage_idx < ActDef.MAX_PLACE_STAGE ) &&
                  ( m_en_pack_ok[ ActMain.m_enemy[ i ].m_place_stage_idx ] == 1 ) &&
                  ( (int)ActMain.m_enemy[ i ].m_exist != 3 )
                )
        {
          enemy_count++;
        }
        else
        {
          //残りは なし
        }
      }
    }
    return enemy_count;
  }


  //ステージに存在している 敵 出現
  public void SetStageEnemyAppear( ACT_TOWER tower, int kaisou, int place_stage_idx, int first_appear )
  {
    // Brings in at most one waiting enemy of the given slot per call. The first one found while
    // m_wave_wait_time is 0 or less is reset and started, and the timer, now 15, holds back the
    // rest until it runs out.
    ActTowerData act_tower_data = ActLoadData.GetActTowerData( tower );
    ActStageData act_stage_data = ActLoadData.GetActStageData( act_tower_data.stage_id[ kaisou ] );
    ActPlacementData act_placement_data = ActLoadData.GetActPlacementData( act_stage_data.placement_id );
    int appearCount = 0;
        for ( int i = 0 ; i < ActDef.MAX_ENEMY ; i++ )
    {
      CActEnemy act_enemy = ActMain.m_enemy[ i ];
      if ( act_enemy != null)
      {
        if ( ( ( (int)act_enemy.m_exist == 1 ) ||
               ( (int)act_enemy.m_exist == 3 )
             ) )
        {
          //待機中状態
          if ( ( act_enemy.m_state == ACT_ENEMY_STATE.APPEAR_WAIT ) &&
               ( act_enemy.m_place_stage_idx == place_stage_idx )
             )
          {
            // The timer is shared, not per enemy, so only one enemy from any slot can come in per
            // 15 calls.
            if ( m_wave_wait_time <= 0 )
            {
              m_wave_wait_time = 15;
              ActPlaceStageData act_place_stage_data = act_placement_data.place_stage[ place_stage_idx ];
              ActPlacementEnData act_placement_en_data = ActLoadData.GetActPlacementEnemyData( act_place_stage_data.place_en );
              int place_en_idx = act_enemy.m_place_idx;
              // An out-of-range placement index breaks in debug and falls back to entry 0 of the
              // placement enemy data.
              if ( ( place_en_idx < 0 ) ||
                   ( place_en_idx >= ActDef.MAX_PLACE_EN_DATA )
                 )
              {
                ActDef.DEBUG_BREAK();
                place_en_idx = 0;
              }
              //以前の情報 クリア
              act_enemy.InitReset( act_place_stage_data , place_stage_idx, place_en_idx, act_placement_en_data.enemy[ place_en_idx ] );
              act_enemy.m_state = ACT_ENEMY_STATE.NOW;
              act_enemy.m_draw_wait = 2;
              //影
              act_enemy.m_model_shadow.m_renderer.enabled = true;
              //敵
              act_enemy.m_model.m_renderer.enabled = true;
              //アクション
              act_enemy.SetForceActMotionState( ACT_MOTION_EN_STATE.SMN_START );
            }

            appearCount++;
          }
        }
      }
    }
  }

}
