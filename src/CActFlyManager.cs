/*
 * Runs a fixed pool of projectile slots shared by players, enemies, bosses and the stage, all held
 * in static state. Create allocates the pool and Init_PreLoad marks every slot free. Load claims a
 * free slot for one owner and projectile kind, Init reparents its collider, and SetFlyData arms an
 * idle loaded slot into a waiting state. Exec is the per-frame driver: it counts down the wait,
 * launches through StartFly, then steers with CalcFlySpeed and moves the model, effect and
 * collider until life runs out. SetHitCount, SetHitEnd and ClearFlyData end projectiles early, and
 * Release(owner) returns slots to the pool.
 */
using UnityEngine;

public class CActFlyManager
{
// 定数
	public static int				DEBUG_SPHERE_MAX = 2;

	/// <summary>
	/// Sentinel mot_state stored by StartFly and by burst spawns; ClearFlyData skips slots holding
	/// it, so it only removes slots that still carry another mot_state.
	/// </summary>
	public static int				ACT_FLY_MOT_ALL_OK	= -1;


// 変数
	public static ActFlyData[]		m_fly_data;					// 発射された飛び道具データ(最大数分)
	/// <summary>
	/// Loaded once in Create; Load instantiates one copy per slot to serve as that slot's collider.
	/// </summary>
	public static GameObject		m_fly_coli_prefab;			// 飛び道具の当たり判定ポインタ

	/// <summary>
	/// Pool size. Every loop here walks the slots linearly, so FindFlyIdx, SetFlyData and Exec each
	/// cost up to this many checks.
	/// </summary>
	public static int				ACT_FLY_COUNT_MAX = 1500;


	//==========================================================================
	// 飛び道具のデータを返す
	//==========================================================================
	public static ActAttackFlyData GetActAttackFlyData( ACT_CHARA_TYPE owner_type, int at_fly )
	{
		// Picks the data table by owner kind and casts at_fly to that table's enum. STAGE shares
		// the enemy table; any other kind triggers DEBUG_BREAK and also falls back to the enemy
		// table, so the method never returns without a lookup.
		if ( owner_type == ACT_CHARA_TYPE.PLAYER ) {
			return ActLoadData.GetActAttackPlayerFlyData( (ACT_ATTACK_PL_FLY)at_fly );
		} else
		if ( owner_type == ACT_CHARA_TYPE.ENEMY ) {
			return ActLoadData.GetActAttackEnemyFlyData( (ACT_ATTACK_EN_FLY)at_fly );
		} else
		if ( owner_type == ACT_CHARA_TYPE.ENEMY_BOSS ) {
			return ActLoadData.GetActAttackEnemyBossFlyData( (ACT_ATTACK_ENB_FLY)at_fly );
		} else
		if ( owner_type == ACT_CHARA_TYPE.STAGE ) {
			return ActLoadData.GetActAttackEnemyFlyData( (ACT_ATTACK_EN_FLY)at_fly );
		}

		//エラー回避
		ActDef.DEBUG_BREAK();
		return ActLoadData.GetActAttackEnemyFlyData( (ACT_ATTACK_EN_FLY)at_fly );
	}


	// ========== プレイヤー飛び道具管理プログラム ========== //

	//==========================================================================
	// プレイヤー全飛び道具の初期データ作成処理
	//==========================================================================
	public static void Create()
	{
		// Every slot gets its own ActFlyData and CModel up front, so nothing is allocated per shot
		// later. The debug sphere array exists only if DEBUG_SPHERE was on at this point, and
		// Load, Init and Release index it under the same flag, so the flag must not be switched on
		// after Create.
		m_fly_data = new ActFlyData[ ACT_FLY_COUNT_MAX ];
		for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
			m_fly_data[i] = new ActFlyData();
			m_fly_data[i].mdl			= new CModel();
			m_fly_data[i].m_col_obj		= null;

			if ( ActMain.DBGPRM.DEBUG_SPHERE ) {
				 m_fly_data[i].m_debug_sphere = new GameObject[ DEBUG_SPHERE_MAX ];
			}
		}
		string file_path = ActLoadData.GetFilePath( ACT_MDL_ID.FLYCOLLIOBJ );
		// Create must run before any Load, which instantiates this prefab for each loaded slot.
		m_fly_coli_prefab = ResourceManager.Load( file_path ) as GameObject;

