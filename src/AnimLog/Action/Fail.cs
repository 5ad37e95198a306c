/*
 * Supplies the failure motion by calling Act_Fail on whichever group is passed to ActMotion.
 */
using UnityEngine;

namespace AnimLog.Action
{
  //======================================================================
  // 失敗アクション
  //======================================================================
  public class Fail : BaseMotionAction
  {
    public Fail()
    {
    }
    
    public override void
    ActMotion( AnimLogGroupMonsterScript Group )
    {
      Group.Act_Fail();
    }
  }
}
