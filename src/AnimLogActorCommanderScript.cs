/*
 * Builds a commander sprite from m_Prefab under this object and mirrors it according to the
 * commander's card_direction. A hidden copy goes to the scene root for cut-ins, and both get the
 * texture named by the commander's t_id, with a default texture as fallback. Init(cmd) supplies
 * the id before building; Start builds a placeholder only when no data was given and nothing was
 * built. Clear destroys both instances, and AttachToSlot moves this object under a slot.
 */
using UnityEngine;

[AddComponentMenu("")]
//司令官キャラ切り替え
public class AnimLogActorCommanderScript : MonoBehaviour
{
  public GameObject              m_Prefab;               // 使用するプレハブ

  protected GameObject  m_Instance;       // プレハブから生成されたインスタンス
  protected GameObject  m_InstanceCutIn;  // カットイン用インスタンス
  /// <summary>
  /// Non-null once Init(cmd) has run; Start uses this to skip its placeholder build.
  /// </summary>
  protected SIM_ReportBattleDetail.SIM_BattleCommander m_Data;
  protected int         m_ID;           // キャラのID

  public AnimLogActorCommanderScript()
  {
  }

  public void Clear()
  {
    if( m_Instance )
    {
      Destroy( m_Instance );
      m_Instance = null;
    }
    if( m_InstanceCutIn )
    {
      Destroy( m_InstanceCutIn );
      m_InstanceCutIn = null;
    }
  }

  public void Init( SIM_ReportBattleDetail.SIM_BattleCommander cmd )
  {
    // A null commander leaves m_Data null, so Start later builds the placeholder instead.
    if( cmd == null ) return;
    m_Data = cmd;
    m_ID = cmd.id;

    Init();
  }

  /// <summary>
  /// Reads m_ID, which stays 0 unless Init(cmd) set it first.
  /// </summary>
  public void Init()
  {
    // 親オブジェクトからインスタンスを生成する
    m_Instance = Instantiate( m_Prefab ) as GameObject;
    m_Instance.transform.parent = transform;
    m_Instance.transform.localPosition = Vector3.zero;

    CommanderDataBase.Commander cmd = AppGlobal.GetCommander( m_ID );
    // Direction 1 mirrors by negating local x scale. Direction 0 forces an unmirrored world
    // facing: with a parent x scale of -1 and local 1, lossy x is -1, so local becomes -1 and the
    // net is 1. Other values leave the scale alone.
    if( cmd.card_direction == 1 )
    {
      Vector3 scale = m_Instance.transform.localScale;
      scale.x *= -1;
      m_Instance.transform.localScale = scale;
    }
    else if( cmd.card_direction == 0 )
    {
      Vector3 scale = m_Instance.transform.lossyScale;
      if( scale.x < 0 )
      {
        Vector3 scale2 = m_Instance.transform.localScale;
        scale2.x *= -1;
        m_Instance.transform.localScale = scale2;
      }
    }
    
    // Cloned after the flip so the copy keeps the same local scale; it stays hidden until a cut-in
    // takes it through GetCutInInstance.
    m_InstanceCutIn = Instantiate( m_Instance ) as GameObject;
    SceneManager.AppendSceneRoot( m_InstanceCutIn );
    m_InstanceCutIn.SetActive( false );


    // テクスチャを設定
    CommanderDataBase.Commander   data = AppGlobal.GetCommander( m_ID );
    int    texture_id = data.t_id;

    Texture2D  texture = null;
    // For t_id 5 this loads "Cards/AnimationLog/Textures/btl_5".
    string name = string.Format("Cards/AnimationLog/Textures/btl_{0}", texture_id);
    Object obj = ResourceManager.Load( name, typeof( Texture2D ) );
    if( obj == null )
    {
      obj = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_20000100", typeof( Texture2D ) );
    }
    if( obj != null )
    {
      texture = obj as Texture2D;
    }

    if( texture )
    {
      SimpleSprite  sprite = m_Instance.GetComponent<SimpleSprite>();
      if( sprite != null )
      {
        sprite.SetTexture(texture);
      }
      
      // The clone was made before the texture was loaded, so it needs its own SetTexture call.
      sprite = m_InstanceCutIn.GetComponent<SimpleSprite>();
      if( sprite != null )
      {
        sprite.SetTexture(texture);
      }
    }
  }

  //親オブジェクトを指定する
  public void
  AttachToSlot(GameObject Slot)
  {
    // A null slot is ignored and the object stays where it is.
    if ( Slot == null )
    {
      return;
    }
    
    transform.parent        = Slot.transform;
    transform.localPosition = Vector3.zero;
  }

  //カットイン用のインスタンスを取得
  public GameObject GetCutInInstance()
  {
    return m_InstanceCutIn;
  }

  //ランタイム用初期化処理
  private void Start()
  {
    //親オブジェクトがない実行をしている場合のみ
    //初期化を行う
    if ( m_Data == null )
    {
      if ( m_Instance == null )
      {
        // 親オブジェクトからインスタンスを生成する
        m_Instance = Instantiate( m_Prefab ) as GameObject;
        m_Instance.transform.parent = transform;

        SimpleSprite  sprite = m_Instance.GetComponent<SimpleSprite>();
        if( sprite != null )
        {
          // The placeholder always uses the default texture, copies it with Instantiate and then
          // unloads the loaded asset; no flip or position reset is applied.
          Object obj = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_20000100", typeof( Texture2D ) );
          if( obj != null )
          {
            Texture2D  texture = Instantiate( obj ) as Texture2D;
            Resources.UnloadAsset( obj );
            obj = null;
            if ( texture )
            {
              sprite.SetTexture(texture);
            }
          }
        }

        // Unlike Init, this cut-in copy is left active.
        m_InstanceCutIn = Instantiate( m_Instance ) as GameObject;
        SceneManager.AppendSceneRoot( m_InstanceCutIn );
      }
    }
  }
}
