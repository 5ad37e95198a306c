/*
 * Starts the viewer. With the screen black and input locked, it collects the monster and commander
 * setups under m_ViewerFolder, sizes and builds the stage, and lets a context object build the
 * battle script. It then fades in and starts the director.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")] public class AnimLogViewerApplicationScript : MonoBehaviour
{
  protected GameObject m_OuterUI;

  public UIManager m_UIManager;

  public AnimLogComponentsScript m_Components;
  public GameObject m_ViewerFolder;
  
  /// <summary>
  /// Largest m_HC among the given monsters, or 0 for an empty array.
  /// </summary>
  private int MaximumHC(AnimLogViewerMonsterScript[] monsters)
  {
    int max = 0;
    for(int i=0;i<monsters.Length;i++)
    {
      max = System.Math.Max(monsters[i].m_HC, max);
    }
    return max;
  }

  private IEnumerator CoStart()
  {
    FadeManager.SetBlack();
    // OKボタンの非アクティブ化
    if(m_UIManager){
        m_UIManager.LockInput();
    }

    AnimLogViewerMonsterScript[] monsters = m_ViewerFolder.GetComponentsInChildren<AnimLogViewerMonsterScript>();
    AnimLogViewerCommanderScript[] commanders = m_ViewerFolder.GetComponentsInChildren<AnimLogViewerCommanderScript>();
    for(int i=0;i<commanders.Length;i++)
    {
      // Any side other than ATTACK counts as defence; with several commanders on one side, the
      // last one found wins.
      if(commanders[i].m_Side == Report.BTL_SIDE_KIND.ATTACK)
      {
        AnimLog.Character.m_CmdAttack = commanders[i].name;
      }else{
        AnimLog.Character.m_CmdDefense = commanders[i].name;
      }
    }
    
    // One unit per 20 HC of the strongest monster, with a minimum of 10: 300 HC gives 15, while
    // 150 HC gives 7 and so 10.
    int unitCount = MaximumHC(monsters) / 20;
    m_Components.m_UnitCount = System.Math.Max(10, unitCount);
    m_Components.m_Stage.Init(monsters, m_Components.m_UnitCount);
    m_Components.m_Stage.Init(commanders);

    AnimLogViewerContextScript context =
       m_ViewerFolder.GetComponentInChildren<AnimLogViewerContextScript>();
    if(context != null)
    {
      context.Setup(m_Components);
    }

    FadeManager.BlackIn(0.2f);
    // The director starts only after the 0.2 second fade, while input is still locked.
    yield return new WaitForSeconds(0.2f);

    m_Components.m_Director.Play();
    // OKボタンのアクティブ化
    if(m_UIManager){
        m_UIManager.UnlockInput();
    }
  }

  void Start()
  {
    StartCoroutine(CoStart());
  }
}
