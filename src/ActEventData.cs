/*
 * Holds the payload of a single event, with one member per event kind, all sharing the same
 * storage. Every member sits at offset zero, so writing any one of them overwrites what the others
 * read, and only the member last written holds meaningful data. The class stores no tag naming
 * that member, so callers must track the event kind separately and read only the matching member.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Explicit layout lets each member set its own byte offset; giving every member offset zero makes
/// the class an overlay rather than a sequence of fields.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public class ActEventData
{
    /// <summary>
    /// The first member is not special: it shares offset zero with the rest, so writing it replaces
    /// the bytes the others read instead of clearing them.
    /// </summary>
    [FieldOffset(0)]
    public ActEvent_NONE                    data_NONE;
    [FieldOffset(0)]
    public ActEvent_SYNC_INIT               data_SYNC_INIT;
    [FieldOffset(0)]
    public ActEvent_SYNC_INIT_ALL           data_SYNC_INIT_ALL;
    [FieldOffset(0)]
    public ActEvent_SYNC_START              data_SYNC_START;
    [FieldOffset(0)]
    public ActEvent_IDLE                    data_IDLE;
    [FieldOffset(0)]
    public ActEvent_MOVE                    data_MOVE;
    [FieldOffset(0)]
    public ActEvent_ATTACK                  data_ATTACK;
    [FieldOffset(0)]
    public ActEvent_EN_AI                   data_EN_AI;
    [FieldOffset(0)]
    public ActEvent_DAMAGE                  data_DAMAGE;
    [FieldOffset(0)]
    public ActEvent_DAMAGE_BOSS             data_DAMAGE_BOSS;
    [FieldOffset(0)]
    public ActEvent_DEAD                    data_DEAD;
    [FieldOffset(0)]
    public ActEvent_DEAD_WAIT               data_DEAD_WAIT;
    [FieldOffset(0)]
    public ActEvent_ALIVE                   data_ALIVE;
    [FieldOffset(0)]
    public ActEvent_CHANGE_TGT              data_CHANGE_TGT;
    [FieldOffset(0)]
    public ActEvent_CHANGE_TGT_YOYAKU       data_CHANGE_TGT_YOYAKU;
    [FieldOffset(0)]
    public ActEvent_CLEAR_MAHOU             data_CLEAR_MAHOU;
    [FieldOffset(0)]
    public ActEvent_CLEAR_OK                data_CLEAR_OK;
    [FieldOffset(0)]
    public ActEvent_TAKARA_GET              data_TAKARA_GET;
    /// <summary>
    /// The boss attack members below overlap too, so data written as one and read as another comes
    /// back as reinterpreted bytes, not a conversion.
    /// </summary>
    [FieldOffset(0)]
    public ActEvent_ATTACK_BOSS             data_ATTACK_BOSS;
    [FieldOffset(0)]
    public ActEvent_ATTACK_BOSS_SYNC        data_ATTACK_BOSS_SYNC;
    [FieldOffset(0)]
    public ActEvent_ATTACK_BOSS_SYNC_OK     data_ATTACK_BOSS_SYNC_OK;
    [FieldOffset(0)]
    public ActEvent_ATTACK_BOSS_SYNC_END_OK data_ATTACK_BOSS_SYNC_END_OK;
    [FieldOffset(0)]
    public ActEvent_ATTACK_BOSS_SKIP        data_ATTACK_BOSS_SKIP;
    [FieldOffset(0)]
    public ActEvent_ATTACK_BOSS_CHECK       data_ATTACK_BOSS_CHECK;
    [FieldOffset(0)]
    public ActEvent_GMK_SWITCH              data_GMK_SWITCH;
    [FieldOffset(0)]
    public ActEvent_IKARI                   data_IKARI;
    [FieldOffset(0)]
    public ActEvent_CHAT                    data_CHAT;
    [FieldOffset(0)]
    public ActEvent_EXIT                    data_EXIT;
    [FieldOffset(0)]
    public ActEvent_CONTINUE_FRIEND_SEND    data_CONTINUE_FRIEND_SEND;
    [FieldOffset(0)]
    public ActEvent_CONTINUE_FRIEND_RECV    data_CONTINUE_FRIEND_RECV;
    [FieldOffset(0)]
    public ActEvent_HELP_CALL               data_HELP_CALL;
    [FieldOffset(0)]
    public ActEvent_COMBO_SKILL             data_COMBO_SKILL;
    [FieldOffset(0)]
    public ActEvent_FLY_HIT_COUNT           data_FLY_HIT_COUNT;
    [FieldOffset(0)]
    public ActEvent_DOOR_IN_OPEN            data_DOOR_IN_OPEN;
    [FieldOffset(0)]
    public ActEvent_SET_POS                 data_SET_POS;
    [FieldOffset(0)]
    public ActEvent_NEXT_IN                 data_NEXT_IN;
    [FieldOffset(0)]
    public ActEvent_SKILL_CHANGE            data_SKILL_CHANGE;
    [FieldOffset(0)]
    public ActEvent_GAME_OVER               data_GAME_OVER;
    [FieldOffset(0)]
    public ActEvent_HEAL_STONE_GET          data_HEAL_STONE_GET;
    [FieldOffset(0)]
    public ActEvent_HANYOU                  data_HANYOU;
    [FieldOffset(0)]
    public ActEvent_RAID_DEAD_OK            data_RAID_DEAD_OK;
    /// <summary>
    /// A new event kind needs another member here at offset zero; any other offset would place it
    /// beside the others instead of over them.
    /// </summary>
    [FieldOffset(0)]
    public ActEvent_START_TIME              data_START_TIME;

}
