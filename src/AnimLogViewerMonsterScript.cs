/*
 * Describes one monster for the viewer and converts its inspector settings into the numeric codes,
 * report structure and animation character used elsewhere. Its m_HC also sets the stage's unit
 * count when the viewer starts.
 */
using UnityEngine;

[AddComponentMenu("")] public class AnimLogViewerMonsterScript : MonoBehaviour
{
  public enum Move_Type
  {
    Walk = 0,
    Fly,
  }
  
  /// <summary>
  /// The first six values name single cells, front row and then back row; Left, Center and Right
  /// name a whole column across both rows.
  /// </summary>
  public enum Position
  {
    FrontLeft = 0,
    FrontCenter,
    FrontRight,
    BackLeft,
    BackCenter,
    BackRight,

    // 全域
    Left,
    Center,
    Right,
  }
  
  public enum AttackType
  {
    Slash = 0,
    Blow,
    Pierce,
    Bite,
    Arrow,
    Magic,
    MagicDistance,
    Flame,
    FlameDistance,
    Ice,
    IceDistance,
    Rock,
    RockDistance,
    Wind,
    WindDistance,
  }

  public int m_ID = 0;
  public string m_MonsterName;
  public Move_Type m_MoveType = Move_Type.Walk;
  public Report.BTL_SIDE_KIND m_Side = Report.BTL_SIDE_KIND.ATTACK;
  public Position m_Position = Position.FrontLeft;
  public AttackType m_AttackType = AttackType.Slash;
  public int m_Edition = 0;

  public int m_HC = 100;

  /// <summary>
  /// Walk gives 0 and every other move type gives 1.
  /// </summary>
  public int CardMoveType
  {
    get{
      return m_MoveType == Move_Type.Walk ? 0 : 1;
    }
  }

  public int CardAttackType
  {
    get{
      return GetCardAttackType(m_AttackType);
    }
  }

  /// <summary>
  /// Codes follow declaration order, from Slash 0 to WindDistance 14; any other value falls back to
  /// 0.
  /// </summary>
  private int GetCardAttackType(AttackType type)
  {
    switch(type)
    {
    case AttackType.Slash:
      return 0;
    case AttackType.Blow:
      return 1;
    case AttackType.Pierce:
      return 2;
    case AttackType.Bite:
      return 3;
    case AttackType.Arrow:
      return 4;
    case AttackType.Magic:
      return 5;
    case AttackType.MagicDistance:
      return 6;
    case AttackType.Flame:
      return 7;
    case AttackType.FlameDistance:
      return 8;
    case AttackType.Ice:
      return 9;
    case AttackType.IceDistance:
      return 10;
    case AttackType.Rock:
      return 11;
    case AttackType.RockDistance:
      return 12;
    case AttackType.Wind:
      return 13;
    case AttackType.WindDistance:
      return 14;
    default:
      return 0;
    }
  }

  /// <summary>
  /// A six-bit mask with the front row in bits 0 to 2 and the back row in bits 3 to 5. A column
  /// sets both rows, so Center gives 2 | 16 = 18. An unlisted value gives 0.
  /// </summary>
  private int PositionToMask(Position pos)
  {
    int ret = 0;
    switch(pos)
    {
    case Position.FrontLeft:
      ret = 1 << 0;
      break;
    case Position.FrontCenter:
      ret = 1 << 1;
      break;
    case Position.FrontRight:
      ret = 1 << 2;
      break;
    case Position.BackLeft:
      ret = 1 << 3;
      break;
    case Position.BackCenter:
      ret = 1 << 4;
      break;
    case Position.BackRight:
      ret = 1 << 5;
      break;
    case Position.Left:
      ret = (1 << 0) | (1 << 3);
      break;
    case Position.Center:
      ret = (1 << 1) | (1 << 4);
      break;
    case Position.Right:
      ret = (1 << 2) | (1 << 5);
      break;
    }
    return ret;
  }
  
  /// <summary>
  /// Only the ID, HC before, edition and position come from the fields; HC after, the levels and
  /// stamina are set to 0.
  /// </summary>
  protected SIM_ReportBattleDetail.SIM_BattleMonster Sim()
  {
    SIM_ReportBattleDetail.SIM_BattleMonster mon = new SIM_ReportBattleDetail.SIM_BattleMonster();
    mon.id = m_ID;
    mon.hc_before = m_HC;
    mon.hc_after = 0;
    mon.lev_before = 0;
    mon.lev_after = 0;
    mon.stamina = 0;
    mon.edition_type = m_Edition;
    mon.posmask = PositionToMask(m_Position);
    return mon;
  }

  /// <summary>
  /// Builds the init description from Sim and sets t_id to the same ID.
  /// </summary>
  public MonsterInitDesc InitDesc()
  {
    MonsterInitDesc desc = new MonsterInitDesc(Sim());
    desc.t_id = this.m_ID;
    return desc;
  }

  public AnimLog.Character Character()
  {
    AnimLog.Character character = new AnimLog.Character();
    character.m_ID = m_ID;
    character.m_Side = m_Side;
    // Uses the position mask as the position, where commanders use 999.
    character.m_Pos = PositionToMask(m_Position);
    character.m_Name = m_MonsterName;
    return character;
  }
}