		// 初期ロードの共通初期化
		Init_PreLoad();
	}

	//==========================================================================
	// プレイヤー全飛び道具のモデルデータ破棄処理
	//==========================================================================
	public static void Release()
	{
		// The null check lets this run before Create or twice. It cleans each slot's model and
		// drops the pool, after which Create is needed again before any other method here.
		if ( m_fly_data != null ) {
			for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
				if ( m_fly_data[i] != null ) {
					m_fly_data[i].mdl.Cleanup();
				}
			}
			m_fly_data = null;
		}
		m_fly_coli_prefab = null;
	}

	//==========================================================================
	// プレイヤー全飛び道具の初期化処理
	//==========================================================================
	public static void Init_PreLoad()
	{
		// Resets every slot to free (fly_id -1) and idle (flag NONE), with a neutral transform, no
		// effect handles and zeroed homing timers. It assumes Create has filled m_fly_data, and it
		// sets owner_idx to 0 rather than -1.
		for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
			m_fly_data[i].flag = ACT_FLY_FLAG.NONE;
			// FindFlyIdx looks for -1, so after this call the whole pool is available to Load.
			m_fly_data[i].fly_id = -1;

			//エフェクト定義
			m_fly_data[i].eff_id	= ACT_EFFECT.NONE;
			m_fly_data[i].eff_idx	= -1;
			m_fly_data[i].eff_uniq	= -1;

			m_fly_data[i].owner_type	= ACT_CHARA_TYPE.NONE;
			m_fly_data[i].owner_idx		= 0;
			m_fly_data[i].life			= 0f;
			m_fly_data[i].wait_time		= 0f;
			m_fly_data[i].qua			= Quaternion.identity;
			m_fly_data[i].pos			= Vector3.zero;
			m_fly_data[i].speed			= Vector3.zero;
			m_fly_data[i].accel			= Vector3.zero;
			m_fly_data[i].rot_y			= 0f;
			m_fly_data[i].rot_x			= 0f;
			m_fly_data[i].attack_id		= 0;
			m_fly_data[i].attack_uniq	= 0;
			m_fly_data[i].frame			= 0f;
			m_fly_data[i].scale			= 1f;
			m_fly_data[i].hit_count		= 0;

			// 飛び道具の誘導パラメータ
			m_fly_data[i].homing_time	= 0f;
			m_fly_data[i].homing_wait	= 0f;
			m_fly_data[i].homing_time_y	= 0f;
			m_fly_data[i].homing_wait_y	= 0f;
			// Starting at -1 lets a sound scheduled for frame 0 play on the first flying update,
			// because Exec plays a sound when se_end_frame < se_frame <= the current frame.
			m_fly_data[i].se_end_frame  = -1;

			// アイテムストック配列
			m_fly_data[i].item_stock_idx= -1;
		}
	}

	//==========================================================================
	// 飛び道具のロード処理
	//==========================================================================
	public static void Load( ACT_CHARA_TYPE owner_type, int owner_idx, int fly_id, Transform parent )
	{
		// Claims one slot for one projectile kind of one owner; nothing happens if the data lookup
		// returns null. The slot stays idle (flag NONE) until SetFlyData arms it, so an owner that
		// needs several copies of a projectile at once needs one Load per copy.
		ActAttackFlyData at_fly = GetActAttackFlyData( owner_type, fly_id );

		if ( at_fly != null ) {
			int idx = FindFlyIdx();
			// A full pool only triggers DEBUG_BREAK and the projectile is not loaded, so a later
			// SetFlyData for it may find no slot and return -1.
			if ( idx == -1 ) {
				ActDef.DEBUG_BREAK();
			} else {
				m_fly_data[ idx ].flag			= ACT_FLY_FLAG.NONE;
				m_fly_data[ idx ].fly_id		= fly_id;
				m_fly_data[ idx ].owner_type	= owner_type;
				m_fly_data[ idx ].owner_idx		= owner_idx;

				// 当たり判定オブジェクトを生成する。モデル生成前に生成しておく事
				m_fly_data[ idx ].m_col_obj				= GameObject.Instantiate( m_fly_coli_prefab ) as GameObject;
				// Created inactive; Exec activates it on the first flying update, so the collider
				// stays off while the projectile only waits.
				m_fly_data[ idx ].m_col_obj.SetActive( false );

				// モデルデータを読み込む
				if ( at_fly.mdl != ACT_MDL_ID.NONE ) {
					// キャラクターコントローラーを付けない場合はモデルのみの読み込み
					m_fly_data[ idx ].mdl.LoadNoCharaController( at_fly.mdl );

					// The model is parented under the caller's transform and hidden; SetFlyData
					// turns the renderer on when the slot is armed.
					m_fly_data[ idx ].mdl.m_mdl.transform.parent = parent;
					m_fly_data[ idx ].mdl.m_renderer.enabled = false;	// 描画OFF
				}

				// デバッグデータの読み込み
				if ( ActMain.DBGPRM.DEBUG_SPHERE ) {
					// Each slot gets DEBUG_SPHERE_MAX spheres, hidden and placed at the origin;
					// they are created only when the source asset loads.
					string file_path = ActLoadData.GetFilePath( ACT_MDL_ID.DEBUGSPHERE );
					GameObject src = ResourceManager.Load( file_path ) as GameObject;
					for ( int j = 0 ; j < DEBUG_SPHERE_MAX ; j++ ) {
						if ( src != null ) {
							m_fly_data[idx].m_debug_sphere[j] = GameObject.Instantiate( src ) as GameObject;
							m_fly_data[idx].m_debug_sphere[j].transform.position = Vector3.zero;					//たまの足元の座標
							m_fly_data[idx].m_debug_sphere[j].transform.rotation = Quaternion.identity;
							m_fly_data[ idx ].m_debug_sphere[j].renderer.enabled = false;							//描画OFF
						}
					}
				}
			}
		}
	}

	//==========================================================================
	// 飛び道具の解放処理
	//==========================================================================
	public static void Release( ACT_CHARA_TYPE owner_type, int owner_idx )
	{
		// Frees every slot of this owner. It cleans the model, sets fly_id to -1 so FindFlyIdx can
		// reuse the slot, and clears the owner fields so SetFlyData no longer matches the slot.
		// Each slot is handled on its own, so the backward order does not change the result.
		for ( int i = ACT_FLY_COUNT_MAX-1 ; i >= 0  ; i-- ) {
			ActFlyData fly_data = m_fly_data[ i ];
			if ( fly_data.owner_type == owner_type && fly_data.owner_idx == owner_idx ) {
				fly_data.mdl.Cleanup();

				// 飛び道具データの未使用化
				fly_data.fly_id = -1;
				fly_data.owner_type = ACT_CHARA_TYPE.NONE;
				fly_data.owner_idx = -1;

				// デバッグ表示球を削除
				if ( ActMain.DBGPRM.DEBUG_SPHERE ) {
					for (int j = 0; j < DEBUG_SPHERE_MAX; j++){
						if ( fly_data.m_debug_sphere[j] != null ) {
							GameObject.Destroy( fly_data.m_debug_sphere[j] );
						}
					}
				}
			}
		}
	}

	//==========================================================================
	// 飛び道具データの未使用配列を探す
	//==========================================================================
	public static int FindFlyIdx()
	{
		// Returns the lowest free index, or -1 when all ACT_FLY_COUNT_MAX slots are taken.
		int node_idx = -1;
		for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
			if ( m_fly_data[i].fly_id == -1 ) {
				node_idx = i;
				break;
			}
		}

		return node_idx;
	}

	//==========================================================================
	// プレイヤー飛び道具の初期化処理
	//==========================================================================
	public static void Init()
	{
		// Moves each loaded slot's collider and debug spheres under the scene object named
		// ActMain, and resets the model's rotation when there is a model. It also forces every
		// slot back to flag NONE, so any waiting or flying projectile becomes idle without going
		// through DispOff.
		GameObject node = GameObject.Find( "ActMain" );
		for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
			if ( m_fly_data[i].fly_id != -1 ) {
				ActAttackFlyData at_fly = GetActAttackFlyData( m_fly_data[i].owner_type, m_fly_data[i].fly_id );

				m_fly_data[ i ].flag = ACT_FLY_FLAG.NONE;
				if ( node != null ) {
					m_fly_data[i].m_col_obj.transform.parent = node.transform;

					if ( ActMain.DBGPRM.DEBUG_SPHERE ) {
						for ( int j = 0 ; j < DEBUG_SPHERE_MAX ; j++ ) {
							m_fly_data[i].m_debug_sphere[j].transform.parent = node.transform;
						}
					}
				} else {
					// Without an ActMain object the colliders keep their current parent, and only
					// DEBUG_BREAK signals the problem.
					ActDef.DEBUG_BREAK();
				}

				// 一応 回転初期化を行っておく
				if ( at_fly.mdl != ACT_MDL_ID.NONE ) {
					m_fly_data[i].mdl.Init();
				}
			} else {
				m_fly_data[ i ].flag = ACT_FLY_FLAG.NONE;
			}
		}
	}

	//==========================================================================
	// スローの比率を得る。
	//==========================================================================
	public static float GetOwnerSlowRate( ACT_CHARA_TYPE owner_type, int owner_idx )
	{
		// Returns the owner model's motion speed, which Exec uses as the rate for counting wait
		// and frame. range_num ends as the last positive entry among m_st_change_time[1..3], with
		// later indices winning, and only a final value of 1 stops time. Example: [1]=1 and [3]=4
		// gives 4, so there is no stop; [1]=5 and [3]=1 gives 1 and a rate of 0. STAGE owners keep
		// 1.0.
		float slow_rate = 1.0f;
		int range_num = 0;

		//モデルの設定に依存
		switch ( owner_type ) {
			case ACT_CHARA_TYPE.PLAYER: {
					slow_rate = ActMain.m_player[ owner_idx ].m_model.m_motion_speed;

					if ( ActMain.m_player[ owner_idx ].m_st_change_time[1] > 0 ) {
						range_num = ActMain.m_player[ owner_idx ].m_st_change_time[1];
					}
					if ( ActMain.m_player[ owner_idx ].m_st_change_time[2] > 0 ) {
						range_num = ActMain.m_player[ owner_idx ].m_st_change_time[2];
					}
					if ( ActMain.m_player[ owner_idx ].m_st_change_time[3] > 0 ) {
						range_num = ActMain.m_player[ owner_idx ].m_st_change_time[3];
					}
				}
				break;
			case ACT_CHARA_TYPE.ENEMY: {
					slow_rate = ActMain.m_enemy[ owner_idx ].m_model.m_motion_speed;

					if ( ActMain.m_enemy[ owner_idx ].m_st_change_time[1] > 0 ) {
						range_num = ActMain.m_enemy[ owner_idx ].m_st_change_time[1];
					}
					if ( ActMain.m_enemy[ owner_idx ].m_st_change_time[2] > 0 ) {
						range_num = ActMain.m_enemy[ owner_idx ].m_st_change_time[2];
					}
					if ( ActMain.m_enemy[ owner_idx ].m_st_change_time[3] > 0 ) {
						range_num = ActMain.m_enemy[ owner_idx ].m_st_change_time[3];
					}
				}
				break;
			case ACT_CHARA_TYPE.ENEMY_BOSS: {
					slow_rate = ActMain.m_boss[ owner_idx ].m_model.m_motion_speed;

					if ( ActMain.m_boss[ owner_idx ].m_st_change_time[1] > 0 ) {
						range_num = ActMain.m_boss[ owner_idx ].m_st_change_time[1];
					}
					if ( ActMain.m_boss[ owner_idx ].m_st_change_time[2] > 0 ) {
						range_num = ActMain.m_boss[ owner_idx ].m_st_change_time[2];
					}
					if ( ActMain.m_boss[ owner_idx ].m_st_change_time[3] > 0 ) {
						range_num = ActMain.m_boss[ owner_idx ].m_st_change_time[3];
					}
				}
				break;
			case ACT_CHARA_TYPE.STAGE: {
				}
				break;
			default: {
					ActDef.DEBUG_BREAK();
				}
				break;
		}

		if ( range_num == 1 ) {		//停止
			slow_rate = 0.0f;
		}

		return slow_rate;
	}

	//==========================================================================
	// 飛び道具の実行処理
	//==========================================================================
	public static void Exec()
	{
		// Per-frame update for every active slot (flag not NONE and fly_id set). Time.deltaTime *
		// 30f converts seconds to 30-fps frames: at 60 fps each update removes about 0.5 frame
		// from life.
		for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
			if ( m_fly_data[ i ].flag != ACT_FLY_FLAG.NONE && m_fly_data[ i ].fly_id != -1 ) {
				ActAttackFlyData at_fly = GetActAttackFlyData( m_fly_data[ i ].owner_type, m_fly_data[ i ].fly_id );

				//待ち時間を減算し、座標の設定
				if ( m_fly_data[ i ].wait_time > 0.0f ) {
					// While waiting, the countdown runs at the owner's slow rate and SetFlyPos
					// keeps the projectile on its owner's launch node; an owner whose rate is 0
					// holds the projectile for as long as the rate stays 0. StartFly runs on the
					// first update that finds wait_time <= 0. That is the update after the
					// countdown crosses zero, or the very first update when at_fly.wait is 0.
					m_fly_data[ i ].wait_time -= GetOwnerSlowRate( m_fly_data[ i ].owner_type, m_fly_data[ i ].owner_idx ) * Time.deltaTime * 30f;
					SetFlyPos( i );
				}else
				if ( m_fly_data[ i ].flag == ACT_FLY_FLAG.WAIT ) {
					StartFly( i );
				}

				// This is checked after the launch branch, so a projectile launched in this update
				// also moves in this update.
				if ( m_fly_data[ i ].flag == ACT_FLY_FLAG.PLAY ) {
					// 寿命が有れば減算、飛行処理
					if ( m_fly_data[ i ].life > 0.0f ) {
						// Life and movement use unscaled time, while frame, which drives sound
						// timing, uses the owner's slow rate. A slowed owner therefore delays the
						// sounds but not the flight.
						m_fly_data[ i ].life -= Time.deltaTime * 30f;

						//飛び道具の座標を計算
						CalcFlySpeed( i );

						// Position integrates the speed that CalcFlySpeed has just produced, in
						// per-frame units.
						m_fly_data[i].pos += m_fly_data[ i ].speed * Time.deltaTime * 30f;
						m_fly_data[ i ].frame += GetOwnerSlowRate( m_fly_data[ i ].owner_type, m_fly_data[ i ].owner_idx ) * Time.deltaTime * 30f;

						if ( at_fly.mdl != ACT_MDL_ID.NONE ) {
							// Model pitch comes from ActATan2 of the vertical speed against
							// at_fly.tate, and yaw is 180 + rot_y. The data's rx/ry/rz base
							// rotation is applied first, through the right-hand multiplication.
							Vector3 scl = Vector3.zero;
							scl.Set( at_fly.mdl_sx, at_fly.mdl_sy, at_fly.mdl_sz );

							m_fly_data[ i ].mdl.m_pos = m_fly_data[i].pos;

							float fly_atan				= ActDef.ActATan2( m_fly_data[ i ].speed.y, at_fly.tate );
							Quaternion mdl_rot			= Quaternion.Euler( at_fly.rx + ActMain.DBGPRM.FLY_ADD_RX , at_fly.ry + ActMain.DBGPRM.FLY_ADD_RY , at_fly.rz + ActMain.DBGPRM.FLY_ADD_RZ );
							Quaternion pkg_rot			= Quaternion.Euler( ActDef.RADtoDEG( fly_atan ) , 180.0f + m_fly_data[ i ].rot_y , 0.0f );
							pkg_rot = pkg_rot * mdl_rot;

							// The translation column of a TRS matrix is its position argument, so
							// GetColumn(3) here equals pos, and the collider is moved to the same
							// point.
							Matrix4x4 mdl_mtx = Matrix4x4.TRS( m_fly_data[ i ].pos , mdl_rot , scl );

							m_fly_data[ i ].mdl.m_mdl.transform.position		= mdl_mtx.GetColumn(3);
							m_fly_data[ i ].mdl.m_mdl.transform.rotation		= pkg_rot;

							//当たり判定用オブジェクトに座標を移す
							m_fly_data[ i ].m_col_obj.transform.position		= mdl_mtx.GetColumn(3);
						}

						// エフェクトの座標の設定
						if ( m_fly_data[ i ].eff_id != ACT_EFFECT.NONE ) {
							// The sbyte cast compares the node's low byte with -1, which means no
							// node. With a node, the effect follows that node of the projectile
							// model, offset by px/py/pz rotated by (rot_x, rot_y). Without a node,
							// the effect sits at pos and carries the collider with it.
							if ( (sbyte)at_fly.eff_node != -1 ) {
								float px = at_fly.px + ActMain.DBGPRM.FLY_ADD_OFS_PX;
								float py = at_fly.py + ActMain.DBGPRM.FLY_ADD_OFS_PY;
								float pz = at_fly.pz + ActMain.DBGPRM.FLY_ADD_OFS_PZ;

								Vector3 ofs_pos		= Vector3.zero;								// オフセット座標
								ofs_pos.Set( px , py , pz );
								Quaternion ofs_rot		= Quaternion.Euler( m_fly_data[ i ].rot_x , m_fly_data[ i ].rot_y , 0.0f );
								Matrix4x4 ofs_mtx		= Matrix4x4.TRS( ofs_pos , Quaternion.identity , Vector3.one );		// オフセットだけの行列
								Matrix4x4 ofs_mtx2		= Matrix4x4.TRS( Vector3.zero , ofs_rot , Vector3.one );		// 回転だけの行列

								switch ( at_fly.eff_node_type ) {
									// POS: the world point is the node position plus Rot(rot_x,
									// rot_y) * offset, and the effect takes only that rotation.
									// Example: offset (0,0,1) with rot_y 90 and rot_x 0 lands one
									// unit along +x from the node.
									case ACT_NODE_TYPE.POS: {
											//ノードの座標を抜き出す
											Vector3 node_pos	= m_fly_data[ i ].mdl.GetNodePos( at_fly.eff_node );	// ノードの座標

											Matrix4x4 node_mtx	= Matrix4x4.identity;

											ofs_mtx				= ofs_mtx2 * ofs_mtx;
											Matrix4x4 refer_mtx1= Matrix4x4.TRS( node_pos , Quaternion.identity ,  Vector3.one );
											node_mtx			= refer_mtx1 * ofs_mtx;

											Quaternion set_rot = ofs_rot;
											Vector3 set_pos = node_mtx.GetColumn(3);
											CEffectManager.SetPosRot( m_fly_data[ i ].eff_id , m_fly_data[ i ].eff_idx , m_fly_data[ i ].eff_uniq , set_pos , set_rot);
										}
										break;
									// MATRIX: the node's own rotation is applied on top, giving
									// node position + node_rot * Rot(rot_x, rot_y) * offset, with
									// rotation node_rot * ofs_rot.
									case ACT_NODE_TYPE.MATRIX: {
											Vector3 node_pos	= m_fly_data[ i ].mdl.GetNodePos( at_fly.eff_node );		// ノードの座標
											Quaternion node_rot	= m_fly_data[ i ].mdl.GetNodeRotation( at_fly.eff_node );	// ノードの回転

											Matrix4x4 node_mtx	= Matrix4x4.identity;	// ノードの座標、回転を使用する

											ofs_mtx				= ofs_mtx2 * ofs_mtx;
											Matrix4x4 refer_mtx1= Matrix4x4.TRS( node_pos , node_rot , Vector3.one );
											node_mtx			= refer_mtx1 *ofs_mtx;

											Quaternion set_rot	= node_rot * ofs_rot;
											Vector3 set_pos		= node_mtx.GetColumn(3);

											CEffectManager.SetPosRot( m_fly_data[ i ].eff_id , m_fly_data[ i ].eff_idx , m_fly_data[ i ].eff_uniq , set_pos , set_rot);
										}
										break;
									// POS_SET and MATRIX_SET leave the effect where StartFly
									// placed it.
									case ACT_NODE_TYPE.POS_SET: break;
									case ACT_NODE_TYPE.MATRIX_SET: break;
									default: ActDef.DEBUG_BREAK(); break;
								}
							} else {
								// No node: the effect sits at pos with yaw rot_y, followed by the
								// data's base rotation.
								Vector3 set_pos			= m_fly_data[ i ].pos;
								Quaternion rot			= Quaternion.Euler( 0.0f , m_fly_data[ i ].rot_y , 0.0f );

								Quaternion rot_eff		= Quaternion.Euler( at_fly.rx + ActMain.DBGPRM.FLY_ADD_RX , at_fly.ry + ActMain.DBGPRM.FLY_ADD_RY , at_fly.rz + ActMain.DBGPRM.FLY_ADD_RZ );
								rot *= rot_eff;

								CEffectManager.SetPosRot( m_fly_data[i].eff_id , m_fly_data[i].eff_idx , m_fly_data[ i ].eff_uniq , set_pos , rot );

								//当たり判定用オブジェクトに座標を移す
								m_fly_data[ i ].m_col_obj.transform.position		= set_pos;
							}
						}

						// 当たり判定をONにする
						if ( m_fly_data[ i ].m_col_obj != null && !m_fly_data[ i ].m_col_obj.activeSelf ) {
							m_fly_data[ i ].m_col_obj.SetActive( true );
						}

						// 効果音の再生（ループ不可）
						int temp_frame = (int)m_fly_data[ i ].frame;		// 切捨て
						// Each sound k plays once, on the update where the truncated frame first
						// reaches se_frame[k]. It fires when se_end_frame < se_frame[k] <=
						// temp_frame, and se_end_frame then moves up to temp_frame. Example:
						// se_end_frame 2 and frame 4.3 give the window 3..4, so sounds set for
						// frames 3 and 4 play and se_end_frame becomes 4. A later update that
						// stays on frame 4 plays nothing.
						int max_se_frame = -1;
						for ( int k = 0; k < ActDef.ACT_HIT_SE_FLY_ONE_MAX; k++ ) {
							if ( at_fly.se_id[k] != ACT_SE_ID.NONE ) {
								if ( m_fly_data[ i ].se_end_frame < temp_frame ) {
									max_se_frame = temp_frame;
									if ( ( m_fly_data[ i ].se_end_frame < at_fly.se_frame[k] ) && ( at_fly.se_frame[k] <= max_se_frame ) ) {
										ActDef.SOUND_PlaySE( at_fly.se_id[k] , m_fly_data[ i ].pos );
									}
								}
							}
						}
						if ( max_se_frame != -1 ) {
							m_fly_data[ i ].se_end_frame = max_se_frame;
						}

					} else {
						// 寿命がなければ飛び道具消去
						if ( at_fly.bom_type == ACT_BOM_TYPE.TIME || at_fly.bom_type == ACT_BOM_TYPE.BOM_TIME ) {
							// Timed bursts take a fresh attack uniq from the owner, then arm every
							// fly id of the bom_at_id attack at this projectile's pos and rot_y
							// through SetFlyData. Those fly ids must already be loaded and idle
							// for the same owner, or SetFlyData skips them. A PLAYER target with
							// index -1 means no homing target. Slots armed at a higher index than
							// i are reached later in this same loop.
							ActAttackData at_data	= null;
							int at_uniq				= 0;
							switch ( m_fly_data[ i ].owner_type ) {
								case ACT_CHARA_TYPE.PLAYER:
									at_data = ActLoadData.GetActAttackPlayerData( (ACT_ATTACK_PL)at_fly.bom_at_id );
									if ( m_fly_data[i].owner_idx < 0 || m_fly_data[i].owner_idx >= 4 ) {
										ActDef.DEBUG_BREAK();
									}
									at_uniq = ActMain.m_player[ m_fly_data[ i ].owner_idx ].SetAttackUniqInc();
									break;
								case ACT_CHARA_TYPE.ENEMY:
									at_data = ActLoadData.GetActAttackEnemyData( (ACT_ATTACK_EN)at_fly.bom_at_id );
									at_uniq = ActMain.m_enemy[ m_fly_data[ i ].owner_idx ].SetAttackUniqInc();
									break;
								case ACT_CHARA_TYPE.ENEMY_BOSS:
									at_data = ActLoadData.GetActAttackEnemyBossData( (ACT_ATTACK_ENB)at_fly.bom_at_id );
									at_uniq = ActMain.m_boss[ m_fly_data[ i ].owner_idx ].SetAttackUniqInc();
									break;
								default:
									ActDef.DEBUG_BREAK();
									break;
							}
							if ( at_data != null ) {
								for ( int fly_no = 0 ; fly_no < CActCharaBase.ACT_CHARA_FLY_COUNT_MAX ; fly_no++ ) {
									if ( at_data.fly[ fly_no ] != -1 ) {
										SetFlyData( m_fly_data[i].owner_type , m_fly_data[i].owner_idx , ACT_CHARA_TYPE.PLAYER , -1 , at_data.fly[ fly_no ] , m_fly_data[i].pos , m_fly_data[i].rot_y , at_fly.bom_at_id , at_uniq , ACT_FLY_MOT_ALL_OK , -1 , m_fly_data[i].skill_id );
									}
								}
							}
							// bom_se plays for every timed burst type, even when at_data yields no
							// projectiles.
							if ( at_fly.bom_se != ACT_SE_ID.NONE ) {
								ActDef.SOUND_PlaySE( at_fly.bom_se , m_fly_data[ i ].pos );
							}
						}
						// DispOff ends the slot with the data's effect fade on every expiry,
						// whether or not it burst.
						m_fly_data[ i ].DispOff( at_fly.eff_fade );
					}
				}
			}
		}
	}

	//==========================================================================
	// 飛び道具データ作成
	//==========================================================================
	public static int SetFlyData( ACT_CHARA_TYPE owner_type , int owner_idx , ACT_CHARA_TYPE tgt_chara_type , int tgt_idx , int fly_id , Vector3 _pos , float _rot_y, int attack_id , int at_uniq, int mot_state, int item_stock_idx, ACT_PL_SKILL skill_id)
	{
		// Arms the first idle slot (flag NONE) already loaded for this owner and fly_id, and
		// returns its index, or -1 if none matches. Slots in WAIT or PLAY are skipped, so
		// simultaneous copies each need their own Load. The slot enters WAIT with life, wait and
		// homing delays from the data, cleared effect handles, and the caller's target, item stock
		// index and skill.
		for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
			if ( m_fly_data[i].fly_id == fly_id && m_fly_data[i].flag == ACT_FLY_FLAG.NONE && m_fly_data[i].owner_type == owner_type && m_fly_data[i].owner_idx == owner_idx ) {
				ActAttackFlyData at_fly		= GetActAttackFlyData( m_fly_data[i].owner_type , m_fly_data[i].fly_id );


				m_fly_data[ i ].owner_idx	= owner_idx;
				m_fly_data[ i ].pos			= _pos;
				m_fly_data[ i ].rot_y		= _rot_y;
				m_fly_data[ i ].rot_x		= 0.0f;
				m_fly_data[ i ].attack_id	= attack_id;

				m_fly_data[ i ].life		= at_fly.life + ActMain.DBGPRM.FLY_ADD_TIME;
				m_fly_data[ i ].wait_time	= at_fly.wait;
				m_fly_data[ i ].frame		= 0;
				m_fly_data[ i ].attack_uniq	= at_uniq;
				// WAIT makes Exec count wait_time down and then call StartFly.
				m_fly_data[ i ].flag		= ACT_FLY_FLAG.WAIT;
				m_fly_data[ i ].hit_count	= 0;

				// 飛び道具の誘導設定
				m_fly_data[ i ].mot_state		= mot_state;
				m_fly_data[ i ].tgt_chara_type	= tgt_chara_type;
				m_fly_data[ i ].tgt_chara_idx	= tgt_idx;
				m_fly_data[ i ].homing_time		= 0f;
				m_fly_data[ i ].homing_wait		= at_fly.ho_wait;
				m_fly_data[ i ].homing_time_y	= 0f;
				m_fly_data[ i ].homing_wait_y	= at_fly.ho_wait_y;
				m_fly_data[ i ].se_end_frame	= -1;

				// エフェクト定義の利用
				m_fly_data[ i ].eff_id			= ACT_EFFECT.NONE;	
				m_fly_data[ i ].eff_idx			= -1;				
				m_fly_data[ i ].eff_uniq		= -1;				

				// アイテム配列設定
				m_fly_data[ i ].item_stock_idx	= item_stock_idx;

				// 飛び道具ごとのスキルID保存
				m_fly_data[i].skill_id		= skill_id;

				// 描画ON
				if ( ( m_fly_data[ i ].mdl != null ) && ( m_fly_data[ i ].mdl.m_renderer != null ) ) {			// リストに残ってしまっている場合があるので
					m_fly_data[ i ].mdl.m_renderer.enabled = true;
				}

				// Non-bomb projectiles with a usable wait node are snapped to the owner's node at
				// once, so they appear there before the first Exec. BOM, BOM_TIME and BOM_HIT_YUKA
				// keep the caller's _pos.
				if ( (sbyte)at_fly.wait_node != -1 && (sbyte)at_fly.wait_node != 10 ) {
					if ( at_fly.bom_type != ACT_BOM_TYPE.BOM &&
						 at_fly.bom_type != ACT_BOM_TYPE.BOM_TIME &&
						 at_fly.bom_type != ACT_BOM_TYPE.BOM_HIT_YUKA )
					{
						SetFlyPos(i);
					}
				}

				return i;
			}
		}

		return -1;
	}
	//====================================================================================================
	// 飛び道具座標設定
	//====================================================================================================
	public static void SetFlyPos( int idx )
	{
		// Places an armed projectile at its owner. It copies the owner's model position and
		// facing, then, for the POS and MATRIX node types, replaces pos with the launch node's
		// position and qua with the node rotation. It does nothing for idle slots.
		if ( m_fly_data[ idx ].flag != ACT_FLY_FLAG.NONE ) {
			ActAttackFlyData at_fly		= GetActAttackFlyData( m_fly_data[ idx ].owner_type , m_fly_data[ idx ].fly_id );
			Vector3 node_pos			= Vector3.zero;
			// rotY is pulled off zero to 0.001; for example, rot_y -180 gives 0 and is replaced by
			// 0.001 degrees.
			float rotY					= 180.0f + m_fly_data[ idx ].rot_y;

			if ( rotY < 0.001f && rotY > -0.001f ) {
				rotY = 0.001f;
			}
			Quaternion node_rot			= Quaternion.Euler( 0.0f , rotY , 0.0f );

			// 飛び道具設定元キャラの情報
			if ( m_fly_data[ idx ].owner_type == ACT_CHARA_TYPE.PLAYER ) {
				// Owner indices outside 0..3 for players, 0..29 for enemies or 0..4 for bosses
				// trigger DEBUG_BREAK and return without moving the projectile.
				if ( m_fly_data[ idx ].owner_idx < 0 || m_fly_data[ idx ].owner_idx >= 4 ) {
					ActDef.DEBUG_BREAK();
					return;
				}
				CActPlayer player = ActMain.m_player[ m_fly_data[ idx ].owner_idx ];

				// Player owners update pos only when the data has a wait node; enemy and boss
				// owners copy position and facing whenever the owner exists.
				if ( player != null && (sbyte)at_fly.wait_node != -1 ) {
					m_fly_data[ idx ].pos			= player.m_model.m_pos;
					m_fly_data[ idx ].rot_y			= player.m_rot_y;
					m_fly_data[ idx ].rot_x			= 0.0f;

					switch ( at_fly.node_type ) {
						case ACT_NODE_TYPE.POS:
							node_pos	= player.GetNodePos( at_fly.wait_node );
							break;
						case ACT_NODE_TYPE.MATRIX:
							node_pos	= player.GetNodePos( at_fly.wait_node );
							node_rot	= player.GetNodeRotation( at_fly.wait_node );
							break;
						case ACT_NODE_TYPE.GLOBAL: break;
						case ACT_NODE_TYPE.POS_SET: break;
						case ACT_NODE_TYPE.MATRIX_SET: break;
						default: ActDef.DEBUG_BREAK(); break;
					}
				}
			}else
			if ( m_fly_data[ idx ].owner_type == ACT_CHARA_TYPE.ENEMY ) {
				if ( m_fly_data[ idx ].owner_idx < 0 || m_fly_data[ idx ].owner_idx >= 30 ) {
					ActDef.DEBUG_BREAK();
					return;
				}
				CActEnemy enemy = ActMain.m_enemy[ m_fly_data[ idx ].owner_idx ];

				if ( enemy != null ) {
					m_fly_data[ idx ].pos			= enemy.m_model.m_pos;
					m_fly_data[ idx ].rot_y			= enemy.m_rot_y;
					m_fly_data[ idx ].rot_x			= 0.0f;

					if ( (sbyte)at_fly.wait_node != -1 ) {
						switch ( at_fly.node_type ) {
							case ACT_NODE_TYPE.POS:
								node_pos	= enemy.GetNodePos( at_fly.wait_node );
								break;
							case ACT_NODE_TYPE.MATRIX:
								node_pos	= enemy.GetNodePos( at_fly.wait_node );
								node_rot	= enemy.GetNodeRotation( at_fly.wait_node );
								break;
							case ACT_NODE_TYPE.GLOBAL: break;
							case ACT_NODE_TYPE.POS_SET: break;
							case ACT_NODE_TYPE.MATRIX_SET: break;
							default: ActDef.DEBUG_BREAK(); break;
						}
					}
				}
			}else
			if ( m_fly_data[ idx ].owner_type == ACT_CHARA_TYPE.ENEMY_BOSS ) {
				if ( m_fly_data[ idx ].owner_idx < 0 || m_fly_data[ idx ].owner_idx >= 5 ) {
					ActDef.DEBUG_BREAK();
					return;
				}
				CActEnemyBoss boss = ActMain.m_boss[ m_fly_data[ idx ].owner_idx ];

				if ( boss != null ) {
					m_fly_data[ idx ].pos			= boss.m_model.m_pos;
					m_fly_data[ idx ].rot_y			= boss.m_rot_y;
					m_fly_data[ idx ].rot_x			= 0.0f;

					if ( (sbyte)at_fly.wait_node != -1 ) {
						switch ( at_fly.node_type ) {
							case ACT_NODE_TYPE.POS:
								node_pos	= boss.GetNodePos( at_fly.wait_node );
								break;
							case ACT_NODE_TYPE.MATRIX:
								node_pos	= boss.GetNodePos( at_fly.wait_node );
								node_rot	= boss.GetNodeRotation( at_fly.wait_node );
								break;
							case ACT_NODE_TYPE.GLOBAL: break;
							case ACT_NODE_TYPE.POS_SET: break;
							case ACT_NODE_TYPE.MATRIX_SET: break;
							default: ActDef.DEBUG_BREAK(); break;
						}
					}
				}
			}

			// シフトのみ・セット以外は角度も設定される
			float sin			= ActDef.ActSin( ActDef.DEGtoRAD( m_fly_data[ idx ].rot_y + ActMain.DBGPRM.FLY_ADD_ANG ) );
			float cos			= ActDef.ActCos( ActDef.DEGtoRAD( m_fly_data[ idx ].rot_y + ActMain.DBGPRM.FLY_ADD_ANG ) );

			float px			= 0.0f;
			float py			= 0.0f;
			float pz			= 0.0f;

			// With px, py and pz all zero, the rotated offset terms add nothing, so pos becomes
			// the node position itself. POS and MATRIX differ in that MATRIX also writes the
			// model's m_pos and takes qua from the node's rotation rather than the yaw-only
			// rotation.
			if ( (sbyte)at_fly.wait_node != -1 ) {
				switch ( at_fly.node_type ) {
					case ACT_NODE_TYPE.POS:
						node_pos.x	= node_pos.x - ( pz * sin ) + ( px * cos );
						node_pos.y	= node_pos.y + py;
						node_pos.z	= node_pos.z + ( pz * cos ) + ( px * sin );
						m_fly_data[ idx ].pos = node_pos;
						Matrix4x4 temp_mtx = Matrix4x4.TRS( node_pos , Quaternion.identity , Vector3.one );				//余計な回転成分を外しておく（エフェクトには念のため余計な成分が無いようにする）
						m_fly_data[ idx ].pos = temp_mtx.GetColumn(3);
						m_fly_data[ idx ].qua = node_rot;
						break;
					case ACT_NODE_TYPE.MATRIX:
						node_pos.x	= node_pos.x - ( pz * sin ) + ( px * cos );
						node_pos.y	= node_pos.y + py;
						node_pos.z	= node_pos.z + ( pz * cos ) + ( px * sin );
						m_fly_data[ idx ].pos = node_pos;

						m_fly_data[ idx ].mdl.m_pos = m_fly_data[ idx ].pos;

						Vector3 g_scl = Vector3.zero;
						g_scl.Set( px , py , pz );
						Matrix4x4 temp_mtx2 = Matrix4x4.TRS( node_pos , Quaternion.identity , Vector3.one );

						m_fly_data[ idx ].pos = temp_mtx2.GetColumn(3);
						m_fly_data[ idx ].qua = node_rot;
						break;
					case ACT_NODE_TYPE.GLOBAL: break;
					case ACT_NODE_TYPE.POS_SET: break;
					case ACT_NODE_TYPE.MATRIX_SET: break;
					default: ActDef.DEBUG_BREAK(); break;
				}
			}
			// GLOBAL, POS_SET and MATRIX_SET leave qua at its last value, which the model then
			// takes.
			if ( at_fly.mdl != ACT_MDL_ID.NONE ) {
				m_fly_data[ idx ].mdl.m_mdl.transform.position	= m_fly_data[ idx ].pos;
				m_fly_data[ idx ].mdl.m_mdl.transform.rotation	= m_fly_data[ idx ].qua;
			}
		}
	}

	//====================================================================================================
	// キャラの座標を取得
	//====================================================================================================
	public static Vector3 GetOwnerPos( ACT_CHARA_TYPE owner_type , int owner_idx, ACT_NODE node )
	{
		// Returns the owner's model node position. An index of -1 triggers DEBUG_BREAK and yields
		// the zero vector, and owner kinds other than the three character kinds also yield zero.
		Vector3 vec = Vector3.zero;

		if ( owner_idx != -1 ) {
			//モデルの設定に依存
			switch ( owner_type ) {
				case ACT_CHARA_TYPE.PLAYER:		vec = ActMain.m_player[ owner_idx ].m_model.GetNodePos( node );					break;
				case ACT_CHARA_TYPE.ENEMY:		vec = ActMain.m_enemy[ owner_idx ].m_model.GetNodePos( node );					break;
				case ACT_CHARA_TYPE.ENEMY_BOSS:	vec = ActMain.m_boss[ owner_idx ].m_model.GetNodePos( node );					break;
			}
		} else {
			ActDef.DEBUG_BREAK();
		}

		return vec;
	}

	//====================================================================================================
	// 飛び道具発射
	//====================================================================================================
	public static void StartFly( int idx )
	{
		// Launch step called by Exec when waiting ends. It switches to PLAY, turns rot_y by
		// add_ang, and shifts pos by the launch offset. It then sets acceleration and initial
		// speed by fly_type, sizes the collider and spawns the effect; for player item shots it
		// also settles the item stock.
		ActAttackFlyData at_fly		= GetActAttackFlyData( m_fly_data[ idx ].owner_type , m_fly_data[ idx ].fly_id );

		m_fly_data[ idx ].flag		= ACT_FLY_FLAG.PLAY;
		m_fly_data[ idx ].rot_y		+= at_fly.add_ang + ActMain.DBGPRM.FLY_ADD_ANG;
		m_fly_data[ idx ].rot_x		= 0.0f;

		// Offset example: with sin = 1 and cos = 0, mz 2 adds 2 to x and mx 1 subtracts 1 from z,
		// so mz acts as forward and mx as sideways in the yaw frame.
		float sin					= ActDef.ActSin( ActDef.DEGtoRAD( m_fly_data[ idx ].rot_y ) );
		float cos					= ActDef.ActCos( ActDef.DEGtoRAD( m_fly_data[ idx ].rot_y ) );

		float speed_s				= at_fly.tate + ActMain.DBGPRM.FLY_ADD_TATE;
		float speed_r				= at_fly.yoko + ActMain.DBGPRM.FLY_ADD_YOKO;
		float speed_h				= at_fly.takasa + ActMain.DBGPRM.FLY_ADD_TAKASA;

		float mx					= at_fly.mx + ActMain.DBGPRM.FLY_ADD_OFS_MX;
		float my					= at_fly.my + ActMain.DBGPRM.FLY_ADD_OFS_MY;
		float mz					= at_fly.mz + ActMain.DBGPRM.FLY_ADD_OFS_MZ;

		float px					= at_fly.px + ActMain.DBGPRM.FLY_ADD_OFS_PX;
		float py					= at_fly.py + ActMain.DBGPRM.FLY_ADD_OFS_PY;
		float pz					= at_fly.pz + ActMain.DBGPRM.FLY_ADD_OFS_PZ;

		// For all node types the offset, rotated by the yaw, is added to the current position.
		if ( at_fly.node_type == ACT_NODE_TYPE.POS ) {
			m_fly_data[ idx ].pos.x	= m_fly_data[idx].pos.x + ( mz * sin ) + ( mx * cos );
			m_fly_data[ idx ].pos.y	= m_fly_data[idx].pos.y + my;
			m_fly_data[ idx ].pos.z = m_fly_data[idx].pos.z + ( mz * cos ) - ( mx * sin );
		} else {
			m_fly_data[ idx ].pos.x	= m_fly_data[idx].pos.x + ( mz * sin ) + ( mx * cos );
			m_fly_data[ idx ].pos.y	= m_fly_data[idx].pos.y + my;
			m_fly_data[ idx ].pos.z = m_fly_data[idx].pos.z + ( mz * cos ) - ( mx * sin );
		}

		// accel.y stores the negated ay, so a positive ay pulls down; MULTI_Y negates it again
		// before passing it on.
		m_fly_data[ idx ].accel.Set( at_fly.ax + ActMain.DBGPRM.FLY_ADD_GX , -( at_fly.ay + ActMain.DBGPRM.FLY_ADD_GY ) , at_fly.az + ActMain.DBGPRM.FLY_ADD_GZ );

		// 飛び進むｽﾋﾟｰﾄﾞ
		switch ( (int)at_fly.fly_type ) {
			// SIMPLE: speed_s runs forward and speed_r sideways along the yaw, with speed_h
			// straight up. CalcFlySpeed later rebuilds or accelerates these each frame.
			case (int)ACT_FLY_TYPE.SIMPLE: {
							//[ 初期入力 ]
							//横平面の速度ベクトル speed_x , speed_z
							m_fly_data[ idx ].speed.x	= ( speed_s * sin ) + ( speed_r * cos );
							m_fly_data[ idx ].speed.y	= speed_h;
							m_fly_data[ idx ].speed.z	= ( speed_s * cos ) - ( speed_r * sin );
						}
						break;
			// MULTI_Y: horizontal speed_s runs along the yaw, and CalcHoubutu chooses the vertical
			// speed so the arc heads toward the target's HARA node. With no target index,
			// GetOwnerPos triggers DEBUG_BREAK and the arc aims at the world origin.
			case (int)ACT_FLY_TYPE.MULTI_Y: {
							//[ 初期入力 ]
							//水平に飛ぶ speed_s
							//垂直の速度ベクトル  (放物線軌道計算)
							Vector3 node_pos = m_fly_data[ idx ].pos;
							Vector3 tgt_pos = GetOwnerPos( m_fly_data[ idx ].tgt_chara_type , m_fly_data[ idx ].tgt_chara_idx , ACT_NODE.HARA );

							float enemy_speed_y = CActCharaBase.CalcHoubutu( ActDef.ActAbsF( speed_s ) , -m_fly_data[ idx ].accel.y , node_pos , tgt_pos );

							m_fly_data[ idx ].speed.x	= speed_s * sin;
							m_fly_data[ idx ].speed.y	= enemy_speed_y;
							m_fly_data[ idx ].speed.z	= speed_s * cos;

						}break;
			// MULTI_XYZ: aims at the fixed point tx/ty/tz from the data. rot_y is replaced by the
			// heading to that point, and sin/cos are recomputed; the effect placement below also
			// uses the new values.
			case (int)ACT_FLY_TYPE.MULTI_XYZ: {
							//[ 初期入力 ]
							//水平に飛ぶ speed_s
							//引数速度_s、引数存在向かう位置
							//初速度が引数速度になる座標を求める
							Vector3 node_pos		= m_fly_data[ idx ].pos;
							Vector3 tgt_pos			= Vector3.zero;
							tgt_pos.Set( at_fly.tx + ActMain.DBGPRM.FLY_ADD_TGT_X , at_fly.ty + ActMain.DBGPRM.FLY_ADD_TGT_Y , at_fly.tz + ActMain.DBGPRM.FLY_ADD_TGT_Z );
							float speed_y			= CActCharaBase.CalcHoubutu( ActDef.ActAbsF( speed_s ) , m_fly_data[ idx ].accel.y , node_pos , tgt_pos );
							float tgt_x				= tgt_pos.x - node_pos.x;
							float tgt_z				= tgt_pos.z - node_pos.z;
							//引数存在向かうの正面がX軸＋になる向きを求める
							float atan				= ActDef.ActATan2( tgt_x , tgt_z );
							m_fly_data[ idx ].rot_y = ActDef.RADtoDEG( atan ) ;
							//X磁気方向，Z軸方向の速度を求める
							sin						= ActDef.ActSin( ActDef.DEGtoRAD( m_fly_data[ idx ].rot_y ) );
							cos						= ActDef.ActCos( ActDef.DEGtoRAD( m_fly_data[ idx ].rot_y ) );
							speed_s					= ActDef.ActAbsF( speed_s );
							m_fly_data[ idx ].speed.x	= speed_s  * sin;
							m_fly_data[ idx ].speed.y	= speed_y;
							m_fly_data[ idx ].speed.z	= speed_s * cos;
						}break;
			// Unknown fly_type values trigger DEBUG_BREAK and then behave as SIMPLE.
			default: {
							//エラー回避（データ作成側を確認してください、enumなのでそのままの番号を読んでしまいます
							ActDef.DEBUG_BREAK();
							//[ 初期入力 ]
							//横平面の速度ベクトル speed_x , speed_z
							m_fly_data[ idx ].speed.x	= ( speed_s * sin ) + ( speed_r * cos );
							m_fly_data[ idx ].speed.y	= speed_h;
							m_fly_data[ idx ].speed.z	= ( speed_s * cos ) - ( speed_r * sin );
						}
						break;
		}

		// From here on, ClearFlyData no longer removes this projectile.
		m_fly_data[ idx ].mot_state			= ACT_FLY_MOT_ALL_OK;

		if ( at_fly.mdl != ACT_MDL_ID.NONE ) {
			// モデルの座標・回転設定
			m_fly_data[ idx ].mdl.m_pos	  = m_fly_data[ idx ].pos;
			m_fly_data[ idx ].mdl.m_rot_y = m_fly_data[ idx ].rot_y;
			m_fly_data[ idx ].mdl.m_mdl.transform.position = m_fly_data[ idx ].mdl.m_pos;
			m_fly_data[ idx ].mdl.m_mdl.transform.rotation = Quaternion.Euler( 0.0f , m_fly_data[ idx ].mdl.m_rot_y , 0.0f );

			//当たり判定用オブジェクトに飛び道具の番号を設定
			FlyObjectIdx set_c = m_fly_data[ idx ].m_col_obj.GetComponent<FlyObjectIdx>();
			// The collider records its slot index, so anything reading FlyObjectIdx from the
			// collider can map it back into m_fly_data.
			set_c.fly_idx = idx;

			//当たり判定設定
			ActAttackData at_data = CActCharaBase.GetActAttackData( m_fly_data[ idx ].owner_type , m_fly_data[ idx ].attack_id );
			// Collider size comes from the attack's first hit entry. The radius is half the hit
			// radius (radius 3 gives 1.5), and the center moves to the hit node's local position
			// when a node is set.
			if ( at_data.hit[ 0 ] != -1 ) {			//大きさ

				ActAttackHitData at_hit = CActCharaBase.GetActAttackHitData( m_fly_data[ idx ].owner_type , at_data.hit[ 0 ] );

				if ( m_fly_data[ idx ].mdl.m_mdl != null ) {
					CharacterController cc = m_fly_data[ idx ].m_col_obj.GetComponent<CharacterController>();
					if ( cc != null ) {
						cc.radius				= at_hit.radius * 0.5f;
						if ( (sbyte)at_hit.node != -1 ) {
							cc.center		= m_fly_data[ idx ].mdl.GetNodeLocalPos( at_hit.node );
						}
					}else{
						ActDef.DEBUG_BREAK();
					}
				}else{
					ActDef.DEBUG_BREAK();
				}
			}
		}

		//飛び道具エフェクトの表示
		if ( at_fly.eff_id != ACT_EFFECT.NONE ) {
			// The effect index and uniq are written back by reference into the slot; Exec later
			// passes them to CEffectManager to move this same effect.
			ACT_EFFECT eff_id = at_fly.eff_id;
			m_fly_data[ idx ].eff_id		= eff_id;
			// With an effect node, the position starts from the model's node; otherwise it starts
			// from pos, and that branch also moves pos itself. Both add px/py/pz rotated by the
			// yaw, plus global_z on z. The TRS column 3 is just node_pos, so eff_pos equals the
			// offset point.
			if ( (sbyte)at_fly.eff_node != -1 ) {
				Vector3 node_pos			= m_fly_data[ idx ].mdl.GetNodePos( at_fly.eff_node );			// 座標 + オフセット座標
				node_pos.x					= node_pos.x + ( pz * sin ) + ( px * cos );
				node_pos.y					= node_pos.y + py;
				node_pos.z					= node_pos.z + ( pz * cos ) - ( px * sin ) + at_fly.global_z;
				Quaternion node_rot			= Quaternion.Euler( at_fly.rx , m_fly_data[ idx ].rot_y + at_fly.ry , at_fly.rz );	// 回転
				Matrix4x4 n_mtx				= Matrix4x4.TRS( node_pos , node_rot , Vector3.one );
				Vector3 eff_pos				= n_mtx.GetColumn(3);																	// 座標回転を合わせた最終座標
				CEffectManager.SetEffect( ref m_fly_data[ idx ].eff_idx , ref m_fly_data[ idx ].eff_uniq , m_fly_data[ idx ].eff_id , eff_pos , node_rot );
				Vector3 scl = Vector3.zero;
				scl.Set( at_fly.eff_sx , at_fly.eff_sy , at_fly.eff_sz );
				CEffectManager.SetOffsetScale( m_fly_data[ idx ].eff_id , m_fly_data[ idx ].eff_idx , m_fly_data[ idx ].eff_uniq , scl );
				CEffectManager.SetPlaySpeed( m_fly_data[ idx ].eff_id , m_fly_data[ idx ].eff_idx , m_fly_data[ idx ].eff_uniq , at_fly.eff_speed );
			} else {
				Vector3 node_pos			= m_fly_data[ idx ].pos;
				node_pos.x					= node_pos.x + ( pz * sin ) + ( px * cos );				// 座標
				node_pos.y					= node_pos.y + py;
				node_pos.z					= node_pos.z + ( pz * cos ) - ( px * sin ) + at_fly.global_z;				// 座標
				m_fly_data[ idx ].pos		= node_pos;
				Quaternion node_rot			= Quaternion.Euler( at_fly.rx , m_fly_data[ idx ].rot_y + at_fly.ry , at_fly.rz );	// 回転
				Matrix4x4 n_mtx				= Matrix4x4.TRS( node_pos , node_rot , Vector3.one );
				Vector3 eff_pos				= n_mtx.GetColumn(3);																	// 座標回転を合わせた最終座標
				CEffect eff					= CEffectManager.SetEffect( ref m_fly_data[ idx ].eff_idx , ref m_fly_data[ idx ].eff_uniq , m_fly_data[ idx ].eff_id , eff_pos , node_rot );
				Vector3 scl = Vector3.zero;
				scl.Set( at_fly.eff_sx , at_fly.eff_sy , at_fly.eff_sz );
				CEffectManager.SetOffsetScale( m_fly_data[ idx ].eff_id , m_fly_data[ idx ].eff_idx , m_fly_data[ idx ].eff_uniq , scl );
				CEffectManager.SetPlaySpeed( m_fly_data[idx].eff_id , m_fly_data[idx].eff_idx , m_fly_data[idx].eff_uniq , at_fly.eff_speed );

				// Effect-only projectiles get their slot index and collider radius only when the
				// effect has a particle component; otherwise the collider keeps its earlier
				// settings.
				if ( eff != null && eff.m_ptc != null ) {

					// 当たり判定が出来たので追加
					FlyObjectIdx set_c = m_fly_data[ idx ].m_col_obj.GetComponent<FlyObjectIdx>();
					set_c.fly_idx = idx;

					//当たり判定設定
					ActAttackData at_data = CActCharaBase.GetActAttackData( m_fly_data[ idx ].owner_type , m_fly_data[ idx ].attack_id );
					if ( at_data.hit[ 0 ] != -1 ) {			//大きさ

						ActAttackHitData at_hit = CActCharaBase.GetActAttackHitData( m_fly_data[ idx ].owner_type , at_data.hit[ 0 ] );

						CharacterController cc = m_fly_data[ idx ].m_col_obj.GetComponent<CharacterController>();
						if ( cc != null ) {
							cc.radius				= at_hit.radius * 0.5f;
						}
					}
				}
			}
		}

		//アイテムストック配列のアクセス権を消す
		if ( m_fly_data[idx].item_stock_idx != -1 && m_fly_data[idx].owner_type == ACT_CHARA_TYPE.PLAYER ) {
			//配列の項目により、悪魔変化の所有権とっぱらう
			int item_stock_idx = m_fly_data[ idx ].item_stock_idx;
			// For player shots paid with an item, the stock slot is mapped to its skill. Then, for
			// the local player, every one of the 7 synced skill slots holding that skill loses one
			// count, floored at 0.
			ACT_PL_SKILL skill_id = ActMain.m_player[ m_fly_data[ idx ].owner_idx ].GetStockId2SkillId( (ACT_SKILL_STOCK)item_stock_idx );

			//同期用情報更新
			if ( ActDef.m_self_id == m_fly_data[ idx ].owner_idx ) {
				for ( int i = 0; i < 7; i++ ) {
					if ( skill_id == ActMain.m_player[ m_fly_data[ idx ].owner_idx ].m_skill_stock[ i ] ) {
						ActDef.act_sim_data.skill_item_count[ i ]--;
						if ( ActDef.act_sim_data.skill_item_count[ i ] < 0 ) {
							ActDef.act_sim_data.skill_item_count[ i ] = 0;
						}
					}
				}
				// In server mode, the reported item comes from the player's current
				// m_item_stock_idx. That index is reset to -1 afterwards for the owner player,
				// whether local or not.
				if ( ActDef.act_load_param.no_server_mode == false ) {
					//このフレームで使ったスキルIDを発送する
					int temp_idx				= m_fly_data[ idx ].owner_idx;
					int new_idx					= ActMain.m_player[ temp_idx ].m_item_stock_idx;
					if ( ActDef.act_load_param.player[ temp_idx ].skill_type[ new_idx ] == ACT_SKILL_TYPE.ITEM ) {
						NetActMng.UsetItem( ActDef.act_load_param.player[ temp_idx ].skill_server_id[ new_idx ] );
					}
				}
			}
			ActMain.m_player[ m_fly_data[ idx ].owner_idx ].m_item_stock_idx = -1;
		}
	}

	//====================================================================================================
	// 飛び道具ヒットイベント処理
	//====================================================================================================
	public static void Event_FLY_HIT_COUNT( ActEventBase ev_base , ActEvent_FLY_HIT_COUNT data )
	{
		// Hit events only count; force 0 leaves the ending to the data's hit limit.
		SetHitCount( data.fly_idx , 0 );
	}

	//====================================================================================================
	// 飛んで行くキャラクターにヒットしたカウント
	//====================================================================================================
	public static void SetHitCount( int idx , int force )
	{
		// Counts one hit and ends the projectile on a forced call, or once the count reaches
		// at_fly.hit_count; a limit of 0 never ends by count. Example: a limit of 3 ends the
		// projectile on the third hit. Hit-type bombs (HIT, HIT_VECTOR, HIT_YUKA and BOM_HIT_YUKA)
		// then arm their burst projectiles the same way a timed expiry does in Exec.
		if ( idx < 0 || idx >= ACT_FLY_COUNT_MAX ) {
			ActDef.DEBUG_BREAK();
			return;
		}
		ActAttackFlyData at_fly		= GetActAttackFlyData( m_fly_data[ idx ].owner_type , m_fly_data[ idx ].fly_id );

		m_fly_data[ idx ].hit_count++;

		if ( force != 0 || ( at_fly.hit_count != 0 && m_fly_data[ idx ].hit_count >= at_fly.hit_count ) ) {
			m_fly_data[ idx ].DispOff( at_fly.eff_fade );

			// 当たると暴発が起こるタイプの飛び道具
			if ( at_fly.bom_type == ACT_BOM_TYPE.HIT || at_fly.bom_type == ACT_BOM_TYPE.HIT_VECTOR || at_fly.bom_type == ACT_BOM_TYPE.HIT_YUKA || at_fly.bom_type == ACT_BOM_TYPE.BOM_HIT_YUKA ) {
				ActAttackData at_data	= null;
				int at_uniq				= 0;
				switch ( m_fly_data[ idx ].owner_type ) {
					case ACT_CHARA_TYPE.PLAYER:
						at_data = ActLoadData.GetActAttackPlayerData( (ACT_ATTACK_PL)at_fly.bom_at_id );
						if ( m_fly_data[idx].owner_idx < 0 || m_fly_data[idx].owner_idx >= 4 ) {
							at_data = null;
							ActDef.DEBUG_BREAK();
						}
						at_uniq = ActMain.m_player[ m_fly_data[ idx ].owner_idx ].SetAttackUniqInc();
						break;
					case ACT_CHARA_TYPE.ENEMY:
						at_data = ActLoadData.GetActAttackEnemyData( (ACT_ATTACK_EN)at_fly.bom_at_id );
						at_uniq = ActMain.m_enemy[ m_fly_data[ idx ].owner_idx ].SetAttackUniqInc();
						break;
					case ACT_CHARA_TYPE.ENEMY_BOSS:
						at_data = ActLoadData.GetActAttackEnemyBossData( (ACT_ATTACK_ENB)at_fly.bom_at_id );
						at_uniq = ActMain.m_boss[ m_fly_data[ idx ].owner_idx ].SetAttackUniqInc();
						break;
					case ACT_CHARA_TYPE.STAGE:
						at_data = ActLoadData.GetActAttackEnemyData( (ACT_ATTACK_EN)at_fly.bom_at_id );
						// Stage owners have no character object, so the uniq comes from the
						// stage's counter, using the value before the increment.
						at_uniq = ActMain.m_stage.m_attack_uniq++;
						break;
					default:
						ActDef.DEBUG_BREAK();
						break;
				}
				if ( at_data != null ) {
					for ( int fly_no = 0 ; fly_no < CActCharaBase.ACT_CHARA_FLY_COUNT_MAX ; fly_no++ ) {
						if ( at_data.fly[ fly_no ] != -1 ) {
							SetFlyData( m_fly_data[idx].owner_type , m_fly_data[idx].owner_idx , ACT_CHARA_TYPE.PLAYER , -1 , at_data.fly[ fly_no ] , m_fly_data[idx].pos , m_fly_data[idx].rot_y , at_fly.bom_at_id , at_uniq , ACT_FLY_MOT_ALL_OK , -1 , m_fly_data[idx].skill_id );
						}
					}
				}
				if ( at_fly.bom_se != ACT_SE_ID.NONE ) {
					ActDef.SOUND_PlaySE( at_fly.bom_se , m_fly_data[ idx ].pos );
				}
			}
		}
	}

	/// <summary>
	/// Ends the projectile with its effect fade, regardless of hit count and without any burst.
	/// </summary>
	public static void SetHitEnd( int idx )
	{
		if ( idx < 0 || idx >= ACT_FLY_COUNT_MAX ) {
			ActDef.DEBUG_BREAK();
			return;
		}

		ActAttackFlyData at_fly		= GetActAttackFlyData( m_fly_data[ idx ].owner_type , m_fly_data[ idx ].fly_id );

		m_fly_data[ idx ].DispOff( at_fly.eff_fade );
	}

	//====================================================================================================
	// 飛び道具発射を消去する処理
	//====================================================================================================
	public static void ClearFlyData( ACT_CHARA_TYPE owner_type , int owner_idx )
	{
		// Ends only this owner's active slots whose mot_state is not ACT_FLY_MOT_ALL_OK. Because
		// StartFly sets that value, this catches projectiles still waiting from a SetFlyData call
		// that passed another mot_state.
		for ( int i = 0 ; i < ACT_FLY_COUNT_MAX ; i++ ) {
			if ( (int)m_fly_data[ i ].flag != (int)ACT_FLY_FLAG.NONE && m_fly_data[ i ].owner_type == owner_type && m_fly_data[ i ].owner_idx == owner_idx && m_fly_data[ i ].mot_state != ACT_FLY_MOT_ALL_OK ) {
				SetHitEnd( i );
			}
		}
	}


	//==========================================================================
	// 飛び道具の移動量と回転量を求める関数
	//==========================================================================
	public static void CalcFlySpeed( int idx )
	{
		// Steers and accelerates one flying projectile. Horizontal homing turns rot_y toward the
		// target's m_kosi_pos by at most ho_kaku degrees per turn, and vertical homing bends
		// speed.y by at most ho_kaku_y per turn. Each turn is followed by a pause of ho_frame or
		// ho_frame_y frames. Without homing, ax/az are added to speed each call and ay pulls
		// speed.y down.
		ActAttackFlyData at_fly		= GetActAttackFlyData( m_fly_data[idx].owner_type , m_fly_data[idx].fly_id );

		// 飛び道具計算処理
		float move_rot_y = m_fly_data[ idx ].rot_y;				// プレイヤーの横回転を移動方向ベクトルにして書き換える
		float speed_add_add = 0.0f;								// 縦方向の回転角度

		int homing_flag = 0;
		Vector3 rot_pre = Vector3.zero;
		Vector3 prd = Vector3.zero;
		// rot_pre is the heading of rot_y on the ground plane, not the actual velocity. prd is the
		// velocity projected into a (horizontal length, height) plane for the vertical turn.
		float sin_pre = ActDef.ActSin( ActDef.DEGtoRAD( move_rot_y ) );
		float cos_pre = ActDef.ActCos( ActDef.DEGtoRAD( move_rot_y ) );
		rot_pre.Set( sin_pre , 0.0f , cos_pre );

		float speed_y_abs = m_fly_data[ idx ].speed.magnitude;
		Vector3 speed_y_vec = m_fly_data[ idx ].speed;
		speed_y_vec.y = 0.0f;
		float  speed_y_len = speed_y_vec.magnitude;
		prd.Set( speed_y_len , m_fly_data[ idx ].speed.y , 0.0f );

		//「移動を開始する前にUpdateが走り切ってしまい、存在しないタゲを見に行く」場合の対応。
		CActCharaBase tgt_chara = null;

		// 飛び道具発射元の座標、ターゲットの座標を取得
		if ( m_fly_data[ idx ].tgt_chara_idx != -1 ) {
			// A target index of -1 leaves tgt_chara null, so both homing turns are skipped while
			// their timers still reset.
			switch ( m_fly_data[ idx ].tgt_chara_type ) {
				case ACT_CHARA_TYPE.PLAYER:		tgt_chara = ActMain.m_player[ m_fly_data[ idx ].tgt_chara_idx ];		break;
				case ACT_CHARA_TYPE.ENEMY:		tgt_chara = ActMain.m_enemy[ m_fly_data[ idx ].tgt_chara_idx ];			break;
				case ACT_CHARA_TYPE.ENEMY_BOSS:	tgt_chara = ActMain.m_boss[ m_fly_data[ idx ].tgt_chara_idx ];			break;
				default: ActDef.DEBUG_BREAK(); break;
			}
		}

		//横回転
		if ( at_fly.ho_wait > 0 ) {
			// ho_wait above 0 enables horizontal homing. homing_wait delays the first turn, then
			// homing_time spaces out later turns.
			if ( m_fly_data[ idx ].homing_wait > 0 ) {		//誘導が始まるまでの時間
				m_fly_data[ idx ].homing_wait -= Time.deltaTime * 30f;
			}else
			if ( m_fly_data[ idx ].homing_time > 0 ) {
				m_fly_data[ idx ].homing_time -= Time.deltaTime * 30f;
			}else{
				// 角度を調整
				if ( tgt_chara != null && tgt_chara.IsCalc() ) {
					Vector3 pre_d = Vector3.zero;
					pre_d = tgt_chara.m_model.m_kosi_pos - m_fly_data[ idx ].pos;
					pre_d.y = 0;

					//回転
					float tgt_dot = ActDef.Clampf( Vector3.Dot( rot_pre , pre_d ) / ( rot_pre.magnitude * pre_d.magnitude ) , -1.0f , 1.0f );
					// The turn amount is the angle between the heading and the target direction,
					// capped by ho_kaku, and the sign of the cross product's y picks the side.
					// Example: a target 30 degrees off with ho_kaku 10 turns 10 degrees now,
					// leaving the rest for later turns.
					float tgt = ActDef.ActACos( tgt_dot );
					float tgt_kaku = ActDef.RADtoDEG( tgt );
					Vector3 prod = Vector3.Cross( rot_pre , pre_d );
					if ( prod.y > 0 ) {
						move_rot_y += (float)ActDef.Minf( tgt_kaku , at_fly.ho_kaku );
					} else {
						move_rot_y -= (float)ActDef.Minf( tgt_kaku , at_fly.ho_kaku );
					}
				}
				// The timer resets even when no turn happened, so a missing target also waits
				// ho_frame before the next try.
				m_fly_data[idx].homing_time = at_fly.ho_frame;
			}
		}

		//縦回転
		if ( at_fly.ho_wait_y > 0 ) {
			// Vertical homing uses only homing_time_y as its timer in this method.
			if ( m_fly_data[ idx ].homing_time_y > 0 ) {
				m_fly_data[ idx ].homing_time_y -= Time.deltaTime * 30f;
			}else{
				if ( tgt_chara != null && tgt_chara.IsCalc() ) {
					//回転をかける
					homing_flag = 1;
					//どちらの方向に向けて回転するのかをチェック
					Vector3 tgt_d = Vector3.zero;
					tgt_d = tgt_chara.m_model.m_kosi_pos - m_fly_data[ idx ].pos;
					tgt_d.y = 0;
					Vector3 tgt_d2 = Vector3.zero;
					float temp_y = tgt_d.magnitude;
					// tgt_d2 puts the target in the same (horizontal distance, height difference)
					// plane as prd, so the angle between them is the pitch error.
					tgt_d2.Set( temp_y , tgt_chara.m_model.m_kosi_pos.y - m_fly_data[ idx ].pos.y , 0.0f );
					//回転
					float tgt_dot2 = ActDef.Clampf( Vector3.Dot( prd , tgt_d2 ) / ( prd.magnitude * tgt_d2.magnitude ) , -1.0f , 1.0f );
					float tgt2 = ActDef.ActACos( tgt_dot2 );
					float tgt_kaku2 = ActDef.RADtoDEG( tgt2 );
					// speed_add_add starts at zero and is then moved by at most ho_kaku_y
					// toward the target pitch.
					speed_add_add = 0.0f;

					Vector3 prod = Vector3.Cross( prd , tgt_d2 );
					// Positive z means the target lies above the velocity line. speed_add_add then
					// goes negative, and tmp_sin -= |speed| * sin(negative) raises speed.y.
					// Example: |speed| 10 and a 5 degree cap raise speed.y by about 0.87.
					if ( prod.z > 0.0f ) {
						speed_add_add -= ActDef.Minf( tgt_kaku2 , at_fly.ho_kaku_y );
					} else {
						speed_add_add += ActDef.Minf( tgt_kaku2 , at_fly.ho_kaku_y );
					}
				}
				m_fly_data[idx].homing_time_y = at_fly.ho_frame_y;
			}
		}

		// 計算
		Vector3 tmp_speed			= Vector3.zero;
		float sin					= ActDef.ActSin( ActDef.DEGtoRAD( move_rot_y ) );
		float cos					= ActDef.ActCos( ActDef.DEGtoRAD( move_rot_y ) );

		// speed_s and speed_r are the data's forward and side speeds. With ho_kaku above 0, they
		// rebuild the horizontal speed each call along move_rot_y, keeping its size constant.
		// Without it, ax and az are added once per call, not scaled by deltaTime.
		float speed_s				= at_fly.tate + ActMain.DBGPRM.FLY_ADD_TATE;
		float speed_r				= at_fly.yoko + ActMain.DBGPRM.FLY_ADD_YOKO;

		float sin_y					= ActDef.ActSin( ActDef.DEGtoRAD( speed_add_add ) );
		float tmp_sin				= m_fly_data[ idx ].speed.y;

		if ( homing_flag == 1 ) {				//目標に向かって回転
			tmp_sin -= speed_y_abs * sin_y;
		}

		// 横回転あるかどうか
		if ( at_fly.ho_kaku > 0 ) {
			//ホーミング
			tmp_speed.x				= ( speed_s * sin ) + ( speed_r * cos );
			tmp_speed.z				= ( speed_s * cos ) - ( speed_r * sin );
		}else {
			//加速
			tmp_speed.x				= m_fly_data[ idx ].speed.x + at_fly.ax + ActMain.DBGPRM.FLY_ADD_AX;
			tmp_speed.z				= m_fly_data[ idx ].speed.z + at_fly.az + ActMain.DBGPRM.FLY_ADD_AZ;
		}

		// 縦回転あるかどうか
		if ( at_fly.ho_kaku_y > 0 ) {
			//ホーミング
			tmp_speed.y = tmp_sin;
		} else {
			//加速
			tmp_speed.y = m_fly_data[ idx ].speed.y - ( at_fly.ay + ActMain.DBGPRM.FLY_ADD_AY ) * Time.deltaTime * 30f;
		}
		// Vertically, with ho_kaku_y above 0, speed.y changes only on homing turns and no gravity
		// applies; otherwise ay is subtracted, scaled by frame time. Writing rot_y back makes the
		// next model yaw and rot_pre use the new heading.
		m_fly_data[ idx ].speed = tmp_speed;
		m_fly_data[ idx ].rot_y = move_rot_y;
		return;
	}
}
