/*
 * Start makes the group play its heal with m_Recover and spawns a number popup showing that
 * amount. It also starts a one-second timer for the popup and plays the recover sound. Update
 * returns the group to idle once it stops acting and then drops it, and separately counts the
 * timer down and destroys the popup. Done is true only when both are released.
 */
using UnityEngine;

namespace AnimLog.Action
{
  //======================================================================
  // 回復
  //======================================================================
  public class Heal : BaseAction
  {
    public AnimLogGroupMonsterScript  m_Group;
    public int                        m_Recover;

    protected GameObject  m_Instance;   // インスタンス
    protected float       m_Elapsed;    // 経過時間
    protected float       m_EndTime;    // 終了するまでの時間
      
    public Heal()
    {
    }
    
    //クラスの初期化
    public override void
    Start()
    {
      if ( m_Group == null )
      {
        // With no group nothing is spawned, so Done is already true on the first check.
        return;
      }


      m_Group.Act_Heal( m_Recover );
      
      // 演出
      m_Instance = Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropDamageNumber) as GameObject;
      SceneManager.AppendSceneRoot(m_Instance);
      // Adds the group's position plus 100 units up to the prefab's own position, placing the
      // number above the group.
      m_Instance.transform.position += m_Group.transform.position + new Vector3(0.0f, 100.0f, 0.0f);
      AnimLogEffectNumberScript Number = m_Instance.GetComponent<AnimLogEffectNumberScript>();
      if( Number != null ) Number.Set(false, m_Recover);

      m_Elapsed   = 0.0f;
      m_EndTime   = 1.0f;
      
      ApplayPlaybackRate(m_Group);
      ApplayPlaybackRate(m_Instance);
      
      // SE
      m_Components.m_Properties.Sounds.m_SE_Recover.Play();
    }
    
    //アクションの更新
    public override void
    Update()
    {
      if ( m_Group != null )
      {
        if ( !m_Group.isActing )
        {
          m_Group.Act_Idle();

          // null参照をしない
          m_Group = null;
        }
      }
      
      if( m_Instance != null )
      {
        // The timer is scaled by the playback rate; at rate 2 the popup goes after 0.5 seconds of
        // real time.
        m_Elapsed += Time.deltaTime * m_PlaybackRate;
        if( m_Elapsed >= m_EndTime )
        {
          Destroy( m_Instance );
          m_Instance = null;
        }
      }
    }
    
    //アクションの終了判定
    //=> Trueで終了
    public override bool
    Done()
    {
      return ( (m_Group == null) && (m_Instance == null) );
    }
    
    //アクションの開放
    public override void
    Clear()
    {
      // The group is not touched here; only the popup is destroyed.
      if( m_Instance )
      {
        Destroy(m_Instance);
        m_Instance = null;
      }
    }
  }
}
