/*
 * Supplies the barrier-skill motion by calling Act_WSklBk on the group passed to ActMotion; Clear
 * is overridden to do nothing.
 */
using UnityEngine;

namespace AnimLog.Action
{
  //======================================================================
  // 聖文字バリア発動アクション
  //======================================================================
  public class WSklBk : BaseMotionAction
  {
    public WSklBk()
    {
    }
    
    public override void
    ActMotion( AnimLogGroupMonsterScript Group )
    {
      Group.Act_WSklBk();
    }
    public override void Clear()
    {
    }
  }
}
