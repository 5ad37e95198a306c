/*
 * Queues outgoing game events as packed bytes, hands them to NetActMng once per call of Exec, and
 * turns received byte blocks back into typed events routed to players, enemies and bosses held by
 * ActMain. Each record is an ActEventBase header in its marshalled unmanaged layout, followed at
 * once by a payload whose length s_act_event_size_tbl gives for the header's id, so sender and
 * receiver must agree on that table. PushEvent appends records to m_event_buf. Exec then runs
 * NetActMng.Exec, ExecSendEvent and ExecRecvEvent in that order, flushing the send queue and
 * draining every received block through ExecEvent. Create must run before Init, PushEvent, the
 * clear methods or ExecEvent, because they index the arrays it allocates, and Release leaves them
 * null. When act_load_param.no_server_mode is true nothing is sent or received, and queued events
 * are just cleared.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Every member is static, so the process has exactly one send queue and one receive buffer, shared
/// by all callers.
/// </summary>
public class CActEventMgr
{
    public static bool ACT_EVENT_LOG = false;

    /// <summary>
    /// Capacity in bytes of both buffers. Create allocates from it, and Init and the clear loops
    /// walk exactly this many bytes, so changing it after Create leaves the arrays and the loops
    /// disagreeing. It must stay within ushort range because both byte indexes are ushort.
    /// </summary>
    public static ushort ACT_EVENT_BUF_SIZE = 10240;
    /// <summary>
    /// Unmanaged size of the ActEventBase header, computed once by Marshal.SizeOf. Every record in
    /// both buffers starts with exactly this many header bytes, written with StructureToPtr and
    /// read back with PtrToStructure.
    /// </summary>
    public static ushort ACT_EVENT_BASE_SIZE = (ushort)Marshal.SizeOf(typeof(ActEventBase));

    /// <summary>
    /// Write cursor into m_event_buf, and also the number of bytes ExecSendEvent hands to
    /// NetActMng. It only grows in PushEvent and returns to 0 in ClearAllEvent and Init.
    /// </summary>
    public static ushort m_event_buf_idx = 0;
    /// <summary>
    /// Outgoing records packed back to back, with no padding or record count; a reader finds the
    /// boundaries only from each header's id.
    /// </summary>
    public static byte[] m_event_buf;

    /// <summary>
    /// Number of valid bytes in m_event_buf_recv. NetActMng.RecvData sets it through its ref
    /// argument, and ClearAllRecvEvent resets it to 0 after each ExecEvent pass.
    /// </summary>
    public static ushort m_event_buf_recv_idx = 0;
    /// <summary>
    /// Holds one received block at a time; ExecEvent parses it from offset 0 up to
    /// m_event_buf_recv_idx.
    /// </summary>
    public static byte[] m_event_buf_recv;


    /// <summary>
    /// Largest value of m_event_buf_idx seen at flush time. Only ExecSendEvent raises it and only
    /// Init resets it.
    /// </summary>
    public static int m_event_buf_use_max = 0;
    /// <summary>
    /// Largest number of received blocks processed in a single ExecRecvEvent call; reset by Init.
    /// </summary>
    public static int m_event_one_pop_max = 0;

    /// <summary>
    /// Payload size in bytes for each event, indexed by the integer value of ACT_EVENT, so entry k
    /// must be the struct of the id whose value is k. Adding an event means inserting its size at
    /// the matching position, or every later record is split at the wrong offset. The header size
    /// is not included. PushEvent and ExecEvent both read this table.
    /// </summary>
    public static int[] s_act_event_size_tbl =
    {
        Marshal.SizeOf(typeof(ActEvent_NONE)),                      // NONE
        Marshal.SizeOf(typeof(ActEvent_SYNC_INIT)),                 // SYNC_INIT
        Marshal.SizeOf(typeof(ActEvent_SYNC_INIT_ALL)),             // SYNC_INIT_ALL
        Marshal.SizeOf(typeof(ActEvent_SYNC_START)),                // SYNC_START
        Marshal.SizeOf(typeof(ActEvent_IDLE)),                      // IDLE
        Marshal.SizeOf(typeof(ActEvent_MOVE)),                      // MOVE
        Marshal.SizeOf(typeof(ActEvent_ATTACK)),                    // ATTACK
        Marshal.SizeOf(typeof(ActEvent_EN_AI)),                     // EN_AI
        Marshal.SizeOf(typeof(ActEvent_DAMAGE)),                    // DAMAGE
        Marshal.SizeOf(typeof(ActEvent_DAMAGE_BOSS)),               // DAMAGE_BOSS
        Marshal.SizeOf(typeof(ActEvent_DEAD)),                      // DEAD
        Marshal.SizeOf(typeof(ActEvent_DEAD_WAIT)),                 // DEAD_WAIT
        Marshal.SizeOf(typeof(ActEvent_ALIVE)),                     // ALIVE
        Marshal.SizeOf(typeof(ActEvent_CHANGE_TGT)),                // CHANGE_TGT
        Marshal.SizeOf(typeof(ActEvent_CHANGE_TGT_YOYAKU)),         // CHANGE_TGT_YOYAKU
        Marshal.SizeOf(typeof(ActEvent_CLEAR_MAHOU)),               // CLEAR_MAHOU
        Marshal.SizeOf(typeof(ActEvent_CLEAR_OK)),                  // CLEAR_OK
        Marshal.SizeOf(typeof(ActEvent_TAKARA_GET)),                // TAKARA_GET
        Marshal.SizeOf(typeof(ActEvent_ATTACK_BOSS)),               // ATTACK_BOSS
        Marshal.SizeOf(typeof(ActEvent_ATTACK_BOSS_SYNC)),          // ATTACK_BOSS_SYNC
        Marshal.SizeOf(typeof(ActEvent_ATTACK_BOSS_SYNC_OK)),       // ATTACK_BOSS_SYNC_OK
        Marshal.SizeOf(typeof(ActEvent_ATTACK_BOSS_SYNC_END_OK)),   // ATTACK_BOSS_SYNC_END_OK
        Marshal.SizeOf(typeof(ActEvent_ATTACK_BOSS_SKIP)),          // ATTACK_BOSS_SKIP
        Marshal.SizeOf(typeof(ActEvent_ATTACK_BOSS_CHECK)),         // ATTACK_BOSS_CHECK
        Marshal.SizeOf(typeof(ActEvent_GMK_SWITCH)),                // GMK_SWITCH
        Marshal.SizeOf(typeof(ActEvent_IKARI)),                     // IKARI
        Marshal.SizeOf(typeof(ActEvent_CHAT)),                      // CHAT
        Marshal.SizeOf(typeof(ActEvent_EXIT)),                      // EXIT
        Marshal.SizeOf(typeof(ActEvent_CONTINUE_FRIEND_SEND)),      // CONTINUE_FRIEND_SEND
        Marshal.SizeOf(typeof(ActEvent_CONTINUE_FRIEND_RECV)),      // CONTINUE_FRIEND_RECV
        Marshal.SizeOf(typeof(ActEvent_HELP_CALL)),                 // HELP_CALL
        Marshal.SizeOf(typeof(ActEvent_COMBO_SKILL)),               // COMBO_SKILL
        Marshal.SizeOf(typeof(ActEvent_FLY_HIT_COUNT)),             // FLY_HIT_COUNT
        Marshal.SizeOf(typeof(ActEvent_DOOR_IN_OPEN)),              // DOOR_IN_OPEN
        Marshal.SizeOf(typeof(ActEvent_SET_POS)),                   // SET_POS
        Marshal.SizeOf(typeof(ActEvent_NEXT_IN)),                   // NEXT_IN
        Marshal.SizeOf(typeof(ActEvent_SKILL_CHANGE)),              // SKILL_CHANGE
        Marshal.SizeOf(typeof(ActEvent_GAME_OVER)),                 // GAME_OVER
        Marshal.SizeOf(typeof(ActEvent_DEBUG_SKILL_CHANGE)),        // DEBUG_SKILL_CHANGE
        Marshal.SizeOf(typeof(ActEvent_HEAL_STONE_GET)),            // HEAL_STONE_GET
        Marshal.SizeOf(typeof(ActEvent_HANYOU)),                    // HANYOU
        Marshal.SizeOf(typeof(ActEvent_RAID_DEAD_OK)),              // RAID_DEAD_OK
        Marshal.SizeOf(typeof(ActEvent_START_TIME)),                // START_TIME
    };


    // 送信バッファ
    public static int m_send_event_buf_idx = 0;
    public static byte[] m_send_event_buf;



    // 生成
    public static void Create()
    {
        // Both arrays get the same capacity, which later loops and bounds checks rely on.
        m_event_buf = new byte[ACT_EVENT_BUF_SIZE];
        m_event_buf_recv = new byte[ACT_EVENT_BUF_SIZE];

        // Init zeroes the new arrays and resets both cursors and both statistics.
        Init();
    }

    // 解放
    public static void Release()
    {
        // Until Create runs again, Init, PushEvent, ExecEvent and the clear methods would
        // dereference these null arrays.
        m_event_buf = null;
        m_event_buf_recv = null;
    }

    // 初期化
    public static void Init()
    {
        // Walks all ACT_EVENT_BUF_SIZE bytes of both arrays, so Init is only valid after Create
        // has allocated them.
        for(int i=0;i<ACT_EVENT_BUF_SIZE;i++)
        {
            m_event_buf[i] = 0;
            m_event_buf_recv[i] = 0;
        }
        // Resetting both cursors discards any queued outgoing events and any unparsed received
        // bytes.
        m_event_buf_idx = 0;
        m_event_buf_recv_idx = 0;

        // The maxima restart here, so they cover only the time since the last Init.
        m_event_buf_use_max = 0;
        m_event_one_pop_max = 0;
    }

    // メイン実行
    public static void Exec()
    {
        // In no-server mode NetActMng is never touched, here or in the send and receive steps.
        // Sending runs before receiving, so events queued before this call leave the queue before
        // any received event is applied in the same call.
        if(ActDef.act_load_param.no_server_mode == false)
        {
            // 通信受信
            NetActMng.Exec();
        }
        

        // イベント発行(送信)
        ExecSendEvent();

        // イベント受信
        ExecRecvEvent();
    }

    // イベント登録
    public static void PushEvent(ActEventBase ev_base,IntPtr ptr_data)
    {
        // The payload length comes from the table by the header's id, so ptr_data must point at
        // unmanaged memory of at least that many bytes, laid out as the matching ActEvent struct.
        // PushEvent copies from it but never frees it, so ownership stays with the caller.
        int event_size = s_act_event_size_tbl[(int)ev_base.id];
        // Header plus payload must end strictly below the capacity, so the last byte is never
        // used, and the sum is computed in int, so it cannot wrap. For example, with an 8-byte
        // header and a 40-byte payload at index 10200, the sum is 10248, which is not below 10240.
        // Such an event goes to the else branch: nothing is written and the index is unchanged.
        if(m_event_buf_idx+ACT_EVENT_BASE_SIZE+event_size < ACT_EVENT_BUF_SIZE)
        {
            // 元になるイベントデータ登録
            IntPtr ptr_base = Marshal.AllocHGlobal((int)ACT_EVENT_BASE_SIZE);
            // The header passes through a temporary unmanaged block because StructureToPtr writes
            // only to unmanaged memory. The finally frees that block even if marshalling or
            // copying throws.
            try
            {
                // fDeleteOld is false because the block is freshly allocated and holds no earlier
                // structure to release.
                Marshal.StructureToPtr(ev_base, ptr_base, false);
                // Copies the header bytes to the current write position; the payload follows
                // directly after them.
                Marshal.Copy(ptr_base, m_event_buf, m_event_buf_idx, ACT_EVENT_BASE_SIZE);
                m_event_buf_idx += ACT_EVENT_BASE_SIZE;
            }
            finally
            {
                if(IntPtr.Zero != ptr_base)
                {
                    Marshal.FreeHGlobal(ptr_base);
                }
            }
            
            // 引数に与えられてデータを登録
            Marshal.Copy(ptr_data,m_event_buf,m_event_buf_idx,event_size);
            // The cast is needed because event_size is int. The bounds check above keeps the new
            // value below ACT_EVENT_BUF_SIZE, and so within ushort range.
            m_event_buf_idx += (ushort)event_size;
        }
        else
        {
            // 溢れそう
			ActDef.DEBUG_BREAK();
        }
    }

    // 全イベント削除
    public static void ClearAllEvent()
    {
        // Zeroes the whole send buffer, not just the used part. ExecSendEvent calls this after
        // every flush.
        for(int i=0;i<ACT_EVENT_BUF_SIZE;i++)
        {
            m_event_buf[i] = 0;
        }
		m_event_buf_idx = 0;
    }

    // 全受信データ削除
    public static void ClearAllRecvEvent()
    {
        // Zeroes the whole receive buffer and resets its length. ExecEvent calls this at the end
        // of every pass, so received bytes never carry over into the next RecvData call.
        for(int i=0;i<ACT_EVENT_BUF_SIZE;i++)
        {
            m_event_buf_recv[i] = 0;
        }
		m_event_buf_recv_idx = 0;
    }

    // イベント発行
    public static void ExecEvent()
    {
        // With nothing received, parsing is skipped, but the buffer is still cleared at the end.
        if(m_event_buf_recv_idx > 0)
        {
            int i=0;
            // Capping at the array length means a reported length larger than the buffer cannot
            // make the reads run past the array.
            int recv_end = Math.Min((int)m_event_buf_recv_idx, m_event_buf_recv.Length);
            // A record is started only when a full header fits before recv_end; leftover bytes
            // shorter than a header are dropped by the clear at the end. Example with an 8-byte
            // header: 30 bytes holding one record with a 20-byte payload take i through 0, 8 and
            // 28, then 28 + 8 exceeds 30, so the loop ends and the last 2 bytes are discarded.
            while(i + ACT_EVENT_BASE_SIZE <= recv_end)
            {
                // This default value is always replaced by the header read below.
                ActEventBase ev_base = new ActEventBase();
                IntPtr ptr_base = Marshal.AllocHGlobal((int)ACT_EVENT_BASE_SIZE);
                try
                {
                    // Copies the header bytes out of the managed buffer into unmanaged memory so
                    // that PtrToStructure can rebuild the header from them.
                    Marshal.Copy(m_event_buf_recv,i,ptr_base,ACT_EVENT_BASE_SIZE);
                    ev_base = (ActEventBase)Marshal.PtrToStructure(ptr_base,typeof(ActEventBase));
                    // i now points at the first payload byte of this record.
                    i += ACT_EVENT_BASE_SIZE;
                }
                finally
                {
                    if(IntPtr.Zero != ptr_base)
                    {
                        Marshal.FreeHGlobal(ptr_base);
                    }
                }

                // 先にイベントサイズ分のデータを取得
                int ev_id = (int)ev_base.id;
                // An id outside the table cannot be sized, so no later record boundary can be
                // found. The break abandons every remaining record, and the whole block is cleared
                // afterwards.
                if(ev_id < 0 || ev_id >= s_act_event_size_tbl.Length)
                {
                    ActDef.DEBUG_BREAK();
                    break;
                }
                // A payload that would run past recv_end means the block is truncated, and parsing
                // stops the same way.
                int event_size = s_act_event_size_tbl[ev_id];
                if(event_size < 0 || i + event_size > recv_end)
                {
                    ActDef.DEBUG_BREAK();
                    break;
                }

                // データ受け取り
                IntPtr ptr_data = Marshal.AllocHGlobal(event_size);
                // Each payload gets its own unmanaged copy so that the handlers can read it with
                // PtrToStructure. Its size matches the table entry for this id, which keeps those
                // reads in bounds.
                Marshal.Copy(m_event_buf_recv,i,ptr_data,event_size);

                // タイプチェック
                switch(ev_base.id)
                {
                    // Each case passes the header and the payload pointer to its handler. An id
                    // with no matching case reaches default, and parsing continues with the next
                    // record in both cases.
                    case ACT_EVENT.NONE:                    ExecEvent_NONE(ev_base,ptr_data);                   break;
                    case ACT_EVENT.SYNC_INIT:               ExecEvent_SYNC_INIT(ev_base,ptr_data);              break;
                    case ACT_EVENT.SYNC_INIT_ALL:           ExecEvent_SYNC_INIT_ALL(ev_base,ptr_data);          break;
                    case ACT_EVENT.SYNC_START:              ExecEvent_SYNC_START(ev_base,ptr_data);             break;
                    case ACT_EVENT.IDLE:                    ExecEvent_IDLE(ev_base,ptr_data);                   break;
                    case ACT_EVENT.MOVE:                    ExecEvent_MOVE(ev_base,ptr_data);                   break;
                    case ACT_EVENT.ATTACK:                  ExecEvent_ATTACK(ev_base,ptr_data);                 break;
                    case ACT_EVENT.EN_AI:                   ExecEvent_EN_AI(ev_base,ptr_data);                  break;
                    case ACT_EVENT.DAMAGE:                  ExecEvent_DAMAGE(ev_base,ptr_data);                 break;
                    case ACT_EVENT.DAMAGE_BOSS:             ExecEvent_DAMAGE_BOSS(ev_base,ptr_data);            break;
                    case ACT_EVENT.DEAD:                    ExecEvent_DEAD(ev_base,ptr_data);                   break;
                    case ACT_EVENT.DEAD_WAIT:               ExecEvent_DEAD_WAIT(ev_base,ptr_data);              break;
                    case ACT_EVENT.ALIVE:                   ExecEvent_ALIVE(ev_base,ptr_data);                  break;
                    case ACT_EVENT.CHANGE_TGT:              ExecEvent_CHANGE_TGT(ev_base,ptr_data);             break;
                    case ACT_EVENT.CHANGE_TGT_YOYAKU:       ExecEvent_CHANGE_TGT_YOYAKU(ev_base,ptr_data);      break;
                    case ACT_EVENT.CLEAR_MAHOU:             ExecEvent_CLEAR_MAHOU(ev_base,ptr_data);            break;
                    case ACT_EVENT.CLEAR_OK:                ExecEvent_CLEAR_OK(ev_base,ptr_data);               break;
                    case ACT_EVENT.TAKARA_GET:              ExecEvent_TAKARA_GET(ev_base,ptr_data);             break;
                    case ACT_EVENT.ATTACK_BOSS:             ExecEvent_ATTACK_BOSS(ev_base,ptr_data);            break;
                    case ACT_EVENT.ATTACK_BOSS_SYNC:        ExecEvent_ATTACK_BOSS_SYNC(ev_base,ptr_data);       break;
                    case ACT_EVENT.ATTACK_BOSS_SYNC_OK:     ExecEvent_ATTACK_BOSS_SYNC_OK(ev_base,ptr_data);    break;
                    case ACT_EVENT.ATTACK_BOSS_SYNC_END_OK: ExecEvent_ATTACK_BOSS_SYNC_END_OK(ev_base,ptr_data);break;
                    case ACT_EVENT.ATTACK_BOSS_SKIP:        ExecEvent_ATTACK_BOSS_SKIP(ev_base,ptr_data);       break;
                    case ACT_EVENT.ATTACK_BOSS_CHECK:       ExecEvent_ATTACK_BOSS_CHECK(ev_base,ptr_data);      break;
                    case ACT_EVENT.GMK_SWITCH:              ExecEvent_GMK_SWITCH(ev_base,ptr_data);             break;
                    case ACT_EVENT.IKARI:                   ExecEvent_IKARI(ev_base,ptr_data);                  break;
                    case ACT_EVENT.CHAT:                    ExecEvent_CHAT(ev_base,ptr_data);                   break;
                    case ACT_EVENT.EXIT:                    ExecEvent_EXIT(ev_base,ptr_data);                   break;
                    case ACT_EVENT.CONTINUE_FRIEND_SEND:    ExecEvent_CONTINUE_FRIEND_SEND(ev_base,ptr_data);   break;
                    case ACT_EVENT.CONTINUE_FRIEND_RECV:    ExecEvent_CONTINUE_FRIEND_RECV(ev_base,ptr_data);   break;
                    case ACT_EVENT.HELP_CALL:               ExecEvent_HELP_CALL(ev_base,ptr_data);              break;
                    case ACT_EVENT.COMBO_SKILL:             ExecEvent_COMBO_SKILL(ev_base,ptr_data);            break;
                    case ACT_EVENT.FLY_HIT_COUNT:           ExecEvent_FLY_HIT_COUNT(ev_base,ptr_data);          break;
                    case ACT_EVENT.DOOR_IN_OPEN:            ExecEvent_DOOR_IN_OPEN(ev_base,ptr_data);           break;
                    case ACT_EVENT.SET_POS:                 ExecEvent_SET_POS(ev_base,ptr_data);                break;
                    case ACT_EVENT.NEXT_IN:                 ExecEvent_NEXT_IN(ev_base,ptr_data);                break;
                    case ACT_EVENT.SKILL_CHANGE:            ExecEvent_SKILL_CHANGE(ev_base,ptr_data);           break;
                    case ACT_EVENT.GAME_OVER:               ExecEvent_GAME_OVER(ev_base,ptr_data);              break;
                    case ACT_EVENT.DEBUG_SKILL_CHANGE:      ExecEvent_DEBUG_SKILL_CHANGE(ev_base,ptr_data);     break;
                    case ACT_EVENT.HEAL_STONE_GET:          ExecEvent_HEAL_STONE_GET(ev_base,ptr_data);         break;
                    case ACT_EVENT.HANYOU:                  ExecEvent_HANYOU(ev_base,ptr_data);                 break;
                    case ACT_EVENT.RAID_DEAD_OK:            ExecEvent_RAID_DEAD_OK(ev_base,ptr_data);           break;
                    case ACT_EVENT.START_TIME:              ExecEvent_START_TIME(ev_base,ptr_data);             break;
                    default:
                        ActDef.DEBUG_BREAK();
                        break;
                }

                // The payload copy is freed right after dispatch, so handlers must not keep
                // ptr_data beyond their own call.
                if(IntPtr.Zero != ptr_data)
                {
                    Marshal.FreeHGlobal(ptr_data);
                }
                // Moves past the payload to where the next header starts.
                i += event_size;
            }
        }

        // Runs even when parsing stopped early, so any bytes after an unreadable record are lost.
        ClearAllRecvEvent();
    }

    // イベント発行(送信)
    public static void ExecSendEvent()
    {
        // When nothing was pushed since the last flush, nothing is sent and the statistics stay as
        // they are.
        if(m_event_buf_idx > 0)
        {
            // In no-server mode the queued bytes are not sent but are still cleared below, so
            // pushed events are neither sent nor applied locally by this class.
            if(ActDef.act_load_param.no_server_mode == false)
            {
                // 送信
                NetActMng.SendData(m_event_buf,m_event_buf_idx,false);
            }

            // バッファ使用量が最大を超えていたら更新
            if(m_event_buf_use_max < m_event_buf_idx)
            {
                // Records the queue size just before it is cleared, which is the most buffer space
                // used in one flush so far.
                m_event_buf_use_max = m_event_buf_idx;
            }

            // 全イベント削除
            ClearAllEvent();
        }
    }

    // イベント発行(受信)
    public static void ExecRecvEvent()
    {
        // Counts how many received blocks this call processes; it stays 0 in no-server mode.
        int recv_count = 0;
        // 受信(上限なしにしておかないと負荷あげた時、後半送信したデータに成長処理をもってかれて、
        //        先攻で送信したデータでの処理ができないので不整合あった時表示が乱れる症状が大量に出る
        if(ActDef.act_load_param.no_server_mode == false)
        {
            // RecvData gets the buffer, its capacity and the current length by reference. Each
            // time it returns a positive value, ExecEvent parses and clears that block before the
            // next call, so every call starts with the length at 0.
            while(NetActMng.RecvData(ref m_event_buf_recv_idx,m_event_buf_recv,ACT_EVENT_BUF_SIZE) > 0)
            {
                // イベント発行
                ExecEvent();

                recv_count ++;
            }
        }

        // 一回の上限更新
        if(m_event_one_pop_max < recv_count)
        {
            // Keeps the highest number of blocks drained in a single call.
            m_event_one_pop_max = recv_count;
        }
    }

    /** イベント送信 */
    public static void SendEvent(ActEventBase ev_base,IntPtr ptr_data)
    {
    }

    /* - - - 各イベントの実行 - - - */
    private static void ExecEvent_NONE(ActEventBase ev_base,IntPtr ptr_data)
    {
        // なにもしない
    }

    /// <summary>
    /// Forwards to ActMain without checking that the sending player exists, unlike most handlers.
    /// SYNC_START does the same.
    /// </summary>
    private static void ExecEvent_SYNC_INIT(ActEventBase ev_base,IntPtr ptr_data)
    {
        // Every handler rebuilds its typed struct from the unmanaged payload copy that ExecEvent
        // made for this record.
        ActEvent_SYNC_INIT ev_dat = (ActEvent_SYNC_INIT)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_SYNC_INIT));

        // イベント受信
        ActMain.RecvSyncInitData(ev_dat);
    }

    private static void ExecEvent_SYNC_INIT_ALL(ActEventBase ev_base, IntPtr ptr_data) {
        //nothing
    }

    private static void ExecEvent_SYNC_START(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_SYNC_START ev_dat = (ActEvent_SYNC_START)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_SYNC_START));

        // イベント受信
        ActMain.RecvSyncStartData(ev_dat);
    }

    /// <summary>
    /// Most handlers first require the sender slot ActMain.m_player[send_player_id] to be non-null
    /// with IsCalc() true. They then pick the target array by chara_type and apply the same check
    /// to the target at chara_idx. IDLE accepts player and enemy targets; any other type, bosses
    /// included, reaches default.
    /// </summary>
    private static void ExecEvent_IDLE(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_IDLE ev_dat = (ActEvent_IDLE)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_IDLE));
        
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            switch(ev_dat.chara_type)
            {
                // chara_idx indexes whichever array chara_type selects, so the same number can
                // name a player, an enemy or a boss depending on that field.
                case ACT_CHARA_TYPE.PLAYER:
                    // プレイヤー
                    if(ActMain.m_player[ev_dat.chara_idx] != null && ActMain.m_player[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_player[ev_dat.chara_idx].Event_IDLE(ev_dat);
                    }
                    break;
                
                case ACT_CHARA_TYPE.ENEMY:
                    // 敵
                    if(ActMain.m_enemy[ev_dat.chara_idx] != null && ActMain.m_enemy[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_enemy[ev_dat.chara_idx].Event_IDLE(ev_dat);
                    }
                    break;

                default:
                    ActDef.DEBUG_BREAK();
                    break;
            }
        }
    }

    /// <summary>
    /// Move events can target players, enemies and bosses.
    /// </summary>
    private static void ExecEvent_MOVE(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_MOVE ev_dat = (ActEvent_MOVE)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_MOVE));

        // The only handler that also checks that the ActMain.m_player array itself is non-null
        // before indexing it.
        if(ActMain.m_player != null)
        {
            if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
            {
                switch(ev_dat.chara_type)
                {
                    case ACT_CHARA_TYPE.PLAYER:
                        // プレイヤー
                        if(ActMain.m_player[ev_dat.chara_idx] != null && ActMain.m_player[ev_dat.chara_idx].IsCalc())
                        {
                            ActMain.m_player[ev_dat.chara_idx].Event_MOVE(ev_dat);
                        }
                        break;
                    
                    case ACT_CHARA_TYPE.ENEMY:
                        // 敵
                        if(ActMain.m_enemy[ev_dat.chara_idx] != null && ActMain.m_enemy[ev_dat.chara_idx].IsCalc())
                        {
                            ActMain.m_enemy[ev_dat.chara_idx].Event_MOVE(ev_dat);
                        }
                        break;
                    
                    case ACT_CHARA_TYPE.ENEMY_BOSS:
                        // 敵ボス
                        if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                        {
                            ActMain.m_boss[ev_dat.chara_idx].Event_MOVE(ev_dat);
                        }
                        break;

                    default:
                        ActDef.DEBUG_BREAK();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Accepts only player and enemy targets.
    /// </summary>
    private static void ExecEvent_ATTACK(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ATTACK ev_dat = (ActEvent_ATTACK)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ATTACK));
        
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            switch(ev_dat.chara_type)
            {
                case ACT_CHARA_TYPE.PLAYER:
                    // プレイヤー
                    if(ActMain.m_player[ev_dat.chara_idx] != null && ActMain.m_player[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_player[ev_dat.chara_idx].Event_ATTACK(ev_dat);
                    }
                    break;
                
                case ACT_CHARA_TYPE.ENEMY:
                    // 敵
                    if(ActMain.m_enemy[ev_dat.chara_idx] != null && ActMain.m_enemy[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_enemy[ev_dat.chara_idx].Event_ATTACK(ev_dat);
                    }
                    break;

                default:
                    ActDef.DEBUG_BREAK();
                    break;
            }
        }
    }

    /// <summary>
    /// Only enemies and bosses accept this event; a player chara_type reaches default.
    /// </summary>
    private static void ExecEvent_EN_AI(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_EN_AI ev_dat = (ActEvent_EN_AI)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_EN_AI));

        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            switch(ev_dat.chara_type)
            {
                case ACT_CHARA_TYPE.ENEMY:
                    // 敵
                    if(ActMain.m_enemy[ev_dat.chara_idx] != null && ActMain.m_enemy[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_enemy[ev_dat.chara_idx].Event_EN_AI(ev_dat);
                    }
                    break;
                
                case ACT_CHARA_TYPE.ENEMY_BOSS:
                    // 敵ボス
                    if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_boss[ev_dat.chara_idx].Event_EN_AI(ev_dat);
                    }
                    break;

                default:
                    ActDef.DEBUG_BREAK();
                    break;
            }
        }
    }

    /// <summary>
    /// Player targets receive the header along with the payload. Enemy targets receive both plus a
    /// constant false argument.
    /// </summary>
    private static void ExecEvent_DAMAGE(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_DAMAGE ev_dat = (ActEvent_DAMAGE)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_DAMAGE));
        
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            switch (ev_dat.chara_type)
            {
                case ACT_CHARA_TYPE.PLAYER:
                    // プレイヤー
                    if (ActMain.m_player[ev_dat.chara_idx] != null && ActMain.m_player[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_player[ev_dat.chara_idx].Event_DAMAGE(ev_base,ev_dat);
                    }
                    break;

                case ACT_CHARA_TYPE.ENEMY:
                    // 敵
                    if (ActMain.m_enemy[ev_dat.chara_idx] != null && ActMain.m_enemy[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_enemy[ev_dat.chara_idx].Event_DAMAGE(ev_base,ev_dat, false);
                    }
                    break;

                default:
                    ActDef.DEBUG_BREAK();
                    break;
            }
        }
    }

    /// <summary>
    /// There is no chara_type switch here: chara_idx is always used as a boss index.
    /// </summary>
    private static void ExecEvent_DAMAGE_BOSS(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_DAMAGE_BOSS ev_dat = (ActEvent_DAMAGE_BOSS)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_DAMAGE_BOSS));
        
        // プレイヤー？
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            // ボス
            if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
            {
                ActMain.m_boss[ev_dat.chara_idx].Event_DAMAGE_BOSS(ev_base,ev_dat);
            }
        }
    }

    /// <summary>
    /// Accepts only player targets.
    /// </summary>
    private static void ExecEvent_DEAD_WAIT(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_DEAD_WAIT ev_dat = (ActEvent_DEAD_WAIT)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_DEAD_WAIT));
        
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            switch(ev_dat.chara_type)
            {
                case ACT_CHARA_TYPE.PLAYER:
                    // プレイヤー
                    if(ActMain.m_player[ev_dat.chara_idx] != null && ActMain.m_player[ev_dat.chara_idx].IsCalc())
                    {
                        ActMain.m_player[ev_dat.chara_idx].Event_DEAD_WAIT(ev_dat);
                    }
                    break;

                default:
                    ActDef.DEBUG_BREAK();
                    break;
            }
        }
    }

    /// <summary>
    /// Forwarded to ActMain with no sender or target check, so it is applied even when the sender's
    /// player slot is empty.
    /// </summary>
    private static void ExecEvent_ALIVE(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ALIVE ev_dat = (ActEvent_ALIVE)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ALIVE));

        // プレイヤー生成
        ActMain.Event_ALIVE(ev_base,ev_dat);
    }

    /// <summary>
    /// The sender passes if either IsCalc or IsCalc_dead_wait is true, a wider gate than the
    /// IsCalc-only handlers above.
    /// </summary>
    private static void ExecEvent_DEAD(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_DEAD ev_dat = (ActEvent_DEAD)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_DEAD));

        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                switch(ev_dat.chara_type)
                {
                    // A player target must pass IsCalc_dead_wait rather than IsCalc, unlike enemy
                    // and boss targets.
                    case ACT_CHARA_TYPE.PLAYER:
                        // プレイヤー
                        if(ActMain.m_player[ev_dat.chara_idx] != null && ActMain.m_player[ev_dat.chara_idx].IsCalc_dead_wait())
                        {
                            ActMain.m_player[ev_dat.chara_idx].Event_DEAD(ev_dat);
                        }
                        break;
                    
                    case ACT_CHARA_TYPE.ENEMY:
                        // 敵
                        if(ActMain.m_enemy[ev_dat.chara_idx] != null && ActMain.m_enemy[ev_dat.chara_idx].IsCalc())
                        {
                            ActMain.m_enemy[ev_dat.chara_idx].Event_DEAD(ev_dat);
                        }
                        break;
                    
                    // On top of the usual checks, a boss is skipped while its m_motion_state
                    // equals 105.
                    case ACT_CHARA_TYPE.ENEMY_BOSS:
                        // 敵ボス
                        if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc() && ActMain.m_boss[ev_dat.chara_idx].m_motion_state != 105)
                        {
                            ActMain.m_boss[ev_dat.chara_idx].Event_DEAD(ev_dat);
                        }
                        break;

                    default:
                        ActDef.DEBUG_BREAK();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Only enemies and bosses change target, and the sender may be in either accepted state.
    /// </summary>
    private static void ExecEvent_CHANGE_TGT(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_CHANGE_TGT ev_dat = (ActEvent_CHANGE_TGT)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_CHANGE_TGT));

        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                switch(ev_dat.chara_type)
                {
                    case ACT_CHARA_TYPE.ENEMY:
                        // 敵
                        if(ActMain.m_enemy[ev_dat.chara_idx] != null && ActMain.m_enemy[ev_dat.chara_idx].IsCalc())
                        {
                            ActMain.m_enemy[ev_dat.chara_idx].Event_CHANGE_TGT(ev_dat);
                        }
                        break;

                    case ACT_CHARA_TYPE.ENEMY_BOSS:
                        // 敵ボス
                        if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                        {
                            ActMain.m_boss[ev_dat.chara_idx].Event_CHANGE_TGT(ev_dat);
                        }
                        break;

                    default:
                        ActDef.DEBUG_BREAK();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Accepts only bosses; any other chara_type reaches default.
    /// </summary>
    private static void ExecEvent_CHANGE_TGT_YOYAKU(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_CHANGE_TGT_YOYAKU ev_dat = (ActEvent_CHANGE_TGT_YOYAKU)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_CHANGE_TGT_YOYAKU));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait())
            {
                switch(ev_dat.chara_type)
                {
                    case ACT_CHARA_TYPE.ENEMY_BOSS:
                        // 敵ボス
                        if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                        {
                            ActMain.m_boss[ev_dat.chara_idx].Event_CHANGE_TGT_YOYAKU(ev_dat);
                        }
                        break;

                    default:
                        ActDef.DEBUG_BREAK();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The payload has no target looked up here: once the sender passes IsCalc, it goes straight to
    /// ActMain.Event_IKARI_ALL.
    /// </summary>
    private static void ExecEvent_IKARI(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_IKARI ev_dat = (ActEvent_IKARI)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_IKARI));

        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            ActMain.Event_IKARI_ALL(ev_dat);
        }
    }

    private static void ExecEvent_CLEAR_MAHOU(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActDef.DEBUG_BREAK();
    }

    private static void ExecEvent_CLEAR_OK(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActDef.DEBUG_BREAK();
    }

    /// <summary>
    /// Once the sender passes IsCalc, the header and payload are forwarded to ActMain. No target is
    /// looked up here, and HEAL_STONE_GET works the same way.
    /// </summary>
    private static void ExecEvent_TAKARA_GET(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_TAKARA_GET ev_dat = (ActEvent_TAKARA_GET)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_TAKARA_GET));
        
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            ActMain.Event_TAKARA_GET(ev_base,ev_dat);
        }
    }

    private static void ExecEvent_HEAL_STONE_GET(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_HEAL_STONE_GET ev_dat = (ActEvent_HEAL_STONE_GET)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_HEAL_STONE_GET));
        
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            ActMain.Event_HEAL_STONE_GET(ev_base,ev_dat);
        }
    }
    

    /// <summary>
    /// Boss attack events use chara_idx directly as a boss index, with no chara_type switch, and
    /// accept a sender in either state.
    /// </summary>
    private static void ExecEvent_ATTACK_BOSS(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ATTACK_BOSS ev_dat = (ActEvent_ATTACK_BOSS)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ATTACK_BOSS));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait())
            {
                if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                {
                    ActMain.m_boss[ev_dat.chara_idx].Event_ATTACK_BOSS(ev_dat);
                }
            }
        }
    }

    /// <summary>
    /// SYNC, SYNC_OK and SYNC_END_OK share this shape, and they also pass the header on to the
    /// boss.
    /// </summary>
    private static void ExecEvent_ATTACK_BOSS_SYNC(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ATTACK_BOSS_SYNC ev_dat = (ActEvent_ATTACK_BOSS_SYNC)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ATTACK_BOSS_SYNC));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                {
                    ActMain.m_boss[ev_dat.chara_idx].Event_ATTACK_BOSS_SYNC(ev_base,ev_dat);
                }
            }
        }
    }

    private static void ExecEvent_ATTACK_BOSS_SYNC_OK(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ATTACK_BOSS_SYNC_OK ev_dat = (ActEvent_ATTACK_BOSS_SYNC_OK)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ATTACK_BOSS_SYNC_OK));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                {
                    ActMain.m_boss[ev_dat.chara_idx].Event_ATTACK_BOSS_SYNC_OK(ev_base,ev_dat);
                }
            }
        }
    }

    private static void ExecEvent_ATTACK_BOSS_SYNC_END_OK(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ATTACK_BOSS_SYNC_END_OK ev_dat = (ActEvent_ATTACK_BOSS_SYNC_END_OK)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ATTACK_BOSS_SYNC_END_OK));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                {
                    ActMain.m_boss[ev_dat.chara_idx].Event_ATTACK_BOSS_SYNC_END_OK(ev_base,ev_dat);
                }
            }
        }
    }

    /// <summary>
    /// This handler and ATTACK_BOSS_CHECK take the boss index from boss_idx rather than chara_idx.
    /// </summary>
    private static void ExecEvent_ATTACK_BOSS_SKIP(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ATTACK_BOSS_SKIP ev_dat = (ActEvent_ATTACK_BOSS_SKIP)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ATTACK_BOSS_SKIP));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                if(ActMain.m_boss[ev_dat.boss_idx] != null && ActMain.m_boss[ev_dat.boss_idx].IsCalc())
                {
                    ActMain.m_boss[ev_dat.boss_idx].Event_ATTACK_BOSS_SKIP(ev_base,ev_dat);
                }
            }
        }
    }

    private static void ExecEvent_ATTACK_BOSS_CHECK(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_ATTACK_BOSS_CHECK ev_dat = (ActEvent_ATTACK_BOSS_CHECK)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_ATTACK_BOSS_CHECK));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                if(ActMain.m_boss[ev_dat.boss_idx] != null && ActMain.m_boss[ev_dat.boss_idx].IsCalc())
                {
                    ActMain.m_boss[ev_dat.boss_idx].Event_ATTACK_BOSS_CHECK(ev_base,ev_dat);
                }
            }
        }
    }

    private static void ExecEvent_GMK_SWITCH(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActDef.DEBUG_BREAK();
    }

    /// <summary>
    /// Chat is forwarded to ActMain with the header once the sender is in either accepted state.
    /// </summary>
    private static void ExecEvent_CHAT(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_CHAT ev_dat = (ActEvent_CHAT)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_CHAT));

        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                // チャット
                ActMain.Event_CHAT(ev_base,ev_dat);
            }
        }
    }

    /// <summary>
    /// The target at player_idx is only checked for null, not for IsCalc, so it receives Event_EXIT
    /// in any state.
    /// </summary>
    private static void ExecEvent_EXIT(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_EXIT ev_dat = (ActEvent_EXIT)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_EXIT));

        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                if(ActMain.m_player[ev_dat.player_idx] != null)
                {
                    ActMain.m_player[ev_dat.player_idx].Event_EXIT();
                }
            }
        }
    }

    /// <summary>
    /// Both CONTINUE_FRIEND handlers forward the header and payload to ActMain once the sender is
    /// in either accepted state.
    /// </summary>
    private static void ExecEvent_CONTINUE_FRIEND_SEND(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_CONTINUE_FRIEND_SEND ev_dat = (ActEvent_CONTINUE_FRIEND_SEND)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_CONTINUE_FRIEND_SEND));

        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                // つづけて予約受信
                ActMain.Event_CONTINUE_FRIEND_SEND(ev_base,ev_dat);
            }
        }
    }

    private static void ExecEvent_CONTINUE_FRIEND_RECV(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_CONTINUE_FRIEND_RECV ev_dat = (ActEvent_CONTINUE_FRIEND_RECV)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_CONTINUE_FRIEND_RECV));

        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                // つづけて予約受信
                ActMain.Event_CONTINUE_FRIEND_RECV(ev_base,ev_dat);
            }
        }
    }

    private static void ExecEvent_HELP_CALL(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActDef.DEBUG_BREAK();
    }

    private static void ExecEvent_COMBO_SKILL(ActEventBase ev_base,IntPtr ptr_data)
    {
    }

    /// <summary>
    /// Routed to CActFlyManager rather than ActMain, once the sender is in either accepted state.
    /// </summary>
    private static void ExecEvent_FLY_HIT_COUNT(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_FLY_HIT_COUNT ev_dat = (ActEvent_FLY_HIT_COUNT)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_FLY_HIT_COUNT));

        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                CActFlyManager.Event_FLY_HIT_COUNT(ev_base,ev_dat);
            }
        }
    }

    /// <summary>
    /// This handler, like SET_POS, NEXT_IN, GAME_OVER, DEBUG_SKILL_CHANGE and HANYOU, forwards to
    /// ActMain with no sender check.
    /// </summary>
    private static void ExecEvent_DOOR_IN_OPEN(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_DOOR_IN_OPEN ev_dat = (ActEvent_DOOR_IN_OPEN)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_DOOR_IN_OPEN));
        
        ActMain.Event_DOOR_IN_OPEN(ev_base,ev_dat);
    }

    private static void ExecEvent_SET_POS(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_SET_POS ev_dat = (ActEvent_SET_POS)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_SET_POS));
        
        ActMain.Event_SET_POS(ev_base,ev_dat);
    }

    private static void ExecEvent_NEXT_IN(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_NEXT_IN ev_dat = (ActEvent_NEXT_IN)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_NEXT_IN));
        
        ActMain.Event_NEXT_IN(ev_base,ev_dat);
    }

    /// <summary>
    /// Applies to the sending player itself, found through send_player_id, rather than to a target
    /// index.
    /// </summary>
    private static void ExecEvent_SKILL_CHANGE(ActEventBase ev_base, IntPtr ptr_data)
    {
        ActEvent_SKILL_CHANGE ev_dat = (ActEvent_SKILL_CHANGE)Marshal.PtrToStructure(ptr_data, typeof(ActEvent_SKILL_CHANGE));

        // プレイヤーに設定
        if(ActMain.m_player[ev_base.send_player_id] != null && ActMain.m_player[ev_base.send_player_id].IsCalc())
        {
            ActMain.m_player[ev_base.send_player_id].Event_SKILL_CHANGE(ev_base,ev_dat);
        }
    }

    private static void ExecEvent_GAME_OVER(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_GAME_OVER ev_dat = (ActEvent_GAME_OVER)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_GAME_OVER));
        
        ActMain.Event_GAME_OVER(ev_base,ev_dat);
    }
    
    private static void ExecEvent_DEBUG_SKILL_CHANGE(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_DEBUG_SKILL_CHANGE ev_dat = (ActEvent_DEBUG_SKILL_CHANGE)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_DEBUG_SKILL_CHANGE));
        
        ActMain.Event_DEBUG_SKILL_CHANGE(ev_base,ev_dat);
    }

    private static void ExecEvent_HANYOU(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_HANYOU ev_dat = (ActEvent_HANYOU)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_HANYOU));
        
        ActMain.Event_HANYOU(ev_base,ev_dat);
    }

    /// <summary>
    /// Same gate as the boss attack handlers, with the boss taken from chara_idx.
    /// </summary>
    private static void ExecEvent_RAID_DEAD_OK(ActEventBase ev_base,IntPtr ptr_data)
    {
        ActEvent_RAID_DEAD_OK ev_dat = (ActEvent_RAID_DEAD_OK)Marshal.PtrToStructure(ptr_data,typeof(ActEvent_RAID_DEAD_OK));
        
        if(ActMain.m_player[ev_base.send_player_id] != null)
        {
            if(ActMain.m_player[ev_base.send_player_id].IsCalc() || ActMain.m_player[ev_base.send_player_id].IsCalc_dead_wait()) {
                if(ActMain.m_boss[ev_dat.chara_idx] != null && ActMain.m_boss[ev_dat.chara_idx].IsCalc())
                {
                    ActMain.m_boss[ev_dat.chara_idx].Event_RAID_DEAD_OK(ev_base,ev_dat);
                }
            }
        }
    }


	private static void ExecEvent_START_TIME(ActEventBase ev_base,IntPtr ptr_data)
    {
    }
}
