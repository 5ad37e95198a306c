/*
 * Editor components that each describe one battle log event. AnimLogViewerContextScript calls
 * PushScript on them in array order, and each override pushes its event into the shared
 * AnimLog.SentenceContext.
 */
using UnityEngine;

[AddComponentMenu("")] public class AnimLogViewerCmdBaseScript : MonoBehaviour
{
  /// <summary>
  /// The base version pushes nothing, so a plain base component in the command list is skipped.
  /// </summary>
  public virtual void PushScript(AnimLog.SentenceContext context)
  {
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdBTL_ENDScript : AnimLogViewerCmdBaseScript
{
  public Report.BTL_END_RESULT m_Result = Report.BTL_END_RESULT.WIN;

  /// <summary>
  /// Opens a new cut first, then adds the result caption and a wait.
  /// </summary>
  public override void PushScript(AnimLog.SentenceContext context)
  {
    context.IncrementCut();
    context.PushCaptionResult(m_Result);
    context.PushWait();
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdC_SKLScript : AnimLogViewerCmdBaseScript
{
  public AnimLogViewerCommanderScript m_Commander;
  public int m_CommandID = 0;

  public override void PushScript(AnimLog.SentenceContext context)
  {
    // The commander's character is rebuilt from its fields on every call.
    context.PushCSkl(m_Commander.Character(), m_CommandID);
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdM_BUFFScript : AnimLogViewerCmdBaseScript
{
  public AnimLogViewerMonsterScript m_Monster;
  public Report.BTL_BUF_TYPE m_Type = Report.BTL_BUF_TYPE.ATTACK;
  public Report.BTL_BUF_ACT_KIND m_Kind = Report.BTL_BUF_ACT_KIND.ADD;
  /// <summary>
  /// A fractional value set in the inspector; PushScript scales it to an integer.
  /// </summary>
  public float m_Value = 0.1f;

  public override void PushScript(AnimLog.SentenceContext context)
  {
    AnimLog.BufferData data = new AnimLog.BufferData();
    data.m_Type = m_Type;
    data.m_Kind = m_Kind;
    // Scaled by 1000 and truncated toward zero: 0.1 becomes 100 and 0.0015 becomes 1.
    data.m_Val = (int)(m_Value * 1000);
    context.PushBuff(m_Monster.Character(), data);
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdM_DMGScript : AnimLogViewerCmdBaseScript
{
  public enum DamageType
  {
    NONE = 0,
    NORMAL,
    PIERCE,
    CLEAVE,
    BOMB_ALL,
    BOMB_CROSS,
  };

  public AnimLogViewerMonsterScript m_Monster;
  public DamageType m_DamageType;
  public int m_Damage = 10;
  public int m_NextHP = 100;
  public float m_DamageRate = 1.0f;

  public override void PushScript(AnimLog.SentenceContext context)
  {
    // The enum becomes a plain integer code from 0 to 5 in declaration order; an unlisted value
    // falls into the NORMAL branch and gives 1.
    int damageType = 0;

    switch(m_DamageType)
    {
    case DamageType.NORMAL:
    default:
      damageType = 1;
      break;

    case DamageType.NONE:
      damageType = 0;
      break;

    case DamageType.PIERCE:
      damageType = 2;
      break;

    case DamageType.CLEAVE:
      damageType = 3;
      break;

    case DamageType.BOMB_ALL:
      damageType = 4;
      break;

    case DamageType.BOMB_CROSS:
      damageType = 5;
      break;
    }
    context.PushDamage(m_Monster.Character(), m_Damage, m_NextHP, m_DamageRate, damageType);
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdM_FAILScript : AnimLogViewerCmdBaseScript
{
  public AnimLogViewerMonsterScript m_Monster;
  
  public override void PushScript(AnimLog.SentenceContext context)
  {
    context.PushMFail(m_Monster.Character());
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdM_KILLScript : AnimLogViewerCmdBaseScript
{
  public AnimLogViewerMonsterScript m_Monster;
  
  public override void PushScript(AnimLog.SentenceContext context)
  {
    context.PushDie(m_Monster.Character());
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdM_MISSScript : AnimLogViewerCmdBaseScript
{
  public AnimLogViewerMonsterScript m_Monster;
  
  public override void PushScript(AnimLog.SentenceContext context)
  {
    // Unlike the other monster commands, this one skips a missing monster and pushes nothing.
    if(m_Monster == null){ return; }
    context.PushMMiss(m_Monster.Character());
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdM_RDMGScript : AnimLogViewerCmdBaseScript
{
  public AnimLogViewerMonsterScript m_Monster;
  public int m_Damage = 10;
  public int m_NextHP = 100;

  public override void PushScript(AnimLog.SentenceContext context)
  {
    // Pushes the damage and the HP left after it, but unlike M_DMG it passes no rate or damage
    // type.
    context.PushRDamage(m_Monster.Character(), m_Damage, m_NextHP);
  }
}

[AddComponentMenu("")] public class AnimLogViewerCmdM_SKLScript : AnimLogViewerCmdBaseScript
{
  public AnimLogViewerMonsterScript m_Monster;
  public int m_SkillID;

  public override void PushScript(AnimLog.SentenceContext context)
  {
    // Passes the skill ID together with the monster's attack type as its 0 to 14 card code.
    context.PushMSkl(m_Monster.Character(), m_SkillID, m_Monster.CardAttackType);
  }
}
