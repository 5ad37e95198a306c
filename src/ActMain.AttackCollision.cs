/*
 * Resolves melee and projectile hits for the ActMain partial class. For each active attack it
 * builds a world hit centre, tests it against target volumes with CActCharaBase.CalcAttackColi,
 * and on contact asks the target's IsDamage before applying SetDamage and then the attacker's
 * SetHit. Characters read their attacks from per-slot getters, place the centre with a bone pose
 * times a table offset, and store it in m_hit_coli_pos. Projectiles come from the shared
 * CActFlyManager.m_fly_data table and use their stored position and yaw. Each accepted projectile
 * hit, and each projectile-versus-projectile contact, pushes a FLY_HIT_COUNT event through
 * CActEventMgr and applies the same event locally.
 */
using UnityEngine;

public partial class ActMain : MonoBehaviour
{
    /// <summary>
    /// Runs once per frame and resolves every active attack volume against its targets in a fixed
    /// order: player attacks, then enemy attacks, then boss attacks, then projectiles. Damage and
    /// hit reactions applied by an earlier section are visible to later sections in the same frame,
    /// because IsCalc, IsDamage and m_hp are read again each time.
    /// </summary>
    private void AttackCollision()
    {
        // player_idx is both the m_player slot and the source id handed to each target's IsDamage
        // and SetDamage. SetHit is always called back on m_player[player_idx], so the attacker and
        // the credited source are the same slot.
        for (int player_idx = 0; player_idx < ActDef.ACT_PLAYER_MAX; player_idx++)
        {
            // The null test comes first, so IsCalc is never called on an empty slot. A player that
            // fails IsCalc has none of its attack slots read this frame.
            if (m_player[player_idx] != null && m_player[player_idx].IsCalc())
            {
                // Only the local player and players flagged as ghost have their melee attacks
                // resolved on this machine. Any other player's attacks are left alone here, so the
                // same hit is not applied twice in a networked session.
                if ((player_idx == ActDef.m_self_id || ActDef.act_load_param.player[player_idx].ghost))
                {
                    // Each character can hold up to ACT_ATTACK_JOB_SET_COUNT_MAX attack slots at
                    // once. An empty slot comes back as null and is skipped.
                    for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
                    {
                        ActAttackData attack;
                        // attack is passed by ref, so it is cleared to null before each query. The
                        // null test below then treats slot j as empty whenever the getter leaves
                        // it unassigned or sets it to null.
                        attack = null;
                        // The same slot index j is used again for GetPlayerActAttackPlayerId(j)
                        // and m_attack_uniq_set[j]. The attack data, the attack id and the unique
                        // id sent to targets therefore all describe one slot.
                        m_player[player_idx].GetPlayerActAttackPlayerData(ref attack, j);
                        if (attack != null)
                        {
                            // An attack carries four hit entries. Any entry whose hit data lookup
                            // returns null is skipped, so unused entries cost nothing.
                            for (int hit_idx = 0; hit_idx < 4; hit_idx++)
                            {
                                ACT_ATTACK_PL_HIT hit;
                                // attack.hit stores raw entry values. This one is cast to the
                                // player hit enum for the table lookup and is also the value later
                                // passed to SetDamage as hit, so the target receives the same
                                // entry that was tested.
                                hit = (ACT_ATTACK_PL_HIT)attack.hit[hit_idx];
                                ActAttackHitData hit_data;
                                // Player hit entries come from the player hit table in
                                // ActLoadData. Enemy and boss attacks below use their own tables,
                                // so the same raw entry value selects different data in each
                                // section.
                                hit_data = ActLoadData.GetActAttackPlayerHitData(hit);
                                if (hit_data != null)
                                {
                                    // hit_frame is read once per hit entry, before any target is
                                    // tested. Every target of this entry is therefore judged
                                    // against the same motion frame, even if a SetDamage or SetHit
                                    // call in between changes the attacker's motion.
                                    float hit_frame;
                                    // The current motion frame is passed to CalcAttackColi
                                    // together with hit_data, so the same attack volume can hit on
                                    // some frames and not on others.
                                    hit_frame = m_player[player_idx].m_model.GetMotionFrame();
                                    Vector3 node_pos;
                                    // node_pos is the current world position of the bone named by
                                    // hit_data.node and becomes the translation of pose_mtx below.
                                    // With a zero offset, the hit centre is exactly this point.
                                    node_pos = m_player[player_idx].GetNodePos(hit_data.node);
                                    Vector3 ofs_pos;
                                    ofs_pos = Vector3.zero;
                                    // The DBGPRM offsets are added to every table offset, in every
                                    // section that builds a hit volume, so all hit volumes shift
                                    // together.
                                    ofs_pos.Set(hit_data.off_x + DBGPRM.HIT_ADD_OFS_X, hit_data.off_y + DBGPRM.HIT_ADD_OFS_Y, hit_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                                    float rot_y;
                                    // rot_y starts as the attacker's yaw and is what SetDamage
                                    // receives as the reaction direction. It plays no part in
                                    // building the hit volume, which takes its rotation from
                                    // node_quat.
                                    rot_y = m_player[player_idx].m_rot_y;
                                    // A hit attached to the COLLI node uses yaw 0 instead of the
                                    // character's facing. This is only the default for the
                                    // hit-reaction direction; it does not change the hit volume,
                                    // which is built from the node rotation.
                                    if ((int)hit_data.node == (int)ACT_NODE_NAME.COLLI)
                                    {
                                        rot_y = 0.0f;
                                    }
                                    Quaternion node_quat;
                                    // node_quat is the bone's full orientation, so the table
                                    // offset follows the bone's pitch and roll as well as its yaw
                                    // when it is turned into world space.
                                    node_quat = m_player[player_idx].GetNodeRotation(hit_data.node);
                                    Matrix4x4 pose_mtx;
                                    pose_mtx = Matrix4x4.identity;
                                    Matrix4x4 ofs_mtx;
                                    ofs_mtx = Matrix4x4.identity;
                                    Matrix4x4 mtx;
                                    // ofs_mtx is a pure translation by the combined table and
                                    // DBGPRM offset, with no rotation and unit scale. SetTRS
                                    // overwrites the identity assigned above.
                                    ofs_mtx.SetTRS(ofs_pos, Quaternion.identity, Vector3.one);
                                    // pose_mtx is the bone's world transform: translation
                                    // node_pos, rotation node_quat, scale one.
                                    pose_mtx.SetTRS(node_pos, node_quat, Vector3.one);
                                    // The node pose is applied after the offset, so the table
                                    // offset is in the node's local space and rotates with the
                                    // bone. For example, offset (0,0,1) on a node turned 90° about
                                    // Y ends up one unit along world +X from the node.
                                    mtx = pose_mtx * ofs_mtx;
                                    // The world hit centre is stored on the attacker, not in a
                                    // local. The LOCK_PLAYER and LOCK_ENEMY branches below
                                    // overwrite it with a target's position.
                                    m_player[player_idx].m_hit_coli_pos = (Vector3)mtx.GetColumn(3);
                                    ACT_ATTACK_PL attack_id;
                                    // attack_id is the player attack enum for slot j. It is passed
                                    // together with the slot's unique id to IsDamage and SetDamage
                                    // on every target this entry reaches.
                                    attack_id = m_player[player_idx].GetPlayerActAttackPlayerId(j);
                                    ACT_SKILL_WAKU skill_waku_type;
                                    // All four skill outputs start at their NONE or -1 defaults
                                    // before GetNowSkillInfo fills them through ref. Any value the
                                    // call does not set therefore reads as no skill in the checks
                                    // below.
                                    skill_waku_type = ACT_SKILL_WAKU.NONE;
                                    int buki_type;
                                    buki_type = -1;
                                    ACT_PL_SKILL skill_type;
                                    skill_type = ACT_PL_SKILL.NONE;
                                    ACT_SKILL_STOCK skill_stock_type;
                                    skill_stock_type = ACT_SKILL_STOCK.NONE;
                                    // The skill info comes from the current motion state, so a
                                    // skill modifier only applies while its motion is playing.
                                    m_player[player_idx].GetNowSkillInfo(ref skill_waku_type, ref buki_type, ref skill_type, ref skill_stock_type, (ACT_MOTION_PL_STATE)m_player[player_idx].m_motion_state);
                                    float skill_eff_rate;
                                    // skill_eff_rate is handed to every CalcAttackColi call of
                                    // this hit entry, in every target branch. 1.0 is the neutral
                                    // starting value that the skill check below may replace.
                                    skill_eff_rate = 1.0f;
                                    // The rate changes only when both a skill frame and a stock
                                    // slot are set. In every other case it stays at 1.0.
                                    if ((int)skill_waku_type != (int)ACT_SKILL_WAKU.NONE && skill_stock_type != ACT_SKILL_STOCK.NONE)
                                    {
                                        ActPlayerSkillData skill_data;
                                        // skill_type picks the row in the player skill table. The
                                        // row is used only if it exists and its skill_change_tgt
                                        // is D_CORRECTION.
                                        skill_data = ActLoadData.GetActPlayerSkillData(skill_type);
                                        // m_skill_num_type and m_skill_effect are both indexed by
                                        // skill_stock_type, so the number type and the effect
                                        // value come from the same stocked skill. A RATE_PER_HIT
                                        // number type is required; any other type leaves the rate
                                        // at 1.0 even when the table row matches.
                                        if (skill_data != null && (int)skill_data.skill_change_tgt == (int)ACT_PL_SKILL_CHANGE_TGT.D_CORRECTION && m_player[player_idx].m_skill_num_type[(int)skill_stock_type] == ACT_SKILL_NUM_TYPE.RATE_PER_HIT)
                                        {
                                            // The skill effect value is a percentage. For example,
                                            // an effect of 150 gives a rate of 1.5, which is
                                            // passed to CalcAttackColi.
                                            skill_eff_rate *= m_player[player_idx].m_skill_effect[(int)skill_stock_type] * 0.01f;
                                        }
                                    }
                                    // For player attacks, the target kind decides the scan. ENEMY
                                    // tests enemies and boss parts, and PLAYER tests players.
                                    // LOCK_PLAYER and LOCK_ENEMY first move the hit centre onto a
                                    // camera lock. Any other value tests nothing.
                                    if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.ENEMY)
                                    {
                                        // Enemies are scanned in slot order. With several enemies
                                        // in range, each one that passes IsDamage is damaged by
                                        // the same hit entry in this frame.
                                        for (int enemy_idx = 0; enemy_idx < ActDef.ACT_ENEMY_MAX; enemy_idx++)
                                        {
                                            if (m_enemy[enemy_idx] != null && m_enemy[enemy_idx].IsCalc())
                                            {
                                                Vector3 col_pos;
                                                // A normal enemy's target volume is the point
                                                // m_kosi_pos on its model with radius m_hit_radius.
                                                // No bone offset is applied on the target side.
                                                col_pos = m_enemy[enemy_idx].m_model.m_kosi_pos;
                                                float col_rad;
                                                col_rad = m_enemy[enemy_idx].m_hit_radius;
                                                float col_deg;
                                                // col_deg is reset to 0 for each target before
                                                // CalcAttackColi writes an angle into it through
                                                // ref. The value is read only by the HIT_POS branch
                                                // below.
                                                col_deg = 0.0f;
                                                // The attacker centre is read back from
                                                // m_hit_coli_pos, written above for this same hit
                                                // entry. Moving the centre calculation after this
                                                // call would test against the position left from the
                                                // previous entry or frame.
                                                if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_player[player_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                {
                                                    // IsDamage receives the attack's unique id for this
                                                    // slot. Passing the same unique id on later frames
                                                    // lets the target reject repeat hits from one swing.
                                                    if (m_enemy[enemy_idx].IsDamage(player_idx, m_player[player_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                    {
                                                        // rot_y is overwritten in place and is not reset
                                                        // between targets. After one HIT_POS hit, later
                                                        // targets in the same hit entry start from that
                                                        // angle unless their own hit replaces it.
                                                        if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                        {
                                                            // col_deg is the angle CalcAttackColi produced for
                                                            // this target. It replaces the facing-based rot_y
                                                            // only after IsDamage has accepted the hit, so a
                                                            // rejected repeat hit never changes the direction.
                                                            rot_y = col_deg;
                                                        }
                                                        ACT_DAMAGE_TYPE damage_type;
                                                        damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                        // damage_type goes in as NORMAL and is updated by
                                                        // SetDamage. SetHit is then given the result, so the
                                                        // attacker's reaction can depend on how the target
                                                        // took the hit.
                                                        m_enemy[enemy_idx].SetDamage(ref damage_type, player_idx, attack_id, hit, m_player[player_idx].m_attack_uniq_set[j], rot_y, skill_waku_type, skill_type);
                                                        // The attacker's SetHit receives the struck enemy's
                                                        // slot index, the attack data and the hit entry,
                                                        // along with the damage_type that SetDamage
                                                        // returned.
                                                        m_player[player_idx].SetHit(ACT_CHARA_TYPE.ENEMY, enemy_idx, attack, hit_data, damage_type);
                                                    }
                                                }
                                            }
                                        }
                                        // Bosses are checked part by part. One attack can hit
                                        // several parts of the same boss, and IsDamage decides
                                        // whether each one counts.
                                        for (int boss_idx = 0; boss_idx < ActDef.ACT_ENEMY_BOSS_MAX; boss_idx++)
                                        {
                                            // Bosses live in their own table m_boss and use their
                                            // own count ACT_ENEMY_BOSS_MAX. A boss slot is skipped
                                            // when it is null or when IsCalc is false, as for
                                            // enemies.
                                            if (m_boss[boss_idx] != null && m_boss[boss_idx].IsCalc())
                                            {
                                                // enb_data holds one hit entry per part, each with a
                                                // node and a radius. It is looked up from the boss's
                                                // current job, so the part list follows whatever job
                                                // m_job holds at this moment.
                                                ActEnemyBossData enb_data;
                                                // The boss job is narrowed to short before the enum
                                                // cast, to match the enum's storage type.
                                                enb_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)(short)m_boss[boss_idx].m_job);
                                                // parts_idx runs over every slot up to
                                                // ACT_ENB_PARTS_MAX. The same index selects the node
                                                // and radius here and is passed to SetDamage, so the
                                                // damage goes to the part that was tested.
                                                for (int parts_idx = 0; parts_idx < (int)CActCharaBase.ACT_ENB_PARTS_MAX; parts_idx++)
                                                {
                                                    // A part whose node is NONE is an unused slot in the
                                                    // boss table.
                                                    if ((int)enb_data.hit[parts_idx].node != (int)ACT_NODE_NAME.NONE)
                                                    {
                                                        Vector3 col_pos;
                                                        // The part centre is the node's current world
                                                        // position with no offset, so parts follow the
                                                        // boss's animation frame by frame.
                                                        col_pos = m_boss[boss_idx].GetNodePos(enb_data.hit[parts_idx].node);
                                                        float col_rad;
                                                        // A boss part uses the radius from its table entry,
                                                        // not the boss's m_hit_radius, so parts of one boss
                                                        // can have different sizes.
                                                        col_rad = enb_data.hit[parts_idx].radius;
                                                        float col_deg;
                                                        col_deg = 0.0f;
                                                        // The attacker centre, frame and skill rate are the
                                                        // same as for enemies; only the target centre and
                                                        // radius come from the part.
                                                        if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_player[player_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                        {
                                                            // IsDamage does not receive parts_idx; the part is
                                                            // named only to SetDamage below.
                                                            if (m_boss[boss_idx].IsDamage(player_idx, m_player[player_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                            {
                                                                if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                                {
                                                                    rot_y = col_deg;
                                                                }
                                                                ACT_DAMAGE_TYPE damage_type;
                                                                damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                                // The boss variant of SetDamage adds parts_idx
                                                                // between the reaction yaw and the skill arguments.
                                                                m_boss[boss_idx].SetDamage(ref damage_type, player_idx, attack_id, hit, m_player[player_idx].m_attack_uniq_set[j], rot_y, parts_idx, skill_waku_type, skill_type);
                                                                // Boss hits always report index 0 to SetHit,
                                                                // whichever boss_idx was struck.
                                                                m_player[player_idx].SetHit(ACT_CHARA_TYPE.ENEMY_BOSS, 0, attack, hit_data, damage_type);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.PLAYER)
                                    {
                                        // The loop includes player_idx itself, so the attacker is
                                        // tested against its own body. IsDamage decides whether
                                        // that counts.
                                        for (int coli_target_idx = 0; coli_target_idx < ActDef.ACT_PLAYER_MAX; coli_target_idx++)
                                        {
                                            // Player targets are filtered by null and IsCalc only.
                                            // Unlike attacks that enemies aim at players, no
                                            // local-player, ghost or m_next_in_flag check applies
                                            // here.
                                            if (m_player[coli_target_idx] != null && m_player[coli_target_idx].IsCalc())
                                            {
                                                Vector3 col_pos;
                                                // As for enemies, a player target is the point
                                                // m_kosi_pos with radius m_hit_radius.
                                                col_pos = m_player[coli_target_idx].m_model.m_kosi_pos;
                                                float col_rad;
                                                col_rad = m_player[coli_target_idx].m_hit_radius;
                                                float col_deg;
                                                col_deg = 0.0f;
                                                // The centre is the bone-and-offset point written
                                                // above, since only the LOCK branches move it.
                                                if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_player[player_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                {
                                                    // The target's IsDamage receives the attacker's
                                                    // player_idx and its unique id for slot j, including
                                                    // when the target is the attacker itself.
                                                    if (m_player[coli_target_idx].IsDamage(player_idx, m_player[player_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                    {
                                                        if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                        {
                                                            rot_y = col_deg;
                                                        }
                                                        ACT_DAMAGE_TYPE damage_type;
                                                        damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                        // A player target receives the same SetDamage
                                                        // arguments as an enemy target, skill frame and
                                                        // skill type included.
                                                        m_player[coli_target_idx].SetDamage(ref damage_type, player_idx, attack_id, hit, m_player[player_idx].m_attack_uniq_set[j], rot_y, skill_waku_type, skill_type);
                                                        // The attacker's SetHit is told the target kind
                                                        // PLAYER and the struck player's slot, with the
                                                        // damage_type the target returned.
                                                        m_player[player_idx].SetHit(ACT_CHARA_TYPE.PLAYER, coli_target_idx, attack, hit_data, damage_type);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.LOCK_PLAYER)
                                    {
                                        // LOCK_PLAYER moves the hit centre onto the camera's
                                        // locked player. If there is no valid locked player, it
                                        // falls back to the attacker's own waist position.
                                        bool coli_target_exist;
                                        // coli_target_exist records whether a valid locked player
                                        // was found, and it decides which of the two positions
                                        // below is written.
                                        coli_target_exist = false;
                                        // The lock object must exist and pass IsCalc before
                                        // m_target_chara_idx is read. A missing or inactive lock
                                        // goes straight to the fallback.
                                        if (m_camera.m_target_chara != null && m_camera.m_target_chara.IsCalc())
                                        {
                                            int target_id;
                                            target_id = m_camera.m_target_chara_idx;
                                            // target_id is used to index m_player only after the
                                            // lock type is confirmed to be PLAYER. With another
                                            // lock type, the index would refer to a different
                                            // table.
                                            if ((int)m_camera.m_target_chara_type == (int)ACT_CHARA_TYPE.PLAYER && m_player[target_id] != null && m_player[target_id].IsCalc())
                                            {
                                                coli_target_exist = true;
                                                // The locked player's m_kosi_pos replaces the
                                                // bone-and-offset centre for this hit entry, so the
                                                // table offset and node have no effect on a
                                                // LOCK_PLAYER test.
                                                m_player[player_idx].m_hit_coli_pos = m_player[target_id].m_model.m_kosi_pos;
                                            }
                                        }
                                        if (!coli_target_exist)
                                        {
                                            // This write also replaces the bone-and-offset centre.
                                            // In both cases, a LOCK_PLAYER entry is tested from
                                            // some character's m_kosi_pos.
                                            m_player[player_idx].m_hit_coli_pos = m_player[player_idx].m_model.m_kosi_pos;
                                        }
                                        // With the centre moved, every active player is tested
                                        // exactly as in the PLAYER branch, including the attacker
                                        // and the locked player.
                                        for (int coli_target_idx = 0; coli_target_idx < ActDef.ACT_PLAYER_MAX; coli_target_idx++)
                                        {
                                            if (m_player[coli_target_idx] != null && m_player[coli_target_idx].IsCalc())
                                            {
                                                Vector3 col_pos;
                                                col_pos = m_player[coli_target_idx].m_model.m_kosi_pos;
                                                float col_rad;
                                                col_rad = m_player[coli_target_idx].m_hit_radius;
                                                float col_deg;
                                                col_deg = 0.0f;
                                                if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_player[player_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                {
                                                    if (m_player[coli_target_idx].IsDamage(player_idx, m_player[player_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                    {
                                                        if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                        {
                                                            rot_y = col_deg;
                                                        }
                                                        ACT_DAMAGE_TYPE damage_type;
                                                        damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                        m_player[coli_target_idx].SetDamage(ref damage_type, player_idx, attack_id, hit, m_player[player_idx].m_attack_uniq_set[j], rot_y, skill_waku_type, skill_type);
                                                        m_player[player_idx].SetHit(ACT_CHARA_TYPE.PLAYER, coli_target_idx, attack, hit_data, damage_type);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.LOCK_ENEMY)
                                    {
                                        // LOCK_ENEMY hits only when the camera has locked onto a
                                        // live enemy or boss. With no lock, nothing is tested.
                                        bool coli_target_exist;
                                        // coli_target_exist stays false unless the lock passes
                                        // both checks below. When it is false, the whole enemy and
                                        // boss scan is skipped.
                                        coli_target_exist = false;
                                        if (m_camera.m_target_chara != null && m_camera.m_target_chara.IsCalc())
                                        {
                                            // A lock on a player, or on any type other than ENEMY
                                            // and ENEMY_BOSS, counts as no lock here even though
                                            // the lock object itself is valid.
                                            if (m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY || m_camera.m_target_chara_type == ACT_CHARA_TYPE.ENEMY_BOSS)
                                            {
                                                if (m_camera.m_target_chara != null && m_camera.m_target_chara.IsCalc())
                                                {
                                                    coli_target_exist = true;
                                                    // The hit centre snaps to the locked character's
                                                    // waist. Every enemy and boss is still tested, so
                                                    // others inside the radius can also be hit.
                                                    m_player[player_idx].m_hit_coli_pos = m_camera.m_target_chara.m_model.m_kosi_pos;
                                                }
                                            }
                                        }
                                        // There is no fallback position. Whenever the scan runs,
                                        // the centre is the locked character's m_kosi_pos, and the
                                        // bone-and-offset point written earlier is never tested.
                                        if (coli_target_exist)
                                        {
                                            // From here the enemy scan matches the ENEMY branch
                                            // above, only with the moved centre.
                                            for (int enemy_idx = 0; enemy_idx < ActDef.ACT_ENEMY_MAX; enemy_idx++)
                                            {
                                                if (m_enemy[enemy_idx] != null && m_enemy[enemy_idx].IsCalc())
                                                {
                                                    Vector3 col_pos;
                                                    col_pos = m_enemy[enemy_idx].m_model.m_kosi_pos;
                                                    float col_rad;
                                                    col_rad = m_enemy[enemy_idx].m_hit_radius;
                                                    float col_deg;
                                                    col_deg = 0.0f;
                                                    if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_player[player_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                    {
                                                        if (m_enemy[enemy_idx].IsDamage(player_idx, m_player[player_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                        {
                                                            if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                            {
                                                                rot_y = col_deg;
                                                            }
                                                            ACT_DAMAGE_TYPE damage_type;
                                                            damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                            m_enemy[enemy_idx].SetDamage(ref damage_type, player_idx, attack_id, hit, m_player[player_idx].m_attack_uniq_set[j], rot_y, skill_waku_type, skill_type);
                                                            m_player[player_idx].SetHit(ACT_CHARA_TYPE.ENEMY, enemy_idx, attack, hit_data, damage_type);
                                                        }
                                                    }
                                                }
                                            }
                                            // Boss parts are then scanned as in the ENEMY branch,
                                            // including bosses other than the locked one.
                                            for (int boss_idx = 0; boss_idx < ActDef.ACT_ENEMY_BOSS_MAX; boss_idx++)
                                            {
                                                if (m_boss[boss_idx] != null && m_boss[boss_idx].IsCalc())
                                                {
                                                    ActEnemyBossData enb_data;
                                                    enb_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)(short)m_boss[boss_idx].m_job);
                                                    for (int parts_idx = 0; parts_idx < (int)CActCharaBase.ACT_ENB_PARTS_MAX; parts_idx++)
                                                    {
                                                        if ((int)enb_data.hit[parts_idx].node != (int)ACT_NODE_NAME.NONE)
                                                        {
                                                            Vector3 col_pos;
                                                            col_pos = m_boss[boss_idx].GetNodePos(enb_data.hit[parts_idx].node);
                                                            float col_rad;
                                                            col_rad = enb_data.hit[parts_idx].radius;
                                                            float col_deg;
                                                            col_deg = 0.0f;
                                                            if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_player[player_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                            {
                                                                if (m_boss[boss_idx].IsDamage(player_idx, m_player[player_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                                {
                                                                    if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                                    {
                                                                        rot_y = col_deg;
                                                                    }
                                                                    ACT_DAMAGE_TYPE damage_type;
                                                                    damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                                    m_boss[boss_idx].SetDamage(ref damage_type, player_idx, attack_id, hit, m_player[player_idx].m_attack_uniq_set[j], rot_y, parts_idx, skill_waku_type, skill_type);
                                                                    m_player[player_idx].SetHit(ACT_CHARA_TYPE.ENEMY_BOSS, 0, attack, hit_data, damage_type);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Enemy attacks. For enemies, hit_target ENEMY means the attack aims at players and PLAYER
        // means it aims at other enemies. This is the reverse of the player section above.
        for (int enemy_idx = 0; enemy_idx < ActDef.ACT_ENEMY_MAX; enemy_idx++)
        {
            // Each enemy slot is read as an attacker. enemy_idx is the source id given to targets,
            // and SetHit is called back on m_enemy[enemy_idx].
            if (m_enemy[enemy_idx] != null && m_enemy[enemy_idx].IsCalc())
            {
                // Enemies use the same slot count as players, ACT_ATTACK_JOB_SET_COUNT_MAX from
                // CActCharaBase.
                for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
                {
                    ActAttackData attack;
                    attack = null;
                    // attack is cleared before the query for the same reason as in the player
                    // section: an unassigned slot must read as null.
                    m_enemy[enemy_idx].GetEnemyActAttackEnemyData(ref attack, j);
                    if (attack != null)
                    {
                        for (int hit_idx = 0; hit_idx < 4; hit_idx++)
                        {
                            ACT_ATTACK_EN_HIT hit;
                            // The raw entry is cast to the enemy hit enum and looked up in the
                            // enemy hit table.
                            hit = (ACT_ATTACK_EN_HIT)attack.hit[hit_idx];
                            ActAttackHitData hit_data;
                            hit_data = ActLoadData.GetActAttackEnemyHitData(hit);
                            if (hit_data != null)
                            {
                                float hit_frame;
                                // The enemy's own motion frame gates the hit window, and it is
                                // read once per hit entry.
                                hit_frame = m_enemy[enemy_idx].m_model.GetMotionFrame();
                                Vector3 node_pos;
                                node_pos = m_enemy[enemy_idx].GetNodePos(hit_data.node);
                                Vector3 ofs_pos;
                                ofs_pos = Vector3.zero;
                                ofs_pos.Set(hit_data.off_x + DBGPRM.HIT_ADD_OFS_X, hit_data.off_y + DBGPRM.HIT_ADD_OFS_Y, hit_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                                float rot_y;
                                // rot_y starts from the enemy's yaw, or from 0 for a COLLI node.
                                // It is the reaction direction given to SetDamage and IsGuard
                                // below.
                                rot_y = m_enemy[enemy_idx].m_rot_y;
                                if ((int)hit_data.node == (int)ACT_NODE_NAME.COLLI)
                                {
                                    rot_y = 0.0f;
                                }
                                Quaternion node_quat;
                                node_quat = m_enemy[enemy_idx].GetNodeRotation(hit_data.node);
                                Matrix4x4 pose_mtx;
                                pose_mtx = Matrix4x4.identity;
                                Matrix4x4 ofs_mtx;
                                ofs_mtx = Matrix4x4.identity;
                                Matrix4x4 mtx;
                                ofs_mtx.SetTRS(ofs_pos, Quaternion.identity, Vector3.one);
                                pose_mtx.SetTRS(node_pos, node_quat, Vector3.one);
                                // The hit centre is built exactly as for players: the bone
                                // transform times the offset translation, with the world position
                                // taken from column 3.
                                mtx = pose_mtx * ofs_mtx;
                                // The centre is stored on the enemy and read by each
                                // CalcAttackColi call below.
                                m_enemy[enemy_idx].m_hit_coli_pos = (Vector3)mtx.GetColumn(3);
                                ACT_ATTACK_EN attack_id;
                                // attack_id uses the enemy attack enum. It reaches the player's
                                // IsDamage and SetDamage alongside enemy_idx.
                                attack_id = m_enemy[enemy_idx].GetEnemyActAttackEnemyId(j);
                                // Enemy attacks never receive a skill modifier, so the rate is
                                // always 1.0.
                                float skill_eff_rate;
                                skill_eff_rate = 1.0f;
                                if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.ENEMY)
                                {
                                    // Players are scanned in slot order. One hit entry can damage
                                    // several players in the same frame if each passes IsDamage.
                                    for (int player_idx = 0; player_idx < ActDef.ACT_PLAYER_MAX; player_idx++)
                                    {
                                        if (m_player[player_idx] != null && m_player[player_idx].IsCalc())
                                        {
                                            // The same locality rule as for player attacks
                                            // applies: damage to a player is applied only on the
                                            // machine that simulates that player, here the local
                                            // one or a ghost.
                                            if (player_idx == ActDef.m_self_id || ActDef.act_load_param.player[player_idx].ghost)
                                            {
                                                // A player is a target only while m_next_in_flag is
                                                // set for them, and only if that player is simulated
                                                // locally.
                                                if (m_next_in_flag[player_idx])
                                                {
                                                    Vector3 col_pos;
                                                    // A player target is its model's m_kosi_pos with
                                                    // radius m_hit_radius.
                                                    col_pos = m_player[player_idx].m_model.m_kosi_pos;
                                                    float col_rad;
                                                    col_rad = m_player[player_idx].m_hit_radius;
                                                    float col_deg;
                                                    col_deg = 0.0f;
                                                    // The enemy's stored centre and the enemy's own
                                                    // hit_frame are used, with the skill rate fixed at
                                                    // 1.0.
                                                    if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_enemy[enemy_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                    {
                                                        // The player's IsDamage takes enemy_idx and the
                                                        // enemy's unique id for slot j. The source kind is
                                                        // not among these arguments.
                                                        if (m_player[player_idx].IsDamage(enemy_idx, m_enemy[enemy_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                        {
                                                            bool accept;
                                                            accept = false;
                                                            // accept is set when the attacking enemy's HP is
                                                            // already 0, and it is passed to the player's
                                                            // SetDamage.
                                                            if (m_enemy[enemy_idx].m_hp == 0)
                                                            {
                                                                accept = true;
                                                            }
                                                            if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                            {
                                                                rot_y = col_deg;
                                                            }
                                                            ACT_GUARD_FLAG is_guard;
                                                            // The guard check compares the player's facing with
                                                            // the hit direction. It runs after the HIT_POS
                                                            // override, so a positional hit is judged by where
                                                            // it landed.
                                                            is_guard = m_player[player_idx].IsGuard(m_player[player_idx].m_rot_y, rot_y);
                                                            ACT_DAMAGE_TYPE damage_type;
                                                            damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                            // The player variant of SetDamage takes enemy_idx,
                                                            // the enemy attack id, the raw hit entry, the unique
                                                            // id, the reaction yaw and accept. No skill
                                                            // arguments are passed.
                                                            m_player[player_idx].SetDamage(ref damage_type, enemy_idx, attack_id, hit, m_enemy[enemy_idx].m_attack_uniq_set[j], rot_y, accept);
                                                            // The enemy's SetHit gets attack by ref, the hit
                                                            // entry and the guard result. It is not told which
                                                            // player was hit or which damage_type SetDamage
                                                            // returned.
                                                            m_enemy[enemy_idx].SetHit(ref attack, hit_data, is_guard);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.PLAYER)
                                {
                                    // Enemy-on-enemy checks include the attacker itself. IsDamage
                                    // is the only filter.
                                    for (int coli_target_idx = 0; coli_target_idx < ActDef.ACT_ENEMY_MAX; coli_target_idx++)
                                    {
                                        // Enemy targets are filtered only by null and IsCalc. No
                                        // locality or m_next_in_flag check applies to
                                        // enemy-on-enemy hits.
                                        if (m_enemy[coli_target_idx] != null && m_enemy[coli_target_idx].IsCalc())
                                        {
                                            Vector3 col_pos;
                                            col_pos = m_enemy[coli_target_idx].m_model.m_kosi_pos;
                                            float col_rad;
                                            col_rad = m_enemy[coli_target_idx].m_hit_radius;
                                            float col_deg;
                                            col_deg = 0.0f;
                                            if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_enemy[enemy_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                            {
                                                // The target enemy receives the attacker's enemy_idx
                                                // and unique id in the same argument positions where
                                                // a player attack passes player_idx. The source kind
                                                // is not passed.
                                                if (m_enemy[coli_target_idx].IsDamage(enemy_idx, m_enemy[enemy_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                {
                                                    ACT_DAMAGE_TYPE damage_type;
                                                    // damage_type is set before the HIT_POS check here.
                                                    // The order does not matter, since neither step
                                                    // reads the other's value.
                                                    damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                    if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                    {
                                                        rot_y = col_deg;
                                                    }
                                                    // The enemy variant of SetDamage is called here
                                                    // without skill arguments or an accept flag.
                                                    m_enemy[coli_target_idx].SetDamage(ref damage_type, enemy_idx, attack_id, hit, m_enemy[enemy_idx].m_attack_uniq_set[j], rot_y);
                                                    ACT_GUARD_FLAG is_guard;
                                                    // Guard is fixed at OFF for enemy targets; IsGuard
                                                    // is called only when a player is the target.
                                                    is_guard = ACT_GUARD_FLAG.OFF;
                                                    // SetHit is called on the attacking enemy once per
                                                    // accepted target, with the same attack and hit
                                                    // entry each time.
                                                    m_enemy[enemy_idx].SetHit(ref attack, hit_data, is_guard);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Boss attacks use the same target mapping as enemy attacks. PLAYER-target boss hits test
        // both normal enemies and boss parts.
        for (int boss_idx = 0; boss_idx < ActDef.ACT_ENEMY_BOSS_MAX; boss_idx++)
        {
            // Each boss slot is read as an attacker. boss_idx is the source id given to targets,
            // and SetHit is called back on m_boss[boss_idx].
            if (m_boss[boss_idx] != null && m_boss[boss_idx].IsCalc())
            {
                for (int j = 0; j < CActCharaBase.ACT_ATTACK_JOB_SET_COUNT_MAX; j++)
                {
                    ActAttackData attack;
                    attack = null;
                    // Boss attack slots come from their own getter and, below, from their own hit
                    // table and ACT_ATTACK_ENB ids.
                    m_boss[boss_idx].GetEnemyBossActAttackEnemyBossData(ref attack, j);
                    if (attack != null)
                    {
                        for (int hit_idx = 0; hit_idx < 4; hit_idx++)
                        {
                            ACT_ATTACK_ENB_HIT hit;
                            hit = (ACT_ATTACK_ENB_HIT)attack.hit[hit_idx];
                            ActAttackHitData hit_data;
                            // The boss hit table is separate from the player and enemy tables, so
                            // the raw entry is first cast to ACT_ATTACK_ENB_HIT.
                            hit_data = ActLoadData.GetActAttackEnemyBossHitData(hit);
                            if (hit_data != null)
                            {
                                float hit_frame;
                                // The boss's own motion frame gates the hit window.
                                hit_frame = m_boss[boss_idx].m_model.GetMotionFrame();
                                Vector3 node_pos;
                                node_pos = m_boss[boss_idx].GetNodePos(hit_data.node);
                                Vector3 ofs_pos;
                                ofs_pos = Vector3.zero;
                                ofs_pos.Set(hit_data.off_x + DBGPRM.HIT_ADD_OFS_X, hit_data.off_y + DBGPRM.HIT_ADD_OFS_Y, hit_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                                float rot_y;
                                // The reaction direction starts from the boss's yaw, or from 0
                                // when the hit rides the COLLI node.
                                rot_y = m_boss[boss_idx].m_rot_y;
                                if ((int)hit_data.node == (int)ACT_NODE_NAME.COLLI)
                                {
                                    rot_y = 0.0f;
                                }
                                Quaternion node_quat;
                                node_quat = m_boss[boss_idx].GetNodeRotation(hit_data.node);
                                Matrix4x4 pose_mtx;
                                pose_mtx = Matrix4x4.identity;
                                Matrix4x4 ofs_mtx;
                                ofs_mtx = Matrix4x4.identity;
                                Matrix4x4 mtx;
                                ofs_mtx.SetTRS(ofs_pos, Quaternion.identity, Vector3.one);
                                pose_mtx.SetTRS(node_pos, node_quat, Vector3.one);
                                // The centre uses the same bone-times-offset product as the other
                                // attackers.
                                mtx = pose_mtx * ofs_mtx;
                                // Every CalcAttackColi call of this entry reads m_hit_coli_pos on
                                // the boss.
                                m_boss[boss_idx].m_hit_coli_pos = (Vector3)mtx.GetColumn(3);
                                ACT_ATTACK_ENB attack_id;
                                attack_id = m_boss[boss_idx].GetEnemyBossActAttackEnemyBossId(j);
                                float skill_eff_rate;
                                // Boss attacks, like enemy attacks, carry no skill modifier, so
                                // the rate passed is 1.0.
                                skill_eff_rate = 1.0f;
                                if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.ENEMY)
                                {
                                    // For an ENEMY target, a boss hits players. The same
                                    // local-player or ghost rule and the same m_next_in_flag check
                                    // apply as for enemy attacks.
                                    for (int player_idx = 0; player_idx < ActDef.ACT_PLAYER_MAX; player_idx++)
                                    {
                                        if (m_player[player_idx] != null && m_player[player_idx].IsCalc())
                                        {
                                            if (player_idx == ActDef.m_self_id || ActDef.act_load_param.player[player_idx].ghost)
                                            {
                                                if (m_next_in_flag[player_idx])
                                                {
                                                    Vector3 col_pos;
                                                    col_pos = m_player[player_idx].m_model.m_kosi_pos;
                                                    float col_rad;
                                                    col_rad = m_player[player_idx].m_hit_radius;
                                                    float col_deg;
                                                    col_deg = 0.0f;
                                                    if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_boss[boss_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                    {
                                                        // The player's IsDamage receives boss_idx as the
                                                        // source index and the boss's unique id for slot j.
                                                        if (m_player[player_idx].IsDamage(boss_idx, m_boss[boss_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                        {
                                                            bool accept;
                                                            accept = false;
                                                            // The HP-zero rule is the same as for an attacking
                                                            // enemy, here read from the boss's m_hp.
                                                            if (m_boss[boss_idx].m_hp == 0)
                                                            {
                                                                accept = true;
                                                            }
                                                            if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                            {
                                                                rot_y = col_deg;
                                                            }
                                                            ACT_GUARD_FLAG is_guard;
                                                            // The guard result compares the player's yaw with
                                                            // rot_y after any HIT_POS override.
                                                            is_guard = m_player[player_idx].IsGuard(m_player[player_idx].m_rot_y, rot_y);
                                                            ACT_DAMAGE_TYPE damage_type;
                                                            damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                            // This is the same player SetDamage variant as for
                                                            // enemy attacks, fed with boss_idx, the boss attack
                                                            // id and the boss's unique id.
                                                            m_player[player_idx].SetDamage(ref damage_type, boss_idx, attack_id, hit, m_boss[boss_idx].m_attack_uniq_set[j], rot_y, accept);
                                                            // The attacking boss's SetHit receives the guard
                                                            // result, not the struck player's index.
                                                            m_boss[boss_idx].SetHit(ref attack, hit_data, is_guard);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.PLAYER)
                                {
                                    // PLAYER-target boss attacks first scan every normal enemy,
                                    // with the same point-and-radius volume used elsewhere.
                                    for (int enemy_idx = 0; enemy_idx < ActDef.ACT_ENEMY_MAX; enemy_idx++)
                                    {
                                        if (m_enemy[enemy_idx] != null && m_enemy[enemy_idx].IsCalc())
                                        {
                                            Vector3 col_pos;
                                            col_pos = m_enemy[enemy_idx].m_model.m_kosi_pos;
                                            float col_rad;
                                            col_rad = m_enemy[enemy_idx].m_hit_radius;
                                            float col_deg;
                                            col_deg = 0.0f;
                                            if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_boss[boss_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                            {
                                                // The enemy's IsDamage receives boss_idx in the same
                                                // position where an enemy attacker passes enemy_idx.
                                                if (m_enemy[enemy_idx].IsDamage(boss_idx, m_boss[boss_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                {
                                                    ACT_DAMAGE_TYPE damage_type;
                                                    damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                    if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                    {
                                                        rot_y = col_deg;
                                                    }
                                                    // This is the same enemy SetDamage variant as for
                                                    // enemy-on-enemy hits, with boss_idx and the boss's
                                                    // attack id.
                                                    m_enemy[enemy_idx].SetDamage(ref damage_type, boss_idx, attack_id, hit, m_boss[boss_idx].m_attack_uniq_set[j], rot_y);
                                                    ACT_GUARD_FLAG is_guard;
                                                    is_guard = ACT_GUARD_FLAG.OFF;
                                                    // The boss's SetHit runs once per accepted enemy,
                                                    // always with guard OFF.
                                                    m_boss[boss_idx].SetHit(ref attack, hit_data, is_guard);
                                                }
                                            }
                                        }
                                    }
                                    // Every boss is then scanned part by part, including the
                                    // attacking boss itself when boss_coli_idx equals boss_idx;
                                    // IsDamage decides whether that counts.
                                    for (int boss_coli_idx = 0; boss_coli_idx < ActDef.ACT_ENEMY_BOSS_MAX; boss_coli_idx++)
                                    {
                                        if (m_boss[boss_coli_idx] != null && m_boss[boss_coli_idx].IsCalc())
                                        {
                                            ActEnemyBossData enb_data;
                                            // The part list comes from each target boss's own job,
                                            // not from the attacker's.
                                            enb_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)(short)m_boss[boss_coli_idx].m_job);
                                            for (int parts_idx = 0; parts_idx < (int)CActCharaBase.ACT_ENB_PARTS_MAX; parts_idx++)
                                            {
                                                if ((int)enb_data.hit[parts_idx].node != (int)ACT_NODE_NAME.NONE)
                                                {
                                                    Vector3 col_pos;
                                                    // Part centres are the target boss's node positions,
                                                    // and each part's radius comes from its table entry
                                                    // below.
                                                    col_pos = m_boss[boss_coli_idx].GetNodePos(enb_data.hit[parts_idx].node);
                                                    float col_rad;
                                                    col_rad = enb_data.hit[parts_idx].radius;
                                                    float col_deg;
                                                    col_deg = 0.0f;
                                                    // The attacker's stored centre is tested against
                                                    // each part of the target boss.
                                                    if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, m_boss[boss_idx].m_hit_coli_pos, col_pos, col_rad, skill_eff_rate))
                                                    {
                                                        // IsDamage is called on the target boss with the
                                                        // attacking boss's index and unique id.
                                                        if (m_boss[boss_coli_idx].IsDamage(boss_idx, m_boss[boss_idx].m_attack_uniq_set[j], attack_id, hit_data))
                                                        {
                                                            if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                            {
                                                                rot_y = col_deg;
                                                            }
                                                            ACT_GUARD_FLAG is_guard;
                                                            is_guard = ACT_GUARD_FLAG.OFF;
                                                            ACT_DAMAGE_TYPE damage_type;
                                                            damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                            // The boss variant of SetDamage receives parts_idx
                                                            // last, with no skill arguments.
                                                            m_boss[boss_coli_idx].SetDamage(ref damage_type, boss_idx, attack_id, hit, m_boss[boss_idx].m_attack_uniq_set[j], rot_y, parts_idx);
                                                            // SetHit is called back on the attacking boss, not
                                                            // on the boss that took the damage.
                                                            m_boss[boss_idx].SetHit(ref attack, hit_data, is_guard);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Projectiles. Slots whose flag is not PLAY are idle. Projectiles owned by enemies, bosses
        // or the stage are handled first; player-owned projectiles are handled after them.
        for (int fly_idx = 0; fly_idx < CActFlyManager.ACT_FLY_COUNT_MAX; fly_idx++)
        {
            // fly_idx walks every slot of the shared m_fly_data table. An idle slot is skipped
            // entirely, including as the source of projectile-versus-projectile tests.
            if (CActFlyManager.m_fly_data[fly_idx].flag == ACT_FLY_FLAG.PLAY)
            {
                // The projectile's own yaw rotates its offset and is the default hit-reaction
                // direction. It is also used for the other projectile's offset in the
                // projectile-versus-projectile tests below.
                float rot_y = CActFlyManager.m_fly_data[fly_idx].rot_y;
                // Enemy, boss and stage owners share one path because their attack and hit data
                // are fetched by owner type, through CActCharaBase.GetActAttackData and
                // GetActAttackHitData.
                if (CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY || CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY_BOSS || CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.STAGE)
                {
                    ActAttackData attack;
                    // The attack is looked up from the owner type and the projectile's stored
                    // attack_id, not from an owner's current attack slot, so it does not depend on
                    // the owner's present motion.
                    attack = CActCharaBase.GetActAttackData(CActFlyManager.m_fly_data[fly_idx].owner_type, CActFlyManager.m_fly_data[fly_idx].attack_id);
                    for (int hit_idx = 0; hit_idx < 4; hit_idx++)
                    {
                        // -1 marks an unused hit entry. The hit data is then looked up without a
                        // null check.
                        if (attack.hit[hit_idx] != -1)
                        {
                            ActAttackHitData hit_data;
                            // hit_data comes from the table that the owner type selects, indexed
                            // by the raw entry value.
                            hit_data = CActCharaBase.GetActAttackHitData(CActFlyManager.m_fly_data[fly_idx].owner_type, attack.hit[hit_idx]);
                            float hit_frame;
                            // hit_frame is the projectile's own frame counter, so its active
                            // window is measured on the projectile rather than on any owner's
                            // motion frame.
                            hit_frame = CActFlyManager.m_fly_data[fly_idx].frame;
                            Vector3 node_pos;
                            // The projectile's stored pos is the base of the hit volume, in place
                            // of a bone position.
                            node_pos = CActFlyManager.m_fly_data[fly_idx].pos;
                            Vector3 ofs_pos;
                            ofs_pos = Vector3.zero;
                            ofs_pos.Set(hit_data.off_x + DBGPRM.HIT_ADD_OFS_X, hit_data.off_y + DBGPRM.HIT_ADD_OFS_Y, hit_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                            Quaternion node_quat;
                            // Projectiles have no bone, so the pose is built from the stored
                            // position and yaw only.
                            node_quat = Quaternion.Euler(0, rot_y, 0);
                            Matrix4x4 pose_mtx;
                            pose_mtx = Matrix4x4.identity;
                            Matrix4x4 ofs_mtx;
                            ofs_mtx = Matrix4x4.identity;
                            Matrix4x4 mtx;
                            ofs_mtx.SetTRS(ofs_pos, Quaternion.identity, Vector3.one);
                            pose_mtx.SetTRS(node_pos, node_quat, Vector3.one);
                            // With unit scale, the centre is pos plus the offset turned by rot_y
                            // about the vertical axis. For example, rot_y 180 and offset (1,0,0)
                            // put the centre one unit along world −X from pos.
                            mtx = pose_mtx * ofs_mtx;
                            Vector3 col_pos;
                            // col_pos stays a local here: a projectile has no character whose
                            // m_hit_coli_pos could hold it.
                            col_pos = (Vector3)mtx.GetColumn(3);
                            int attack_id;
                            // attack_id is kept as the plain int from the fly data and passed as
                            // is to IsDamage and SetDamage.
                            attack_id = CActFlyManager.m_fly_data[fly_idx].attack_id;
                            float skill_eff_rate;
                            skill_eff_rate = 1.0f;
                            // As for enemy and boss attacks, ENEMY here means the projectile aims
                            // at players.
                            if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.ENEMY)
                            {
                                // Player targets go through the same local-player or ghost check
                                // and the same m_next_in_flag check as enemy melee.
                                for (int player_idx = 0; player_idx < ActDef.ACT_PLAYER_MAX; player_idx++)
                                {
                                    if (m_player[player_idx] != null && m_player[player_idx].IsCalc())
                                    {
                                        if (player_idx == ActDef.m_self_id || ActDef.act_load_param.player[player_idx].ghost)
                                        {
                                            if (m_next_in_flag[player_idx])
                                            {
                                                Vector3 pl_col_pos;
                                                // The target volume is the player's m_kosi_pos with
                                                // radius m_hit_radius.
                                                pl_col_pos = m_player[player_idx].m_model.m_kosi_pos;
                                                float pl_col_rad;
                                                pl_col_rad = m_player[player_idx].m_hit_radius;
                                                float col_deg;
                                                col_deg = 0.0f;
                                                // The projectile's col_pos and its own frame are
                                                // tested, with skill rate 1.0.
                                                if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, col_pos, pl_col_pos, pl_col_rad, skill_eff_rate))
                                                {
                                                    // Projectile hits identify the source by owner type,
                                                    // owner index and the projectile's unique id. This
                                                    // keeps repeat-hit filtering separate from the
                                                    // owner's melee swings.
                                                    if (m_player[player_idx].IsDamage(CActFlyManager.m_fly_data[fly_idx].owner_type, CActFlyManager.m_fly_data[fly_idx].owner_idx, CActFlyManager.m_fly_data[fly_idx].attack_uniq, attack_id, hit_data))
                                                    {
                                                        // accept stays false for projectile hits; the
                                                        // owner's HP is not consulted, as it is for enemy
                                                        // and boss melee.
                                                        bool accept;
                                                        accept = false;
                                                        ACT_DAMAGE_TYPE damage_type;
                                                        damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                        float rate;
                                                        // This keeps the projectile's yaw separate from
                                                        // rot_y, so one target's HIT_POS angle does not
                                                        // carry over to the next target.
                                                        rate = rot_y;
                                                        if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                        {
                                                            rate = col_deg;
                                                        }
                                                        ACT_GUARD_FLAG is_guard;
                                                        // IsGuard compares the player's yaw with rate. A
                                                        // HIT_POS entry is therefore guarded by its contact
                                                        // angle, and any other entry by the projectile's
                                                        // yaw.
                                                        is_guard = m_player[player_idx].IsGuard(m_player[player_idx].m_rot_y, rate);
                                                        // This SetDamage variant receives the owner type and
                                                        // owner index, the attack id, the raw entry
                                                        // attack.hit[hit_idx], the projectile's attack_uniq,
                                                        // the reaction angle and accept, with skill values
                                                        // fixed at NONE.
                                                        m_player[player_idx].SetDamage(ref damage_type, CActFlyManager.m_fly_data[fly_idx].owner_type, CActFlyManager.m_fly_data[fly_idx].owner_idx, attack_id, attack.hit[hit_idx], CActFlyManager.m_fly_data[fly_idx].attack_uniq, rate, accept, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
                                                        int owner_idx;
                                                        // owner_idx is used directly as an index into
                                                        // m_enemy or into m_boss, depending on the owner
                                                        // type.
                                                        owner_idx = CActFlyManager.m_fly_data[fly_idx].owner_idx;
                                                        // Stage-owned projectiles have no owner to notify,
                                                        // so no SetHit call is made for them.
                                                        if (CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY)
                                                        {
                                                            // The enemy owner's SetHit gets the attack by ref,
                                                            // the hit entry and the guard result, as in enemy
                                                            // melee.
                                                            m_enemy[owner_idx].SetHit(ref attack, hit_data, is_guard);
                                                        }
                                                        else if (CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY_BOSS)
                                                        {
                                                            m_boss[owner_idx].SetHit(ref attack, hit_data, is_guard);
                                                        }
                                                        // FLY_HIT_COUNTイベント送信.
                                                        {
                                                            ActEventBase event_data;
                                                            event_data = new ActEventBase();
                                                            // Each accepted player hit in this branch sends one
                                                            // FLY_HIT_COUNT event, after SetDamage and SetHit
                                                            // have run.
                                                            event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                            event_data.flag = ACT_EVENT_FLAG.SEND;
                                                            // The sender is the local id here, since enemy, boss
                                                            // and stage owners are not players.
                                                            event_data.send_player_id = ActDef.m_self_id;
                                                            // unique_id 10 is set on every FLY_HIT_COUNT event
                                                            // in this method.
                                                            event_data.unique_id = 10;
                                                            // The buffer size comes from the event size table
                                                            // indexed by event id. The struct is marshalled into
                                                            // it before it is pushed.
                                                            int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                            // The unmanaged buffer is sized from
                                                            // s_act_event_size_tbl. That entry must be at least
                                                            // the marshalled size of ActEvent_FLY_HIT_COUNT,
                                                            // because StructureToPtr writes the whole struct
                                                            // into it.
                                                            System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                            ActEvent_FLY_HIT_COUNT event_param;
                                                            event_param = new ActEvent_FLY_HIT_COUNT();
                                                            // fly_idx names the projectile whose hit the event
                                                            // reports.
                                                            event_param.fly_idx = fly_idx;
                                                            // fDeleteOld is false because the buffer was just
                                                            // allocated and holds no earlier structure to
                                                            // release.
                                                            System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                            // PushEvent is given the event header by value and
                                                            // the parameter block by pointer.
                                                            CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                            if (System.IntPtr.Zero != event_param_ptr)
                                                            {
                                                                // The unmanaged buffer is freed right after
                                                                // PushEvent returns, so PushEvent must have finished
                                                                // reading or copying it by then.
                                                                System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                            }
                                                            
                                                            // The sender's own copy is applied directly with the
                                                            // managed struct instead of waiting for the event to
                                                            // come back.
                                                            CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.PLAYER)
                            {
                                // PLAYER-target hostile projectiles hit normal enemies. Unlike
                                // enemy and boss melee, boss parts are not scanned here.
                                for (int coli_enemy_idx = 0; coli_enemy_idx < ActDef.ACT_ENEMY_MAX; coli_enemy_idx++)
                                {
                                    if (m_enemy[coli_enemy_idx] != null && m_enemy[coli_enemy_idx].IsCalc())
                                    {
                                        Vector3 enemy_col_pos;
                                        // The enemy target is its m_kosi_pos with radius
                                        // m_hit_radius.
                                        enemy_col_pos = m_enemy[coli_enemy_idx].m_model.m_kosi_pos;
                                        float enemy_col_rad;
                                        enemy_col_rad = m_enemy[coli_enemy_idx].m_hit_radius;
                                        float col_deg;
                                        col_deg = 0.0f;
                                        if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, col_pos, enemy_col_pos, enemy_col_rad, skill_eff_rate))
                                        {
                                            // IsDamage on an enemy gets the projectile's owner
                                            // type, owner index and attack_uniq, the same
                                            // five-argument form used for player targets.
                                            if (m_enemy[coli_enemy_idx].IsDamage(CActFlyManager.m_fly_data[fly_idx].owner_type, CActFlyManager.m_fly_data[fly_idx].owner_idx, CActFlyManager.m_fly_data[fly_idx].attack_uniq, attack_id, hit_data))
                                            {
                                                ACT_DAMAGE_TYPE damage_type;
                                                damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                float rate;
                                                rate = rot_y;
                                                if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                {
                                                    rate = col_deg;
                                                }
                                                // The enemy variant of SetDamage gets the owner
                                                // type, owner index, attack id, raw entry,
                                                // attack_uniq and angle, with skill values NONE and
                                                // no accept flag.
                                                m_enemy[coli_enemy_idx].SetDamage(ref damage_type, CActFlyManager.m_fly_data[fly_idx].owner_type, CActFlyManager.m_fly_data[fly_idx].owner_idx, attack_id, attack.hit[hit_idx], CActFlyManager.m_fly_data[fly_idx].attack_uniq, rate, ACT_SKILL_WAKU.NONE, ACT_PL_SKILL.NONE);
                                                int owner_idx;
                                                owner_idx = CActFlyManager.m_fly_data[fly_idx].owner_idx;
                                                ACT_GUARD_FLAG is_guard;
                                                // No IsGuard call is made for enemy targets, so
                                                // SetHit below always receives OFF.
                                                is_guard = ACT_GUARD_FLAG.OFF;
                                                if (CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY)
                                                {
                                                    // Enemy and boss owners are notified through SetHit;
                                                    // a stage owner matches neither test.
                                                    m_enemy[owner_idx].SetHit(ref attack, hit_data, is_guard);
                                                }
                                                else if (CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY_BOSS)
                                                {
                                                    m_boss[owner_idx].SetHit(ref attack, hit_data, is_guard);
                                                }
                                                // FLY_HIT_COUNTイベント送信.
                                                {
                                                    ActEventBase event_data;
                                                    event_data = new ActEventBase();
                                                    event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                    event_data.flag = ACT_EVENT_FLAG.SEND;
                                                    event_data.send_player_id = ActDef.m_self_id;
                                                    event_data.unique_id = 10;
                                                    int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                    System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                    ActEvent_FLY_HIT_COUNT event_param;
                                                    event_param = new ActEvent_FLY_HIT_COUNT();
                                                    // The event again names this projectile by fly_idx.
                                                    event_param.fly_idx = fly_idx;
                                                    System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                    CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                    if (System.IntPtr.Zero != event_param_ptr)
                                                    {
                                                        System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                    }
                                                    
                                                    CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Projectile-versus-projectile check. Here a hostile projectile is
                            // tested against every other live player projectile whose fly data has
                            // coli set to 1.
                            for (int coli_fly_idx = 0; coli_fly_idx < CActFlyManager.ACT_FLY_COUNT_MAX; coli_fly_idx++)
                            {
                                // A projectile never tests against itself.
                                if (coli_fly_idx != fly_idx)
                                {
                                    // Only live projectiles are candidates.
                                    if (CActFlyManager.m_fly_data[coli_fly_idx].flag == ACT_FLY_FLAG.PLAY)
                                    {
                                        ActAttackFlyData afd;
                                        // afd is the fly table entry for the other projectile,
                                        // looked up by its owner type and fly_id. Its coli value
                                        // must be 1 for the pair to be tested.
                                        afd = CActFlyManager.GetActAttackFlyData(CActFlyManager.m_fly_data[coli_fly_idx].owner_type, CActFlyManager.m_fly_data[coli_fly_idx].fly_id);
                                        // Only player-owned candidates pass here, so hostile
                                        // projectiles never test against each other.
                                        if (afd.coli == 1 && CActFlyManager.m_fly_data[coli_fly_idx].owner_type == ACT_CHARA_TYPE.PLAYER)
                                        {
                                            ActAttackData attack_data;
                                            // The other projectile's attack and hit entries are
                                            // read through its own owner type and attack_id.
                                            attack_data = CActCharaBase.GetActAttackData(CActFlyManager.m_fly_data[coli_fly_idx].owner_type, CActFlyManager.m_fly_data[coli_fly_idx].attack_id);
                                            for (int coli_hit_idx = 0; coli_hit_idx < 4; coli_hit_idx++)
                                            {
                                                // Each of the other projectile's up to four entries
                                                // is tried against this projectile's current entry,
                                                // so one pair can be tested up to sixteen times per
                                                // frame, four entries by four.
                                                if (attack_data.hit[coli_hit_idx] != -1)
                                                {
                                                    ActAttackHitData coli_hit_data;
                                                    coli_hit_data = CActCharaBase.GetActAttackHitData(CActFlyManager.m_fly_data[coli_fly_idx].owner_type, attack_data.hit[coli_hit_idx]);
                                                    float coli_hit_frame;
                                                    // coli_hit_frame is the other projectile's own
                                                    // frame, used only for its window check below.
                                                    coli_hit_frame = CActFlyManager.m_fly_data[coli_fly_idx].frame;
                                                    Vector3 coli_node_pos;
                                                    // The other projectile's stored pos is the base of
                                                    // its volume.
                                                    coli_node_pos = CActFlyManager.m_fly_data[coli_fly_idx].pos;
                                                    Vector3 coli_ofs_pos;
                                                    coli_ofs_pos = Vector3.zero;
                                                    coli_ofs_pos.Set(coli_hit_data.off_x + DBGPRM.HIT_ADD_OFS_X, coli_hit_data.off_y + DBGPRM.HIT_ADD_OFS_Y, coli_hit_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                                                    Quaternion coli_node_quat;
                                                    // The other projectile's offset is rotated with this
                                                    // projectile's rot_y, not its own yaw.
                                                    coli_node_quat = Quaternion.Euler(0, rot_y, 0);
                                                    Matrix4x4 coli_pose_mtx;
                                                    coli_pose_mtx = Matrix4x4.identity;
                                                    Matrix4x4 coli_ofs_mtx;
                                                    coli_ofs_mtx = Matrix4x4.identity;
                                                    Matrix4x4 coli_mtx;
                                                    coli_ofs_mtx.SetTRS(coli_ofs_pos, Quaternion.identity, Vector3.one);
                                                    coli_pose_mtx.SetTRS(coli_node_pos, coli_node_quat, Vector3.one);
                                                    // This is the same bone-free construction as this
                                                    // projectile's centre: pos plus an offset turned by
                                                    // a yaw.
                                                    coli_mtx = coli_pose_mtx * coli_ofs_mtx;
                                                    Vector3 coli_col_pos;
                                                    coli_col_pos = (Vector3)coli_mtx.GetColumn(3);
                                                    float col_rad;
                                                    col_rad = coli_hit_data.radius;
                                                    float col_deg;
                                                    col_deg = 0.0f;
                                                    // The other projectile only counts during its own
                                                    // active frame window, from start_f to end_f
                                                    // inclusive. This projectile's window is checked
                                                    // inside CalcAttackColi through hit_data and
                                                    // hit_frame.
                                                    if (coli_hit_data.start_f <= coli_hit_frame && coli_hit_frame <= coli_hit_data.end_f)
                                                    {
                                                        // The test uses this projectile's hit data and the
                                                        // other projectile's radius.
                                                        if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, col_pos, coli_col_pos, col_rad, skill_eff_rate))
                                                        {
                                                            // FLY_HIT_COUNTイベント送信.
                                                            {
                                                                // A contact produces two events, first for this
                                                                // projectile by fly_idx and then for the other by
                                                                // coli_fly_idx. Each is applied locally right after
                                                                // it is pushed.
                                                                ActEventBase event_data;
                                                                event_data = new ActEventBase();
                                                                event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                                event_data.flag = ACT_EVENT_FLAG.SEND;
                                                                event_data.send_player_id = ActDef.m_self_id;
                                                                event_data.unique_id = 10;
                                                                int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                                System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                                ActEvent_FLY_HIT_COUNT event_param;
                                                                event_param = new ActEvent_FLY_HIT_COUNT();
                                                                event_param.fly_idx = fly_idx;
                                                                System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                                CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                                if (System.IntPtr.Zero != event_param_ptr)
                                                                {
                                                                    System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                                }

                                                                CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                            }
                                                            // FLY_HIT_COUNTイベント送信.
                                                            {
                                                                // Because this test sits inside both entry loops,
                                                                // overlapping entries can produce more than one pair
                                                                // of events for the same two projectiles in one
                                                                // frame.
                                                                ActEventBase event_data;
                                                                event_data = new ActEventBase();
                                                                event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                                event_data.flag = ACT_EVENT_FLAG.SEND;
                                                                event_data.send_player_id = ActDef.m_self_id;
                                                                event_data.unique_id = 10;
                                                                int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                                System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                                ActEvent_FLY_HIT_COUNT event_param;
                                                                event_param = new ActEvent_FLY_HIT_COUNT();
                                                                // The second event names the other projectile.
                                                                event_param.fly_idx = coli_fly_idx;
                                                                System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                                CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                                if (System.IntPtr.Zero != event_param_ptr)
                                                                {
                                                                    System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                                }

                                                                CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Player-owned projectiles. The attack id is narrowed to short and cast to the
                // player attack enum.
                if (CActFlyManager.m_fly_data[fly_idx].owner_type == ACT_CHARA_TYPE.PLAYER)
                {
                    ActAttackData attack;
                    // The attack comes from ActLoadData's player table rather than through
                    // CActCharaBase.GetActAttackData.
                    attack = ActLoadData.GetActAttackPlayerData((ACT_ATTACK_PL)(short)CActFlyManager.m_fly_data[fly_idx].attack_id);
                    for (int hit_idx = 0; hit_idx < 4; hit_idx++)
                    {
                        if (attack.hit[hit_idx] != -1)
                        {
                            ActAttackHitData hit_data;
                            // The entry is cast to the player hit enum and looked up in the player
                            // hit table, as for player melee hits.
                            hit_data = ActLoadData.GetActAttackPlayerHitData((ACT_ATTACK_PL_HIT)attack.hit[hit_idx]);
                            float hit_frame;
                            // The projectile's own frame counter gates its window.
                            hit_frame = CActFlyManager.m_fly_data[fly_idx].frame;
                            Vector3 node_pos;
                            node_pos = CActFlyManager.m_fly_data[fly_idx].pos;
                            Vector3 ofs_pos;
                            ofs_pos = Vector3.zero;
                            ofs_pos.Set(hit_data.off_x + DBGPRM.HIT_ADD_OFS_X, hit_data.off_y + DBGPRM.HIT_ADD_OFS_Y, hit_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                            Quaternion node_quat;
                            // The projectile's yaw rotates its offset; it is the rot_y read at the
                            // top of this slot.
                            node_quat = Quaternion.Euler(0, rot_y, 0);
                            Matrix4x4 pose_mtx;
                            pose_mtx = Matrix4x4.identity;
                            Matrix4x4 ofs_mtx;
                            ofs_mtx = Matrix4x4.identity;
                            Matrix4x4 mtx;
                            ofs_mtx.SetTRS(ofs_pos, Quaternion.identity, Vector3.one);
                            pose_mtx.SetTRS(node_pos, node_quat, Vector3.one);
                            // This is the same pos-plus-rotated-offset centre as for hostile
                            // projectiles.
                            mtx = pose_mtx * ofs_mtx;
                            Vector3 col_pos;
                            col_pos = (Vector3)mtx.GetColumn(3);
                            int attack_id;
                            // attack_id is the int stored on the projectile and is passed to
                            // IsDamage and SetDamage unchanged.
                            attack_id = CActFlyManager.m_fly_data[fly_idx].attack_id;
                            ACT_SKILL_WAKU skill_waku_type;
                            skill_waku_type = ACT_SKILL_WAKU.NONE;
                            int player_idx;
                            // owner_idx is taken as the owning player's slot. It is used for the
                            // locality check, IsDamage, SetDamage and SetHit below.
                            player_idx = CActFlyManager.m_fly_data[fly_idx].owner_idx;
                            // An owner index outside 0 to 3 triggers the debug break and is then
                            // clamped to 0, so the m_player lookups below stay in range.
                            if (player_idx < 0 || player_idx >= 4)
                            {
                                ActDef.DEBUG_BREAK();
                                player_idx = 0;
                            }
                            skill_waku_type = ACT_SKILL_WAKU.NONE;
                            ACT_PL_SKILL skill_type;
                            // Only the skill id stored on the projectile is used. The skill frame
                            // type is always NONE and the rate stays 1.0.
                            skill_type = CActFlyManager.m_fly_data[fly_idx].skill_id;
                            float skill_eff_rate;
                            skill_eff_rate = 1.0f;
                            // ENEMY here means enemies and boss parts, the same mapping as for
                            // player melee.
                            if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.ENEMY)
                            {
                                // Enemies are scanned in slot order, and each accepted one
                                // triggers its own FLY_HIT_COUNT event.
                                for (int enemy_idx = 0; enemy_idx < ActDef.ACT_ENEMY_MAX; enemy_idx++)
                                {
                                    if (m_enemy[enemy_idx] != null && m_enemy[enemy_idx].IsCalc())
                                    {
                                        // A player projectile is resolved only on the machine that
                                        // simulates its owner: the local player or a ghost.
                                        if (player_idx == ActDef.m_self_id || ActDef.act_load_param.player[player_idx].ghost)
                                        {
                                            Vector3 enemy_col_pos;
                                            // The target volume is the enemy's m_kosi_pos with
                                            // radius m_hit_radius.
                                            enemy_col_pos = m_enemy[enemy_idx].m_model.m_kosi_pos;
                                            float enemy_col_rad;
                                            enemy_col_rad = m_enemy[enemy_idx].m_hit_radius;
                                            float col_deg;
                                            col_deg = 0.0f;
                                            // The projectile centre col_pos is tested, not any
                                            // m_hit_coli_pos of the owner.
                                            if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, col_pos, enemy_col_pos, enemy_col_rad, skill_eff_rate))
                                            {
                                                // IsDamage receives the owner type from the fly
                                                // data, which is PLAYER in this branch, along with
                                                // the clamped player_idx and the projectile's
                                                // attack_uniq.
                                                if (m_enemy[enemy_idx].IsDamage(CActFlyManager.m_fly_data[fly_idx].owner_type, player_idx, CActFlyManager.m_fly_data[fly_idx].attack_uniq, attack_id, hit_data))
                                                {
                                                    ACT_DAMAGE_TYPE damage_type;
                                                    damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                    float deg;
                                                    // deg starts from the same stored yaw that rot_y
                                                    // holds and is replaced by the contact angle for
                                                    // HIT_POS entries.
                                                    deg = CActFlyManager.m_fly_data[fly_idx].rot_y;
                                                    if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                    {
                                                        deg = col_deg;
                                                    }
                                                    // The enemy receives the skill id stored on the
                                                    // projectile, along with skill frame NONE.
                                                    m_enemy[enemy_idx].SetDamage(ref damage_type, CActFlyManager.m_fly_data[fly_idx].owner_type, player_idx, attack_id, attack.hit[hit_idx], CActFlyManager.m_fly_data[fly_idx].attack_uniq, deg, skill_waku_type, skill_type);
                                                    // The owning player's SetHit is called even though
                                                    // the hit came from a projectile, with the enemy's
                                                    // slot and the returned damage_type.
                                                    m_player[player_idx].SetHit(ACT_CHARA_TYPE.ENEMY, enemy_idx, attack, hit_data, damage_type);
                                                    // FLY_HIT_COUNTイベント送信.
                                                    {
                                                        ActEventBase event_data;
                                                        event_data = new ActEventBase();
                                                        event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                        event_data.flag = ACT_EVENT_FLAG.SEND;
                                                        // The event is sent as if from the projectile's
                                                        // owner, unlike the hostile-projectile events, which
                                                        // use the local id.
                                                        event_data.send_player_id = player_idx;
                                                        event_data.unique_id = 10;
                                                        int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                        System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                        ActEvent_FLY_HIT_COUNT event_param;
                                                        event_param = new ActEvent_FLY_HIT_COUNT();
                                                        // fly_idx names this projectile in the event
                                                        // payload.
                                                        event_param.fly_idx = fly_idx;
                                                        System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                        CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                        if (System.IntPtr.Zero != event_param_ptr)
                                                        {
                                                            System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                        }
                                                        
                                                        CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Boss parts are tested after all enemies, under the same owner
                                // locality check.
                                for (int boss_idx = 0; boss_idx < ActDef.ACT_ENEMY_BOSS_MAX; boss_idx++)
                                {
                                    if (m_boss[boss_idx] != null && m_boss[boss_idx].IsCalc())
                                    {
                                        // The locality check repeats for each boss, but its result
                                        // does not depend on boss_idx.
                                        if (player_idx == ActDef.m_self_id || ActDef.act_load_param.player[player_idx].ghost)
                                        {
                                            for (int parts_idx = 0; parts_idx < (int)CActCharaBase.ACT_ENB_PARTS_MAX; parts_idx++)
                                            {
                                                // The boss data is looked up again for each part.
                                                // The result does not change within the loop.
                                                ActEnemyBossData enb_data;
                                                enb_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)(short)m_boss[boss_idx].m_job);
                                                if ((int)enb_data.hit[parts_idx].node != (int)ACT_NODE_NAME.NONE)
                                                {
                                                    Vector3 boss_col_pos;
                                                    // The part centre is the node position; the radius
                                                    // below comes from the part's table entry.
                                                    boss_col_pos = m_boss[boss_idx].GetNodePos(enb_data.hit[parts_idx].node);
                                                    float boss_col_rad;
                                                    boss_col_rad = enb_data.hit[parts_idx].radius;
                                                    float col_deg;
                                                    col_deg = 0.0f;
                                                    // Each part of each boss is tested separately, so
                                                    // several parts can each send their own event in one
                                                    // frame.
                                                    if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, col_pos, boss_col_pos, boss_col_rad, skill_eff_rate))
                                                    {
                                                        // IsDamage on the boss uses the same owner type,
                                                        // clamped index and attack_uniq as for enemies.
                                                        if (m_boss[boss_idx].IsDamage(CActFlyManager.m_fly_data[fly_idx].owner_type, player_idx, CActFlyManager.m_fly_data[fly_idx].attack_uniq, attack_id, hit_data))
                                                        {
                                                            ACT_DAMAGE_TYPE damage_type;
                                                            damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                            float deg;
                                                            deg = CActFlyManager.m_fly_data[fly_idx].rot_y;
                                                            if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                            {
                                                                deg = col_deg;
                                                            }
                                                            // The boss variant adds parts_idx between the angle
                                                            // and the skill arguments.
                                                            m_boss[boss_idx].SetDamage(ref damage_type, CActFlyManager.m_fly_data[fly_idx].owner_type, player_idx, attack_id, attack.hit[hit_idx], CActFlyManager.m_fly_data[fly_idx].attack_uniq, deg, parts_idx, skill_waku_type, skill_type);
                                                            // Unlike melee boss hits, projectile boss hits
                                                            // report the real boss_idx to SetHit.
                                                            m_player[player_idx].SetHit(ACT_CHARA_TYPE.ENEMY_BOSS, boss_idx, attack, hit_data, damage_type);
                                                            // FLY_HIT_COUNTイベント送信.
                                                            {
                                                                ActEventBase event_data;
                                                                event_data = new ActEventBase();
                                                                event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                                event_data.flag = ACT_EVENT_FLAG.SEND;
                                                                // The event is sent as from the owner, like the
                                                                // enemy-hit event above.
                                                                event_data.send_player_id = player_idx;
                                                                event_data.unique_id = 10;
                                                                int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                                System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                                ActEvent_FLY_HIT_COUNT event_param;
                                                                event_param = new ActEvent_FLY_HIT_COUNT();
                                                                event_param.fly_idx = fly_idx;
                                                                System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                                CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                                if (System.IntPtr.Zero != event_param_ptr)
                                                                {
                                                                    System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                                }
                                                                
                                                                CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if ((int)hit_data.hit_target == (int)ACT_ATTACK_HIT_TARGET.PLAYER)
                            {
                                // PLAYER here means players, the owner's own slot included.
                                for (int coli_target_idx = 0; coli_target_idx < ActDef.ACT_PLAYER_MAX; coli_target_idx++)
                                {
                                    if (m_player[coli_target_idx] != null && m_player[coli_target_idx].IsCalc())
                                    {
                                        // Player-versus-player projectile hits are resolved if the
                                        // owner is local or if the target is a ghost.
                                        if (CActFlyManager.m_fly_data[fly_idx].owner_idx == ActDef.m_self_id || ActDef.act_load_param.player[coli_target_idx].ghost)
                                        {
                                            Vector3 coli_col_pos;
                                            // The target volume is the player's m_kosi_pos with
                                            // radius m_hit_radius.
                                            coli_col_pos = m_player[coli_target_idx].m_model.m_kosi_pos;
                                            float col_rad;
                                            col_rad = m_player[coli_target_idx].m_hit_radius;
                                            float col_deg;
                                            col_deg = 0.0f;
                                            // No m_next_in_flag check applies to player targets of
                                            // a player projectile.
                                            if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, col_pos, coli_col_pos, col_rad, skill_eff_rate))
                                            {
                                                // IsDamage gets the fly owner type, the clamped
                                                // owner index and attack_uniq.
                                                if (m_player[coli_target_idx].IsDamage(CActFlyManager.m_fly_data[fly_idx].owner_type, player_idx, CActFlyManager.m_fly_data[fly_idx].attack_uniq, attack_id, hit_data))
                                                {
                                                    ACT_DAMAGE_TYPE damage_type;
                                                    damage_type = ACT_DAMAGE_TYPE.NORMAL;
                                                    bool accept;
                                                    // accept is always false here, as for the other
                                                    // projectile hits.
                                                    accept = false;
                                                    float deg;
                                                    deg = CActFlyManager.m_fly_data[fly_idx].rot_y;
                                                    if ((int)hit_data.huki_rot_type == (int)ACT_ATTACK_HUKI_ROT_TYPE.HIT_POS)
                                                    {
                                                        deg = col_deg;
                                                    }
                                                    // The source is passed explicitly as PLAYER together
                                                    // with the clamped owner index.
                                                    m_player[coli_target_idx].SetDamage(ref damage_type, ACT_CHARA_TYPE.PLAYER, player_idx, attack_id, attack.hit[hit_idx], CActFlyManager.m_fly_data[fly_idx].attack_uniq, deg, accept, skill_waku_type, skill_type);
                                                    // The owning player's SetHit is told the struck
                                                    // player's slot and the damage_type returned.
                                                    m_player[player_idx].SetHit(ACT_CHARA_TYPE.PLAYER, coli_target_idx, attack, hit_data, damage_type);
                                                    // FLY_HIT_COUNTイベント送信.
                                                    {
                                                        ActEventBase event_data;
                                                        event_data = new ActEventBase();
                                                        event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                        event_data.flag = ACT_EVENT_FLAG.SEND;
                                                        // send_player_id is the clamped owner index.
                                                        event_data.send_player_id = player_idx;
                                                        event_data.unique_id = 10;
                                                        int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                        System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                        ActEvent_FLY_HIT_COUNT event_param;
                                                        event_param = new ActEvent_FLY_HIT_COUNT();
                                                        event_param.fly_idx = fly_idx;
                                                        System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                        CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                        if (System.IntPtr.Zero != event_param_ptr)
                                                        {
                                                            System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                        }
                                                        
                                                        CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // This scan runs for every hit entry of a player projectile, whatever
                            // its hit_target, and finishes before the next entry is processed.
                            for (int coli_fly_idx = 0; coli_fly_idx < CActFlyManager.ACT_FLY_COUNT_MAX; coli_fly_idx++)
                            {
                                if (coli_fly_idx != fly_idx)
                                {
                                    if (CActFlyManager.m_fly_data[coli_fly_idx].flag == ACT_FLY_FLAG.PLAY)
                                    {
                                        ActAttackFlyData afd;
                                        // The candidate's fly data is looked up by its own owner
                                        // type and fly_id, and coli must be 1 before the owner
                                        // check runs.
                                        afd = CActFlyManager.GetActAttackFlyData(CActFlyManager.m_fly_data[coli_fly_idx].owner_type, CActFlyManager.m_fly_data[coli_fly_idx].fly_id);
                                        // Here a player projectile is tested against every other
                                        // live projectile with coli set to 1 that is owned by an
                                        // enemy, a boss or the stage. This is the mirror of the
                                        // test in the hostile section, so a pair of touching
                                        // projectiles can be detected from both sides in one
                                        // frame.
                                        if (afd.coli == 1)
                                        {
                                            // Only enemy, boss or stage-owned candidates pass, so
                                            // two player projectiles never test against each
                                            // other.
                                            if (CActFlyManager.m_fly_data[coli_fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY || CActFlyManager.m_fly_data[coli_fly_idx].owner_type == ACT_CHARA_TYPE.ENEMY_BOSS || CActFlyManager.m_fly_data[coli_fly_idx].owner_type == ACT_CHARA_TYPE.STAGE)
                                            {
                                                ActAttackData attack_data;
                                                // The candidate's attack data comes through the same
                                                // owner-type lookup used in the hostile section.
                                                attack_data = CActCharaBase.GetActAttackData(CActFlyManager.m_fly_data[coli_fly_idx].owner_type, CActFlyManager.m_fly_data[coli_fly_idx].attack_id);
                                                for (int coli_hit_idx = 0; coli_hit_idx < 4; coli_hit_idx++)
                                                {
                                                    if (attack_data.hit[coli_hit_idx] != -1)
                                                    {
                                                        ActAttackHitData coli_hit_data;
                                                        coli_hit_data = CActCharaBase.GetActAttackHitData(CActFlyManager.m_fly_data[coli_fly_idx].owner_type, attack_data.hit[coli_hit_idx]);
                                                        float coli_hit_frame;
                                                        // The candidate's own frame decides whether its
                                                        // entry is active.
                                                        coli_hit_frame = CActFlyManager.m_fly_data[coli_fly_idx].frame;
                                                        Vector3 coli_node_pos;
                                                        coli_node_pos = CActFlyManager.m_fly_data[coli_fly_idx].pos;
                                                        Vector3 coli_ofs_pos;
                                                        coli_ofs_pos = Vector3.zero;
                                                        coli_ofs_pos.Set(coli_hit_data.off_x + DBGPRM.HIT_ADD_OFS_X, coli_hit_data.off_y + DBGPRM.HIT_ADD_OFS_Y, coli_hit_data.off_z + DBGPRM.HIT_ADD_OFS_Z);
                                                        Quaternion coli_node_quat;
                                                        // The candidate's offset is turned by this player
                                                        // projectile's rot_y, as in the mirror test above.
                                                        coli_node_quat = Quaternion.Euler(0, rot_y, 0);
                                                        Matrix4x4 coli_pose_mtx;
                                                        coli_pose_mtx = Matrix4x4.identity;
                                                        Matrix4x4 coli_ofs_mtx;
                                                        coli_ofs_mtx = Matrix4x4.identity;
                                                        Matrix4x4 coli_mtx;
                                                        coli_ofs_mtx.SetTRS(coli_ofs_pos, Quaternion.identity, Vector3.one);
                                                        coli_pose_mtx.SetTRS(coli_node_pos, coli_node_quat, Vector3.one);
                                                        coli_mtx = coli_pose_mtx * coli_ofs_mtx;
                                                        Vector3 coli_col_pos;
                                                        coli_col_pos = (Vector3)coli_mtx.GetColumn(3);
                                                        float col_rad;
                                                        col_rad = coli_hit_data.radius;
                                                        float col_deg;
                                                        col_deg = 0.0f;
                                                        // A candidate entry outside its start_f to end_f
                                                        // window is skipped before any distance test.
                                                        if (coli_hit_data.start_f <= coli_hit_frame && coli_hit_frame <= coli_hit_data.end_f)
                                                        {
                                                            // CalcAttackColi is given this projectile's hit_data
                                                            // and hit_frame, so this projectile's own window
                                                            // applies inside the call.
                                                            if (CActCharaBase.CalcAttackColi(ref col_deg, hit_data, hit_frame, col_pos, coli_col_pos, col_rad, skill_eff_rate))
                                                            {
                                                                // FLY_HIT_COUNTイベント送信.
                                                                {
                                                                    ActEventBase event_data;
                                                                    event_data = new ActEventBase();
                                                                    event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                                    event_data.flag = ACT_EVENT_FLAG.SEND;
                                                                    // Unlike this projectile's target-hit events, the
                                                                    // contact events use the local id as sender.
                                                                    event_data.send_player_id = ActDef.m_self_id;
                                                                    event_data.unique_id = 10;
                                                                    int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                                    System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                                    ActEvent_FLY_HIT_COUNT event_param;
                                                                    event_param = new ActEvent_FLY_HIT_COUNT();
                                                                    // The first event is for this player projectile.
                                                                    event_param.fly_idx = fly_idx;
                                                                    System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                                    CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                                    if (System.IntPtr.Zero != event_param_ptr)
                                                                    {
                                                                        System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                                    }

                                                                    CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                                }
                                                                // FLY_HIT_COUNTイベント送信.
                                                                {
                                                                    ActEventBase event_data;
                                                                    event_data = new ActEventBase();
                                                                    event_data.id = ACT_EVENT.FLY_HIT_COUNT;
                                                                    event_data.flag = ACT_EVENT_FLAG.SEND;
                                                                    event_data.send_player_id = ActDef.m_self_id;
                                                                    event_data.unique_id = 10;
                                                                    int size = CActEventMgr.s_act_event_size_tbl[(int)(byte)event_data.id];
                                                                    System.IntPtr event_param_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                                                                    ActEvent_FLY_HIT_COUNT event_param;
                                                                    event_param = new ActEvent_FLY_HIT_COUNT();
                                                                    // The second event is for the enemy, boss or stage
                                                                    // projectile it touched.
                                                                    event_param.fly_idx = coli_fly_idx;
                                                                    System.Runtime.InteropServices.Marshal.StructureToPtr(event_param, event_param_ptr, false);
                                                                    CActEventMgr.PushEvent(event_data, event_param_ptr);
                                                                    if (System.IntPtr.Zero != event_param_ptr)
                                                                    {
                                                                        System.Runtime.InteropServices.Marshal.FreeHGlobal(event_param_ptr);
                                                                    }

                                                                    CActFlyManager.Event_FLY_HIT_COUNT(event_data, event_param);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
