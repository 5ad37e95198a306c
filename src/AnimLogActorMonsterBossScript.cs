/*
 * Drives one enemy sprite. Init(desc) builds it from m_Prefab, mirrors it by card_direction,
 * clones a hidden copy for cut-ins, textures both and may attach a gold or silver particle effect,
 * then starts idling. The Act_ methods choose Animation clips by move type and set m_Acting, which
 * isActing combines with Animation.isPlaying. Update runs the death sequence: Act_Die zeroes a
 * timer, the next frame marks the actor dead and plays the die clip, and half a second after that
 * clip ends the object is deactivated. Act_Heal revives a dead actor. Start builds a placeholder
 * only if Init never ran.
 */
using UnityEngine;

[AddComponentMenu("")]
//敵キャラ切り替え
public class AnimLogActorMonsterBossScript : MonoBehaviour
{
  public GameObject              m_Prefab;               // 使用するプレハブ
  
  protected GameObject  m_VariationEffect;  // 種別によってはエフェクトを付ける

  protected GameObject  m_Instance;       // プレハブから生成されたインスタンス
  protected GameObject  m_InstanceCutIn;  // カットイン用インスタンス
  protected MonsterInitDesc  m_Data;
  /// <summary>
  /// Set by most Act_ methods; isActing reports true only while this is set and a clip is actually
  /// playing.
  /// </summary>
  protected bool      m_Acting;           // アクション中フラグ
  protected int       m_ID;               // キャラのID
  protected int       m_MoveType;         // アニメーションの移動タイプ
  protected int       m_HC;               // ココロカウント
  protected int       m_TexID;            // テクスチャのID
  protected float     m_PlayBackRate = 1.0f;    // 再生速度
  
  protected bool      m_Live = true;      // 生存フラグ
  
  /// <summary>
  /// Negative means idle; zero or more means counting down, and crossing below zero triggers the
  /// die clip in Update.
  /// </summary>
  protected float     m_DieTimer = -1.0f; // 死亡演出カウント -1.0はなにもしない
  protected float     m_VanishTimer = -1.0f;  // 消去演出用カウント -1.0でなにもしない
  
  public AnimLogActorMonsterBossScript()
  {
  }

  // 再生速度を設定する
  public void
  SetPlayBackRate(float rate)
  {
    // Zero or negative rates are ignored, so SetPlayBackRate(0) keeps the previous value, 1.0 by
    // default.
    if( rate > 0.0f ) m_PlayBackRate = rate;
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
          // The placeholder uses a fixed default texture and no flip; its cut-in copy below is
          // left active.
          Object obj = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_10000100", typeof( Texture2D ) );
          if( obj ) {
            Texture2D texture = obj as Texture2D;
            if ( texture ) sprite.SetTexture( texture );
          }
        }

        m_InstanceCutIn = Instantiate( m_Instance ) as GameObject;
        SceneManager.AppendSceneRoot( m_InstanceCutIn );
      }
    }
  }

  //親オブジェクトを指定する
  public void
  AttachToSlot(GameObject Slot)
  {
    if ( Slot == null )
    {
      return;
    }
    
    transform.parent        = Slot.transform;
    transform.localPosition = Vector3.zero;
  }



  //アニメーション部分を開放する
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
    if( m_VariationEffect )
    {
      Destroy( m_VariationEffect );
      m_VariationEffect = null;
    }
  }

  //再生情報を設定する
  public void Init(MonsterInitDesc mns)
  {
    // A null description is ignored; m_Data stays null and Start builds the placeholder.
    if( mns == null ) return;
    m_Data = mns;
    m_ID = mns.id;
    m_MoveType = mns.card_move_type;
    m_HC = mns.hc;
    m_TexID = mns.t_id;

    Init();
  }


  //初期化
  private void Init()
  {
    // 親オブジェクトからインスタンスを生成する
    m_Instance = Instantiate( m_Prefab ) as GameObject;
    m_Instance.transform.parent = transform;
    m_Instance.transform.localPosition = Vector3.zero;

    // Direction 1 negates local x. Direction 0 undoes any mirroring inherited from parents: lossy
    // x of -1 flips local x so the world facing is positive. Other values leave the scale alone.
    if( m_Data.card_direction == 1 )
    {
      Vector3 scale = m_Instance.transform.localScale;
      scale.x *= -1;
      m_Instance.transform.localScale = scale;
    }
    else if( m_Data.card_direction == 0 )
    {
      Vector3 scale = m_Instance.transform.lossyScale;
      if( scale.x < 0 )
      {
        Vector3 scale2 = m_Instance.transform.localScale;
        scale2.x *= -1;
        m_Instance.transform.localScale = scale2;
      }
    }
    
    // Cloned before the texture and the variation effect are added, so the clone is textured
    // separately below and never gets the effect.
    m_InstanceCutIn = Instantiate( m_Instance ) as GameObject;
    SceneManager.AppendSceneRoot( m_InstanceCutIn );
    m_InstanceCutIn.SetActive( false );


    // テクスチャを設定
    if( m_TexID < 0 )
    {
      // A negative t_id in the description means the texture id comes from the monster database
      // entry.
      MonsterDataBase.Monster  data = AppGlobal.GetMonster( m_ID );
      m_TexID = data.t_id;
    }
    Texture2D  texture = null;
    // For m_TexID 5 this loads "Cards/AnimationLog/Textures/btl_5"; if missing, the default
    // texture is used.
    string name = string.Format("Cards/AnimationLog/Textures/btl_{0}", m_TexID);
    Object obj = ResourceManager.Load( name, typeof( Texture2D ) );
    if( obj == null )
    {
      obj = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_10000100", typeof( Texture2D ) );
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
      
      sprite = m_InstanceCutIn.GetComponent<SimpleSprite>();
      if( sprite != null )
      {
        sprite.SetTexture(texture);
      }
    }

    
    // 種別によってエフェクトを付ける
    if( m_Data.variation == 1 ) // 金エフェクト
    {
      GameObject prefab = ResourceManager.Load("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_star", typeof(GameObject)) as GameObject;
      m_VariationEffect = Instantiate(prefab) as GameObject;
      // Parented under the sprite so it follows its position and flip, but Clear still destroys it
      // explicitly; any variation other than 1 or 2 gets no effect.
      m_VariationEffect.transform.parent = m_Instance.transform;
      m_VariationEffect.SetActive(true);
      if( m_Data.is_large_size )
      {
        // Large monsters get the effect scaled 1.5 times in x and y.
        m_VariationEffect.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
      }
    }
    else if ( m_Data.variation == 2 ) // 銀エフェクト
    {
      GameObject prefab = ResourceManager.Load("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_diamond", typeof(GameObject)) as GameObject;
      m_VariationEffect = Instantiate(prefab) as GameObject;
      m_VariationEffect.transform.parent = m_Instance.transform;
      m_VariationEffect.SetActive(true);
      if( m_Data.is_large_size )
      {
        m_VariationEffect.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
      }
    }
    
    
    // Leaves the actor idling with m_Acting false.
    Act_Idle();
  }
  
  
  //エフェクトヒットの位置を取得
  public Vector3 GetHitEffectPos()
  {
    // Offset from this object's local position: 50 units up and -10 on z.
    return (transform.localPosition + new Vector3(0.0f, 50.0f, -10.0f));
  }



  //カットイン用のインスタンスを取得
  public GameObject GetCutInInstance()
  {
    return m_InstanceCutIn;
  }

  protected Animation Anim
  {
    get {
      // Looked up on every access, so the search covers children added after Init.
      return GetComponentInChildren<Animation>();
    }
  }

  public bool isActing
  {
    get {
      if ( m_Acting == false ) {
        return false;
      }
      
      Animation animation = Anim;
      if ( animation != null ) {
        if ( animation.isPlaying ) {
          return true;
        }
      }

      return false;
    }
  }

  //棒立ち
  public void
  Act_Idle()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      if( m_MoveType == 0) {
        // Random.Range with ints excludes the upper bound, so this picks clip 101 or 102 (001 or
        // 002 for other move types); idling does not count as acting.
        animation.Play(string.Format("idle_l_10{0}", Random.Range(1, 3)));
      }
      else {
        animation.Play(string.Format("idle_l_00{0}", Random.Range(1, 3)));
      }
      
      m_Acting = false;
    }
  }
  
  //歩く
  public void
  Act_Walk()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      if( m_MoveType == 0) {
        // Same random pick as idle, but walking sets m_Acting.
        animation.Play(string.Format("walk_l_10{0}", Random.Range(1, 3)));
      }
      else {
        animation.Play(string.Format("walk_l_00{0}", Random.Range(1, 3)));
      }
      m_Acting = true;
    }
  }

  //攻撃(ブロー)
  public void
  Act_AttackBlow()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      if( m_MoveType == 0) {
        animation.Play("attack_sht_l_101");
      }
      else {
        animation.Play("attack_sht_l_001");
      }
      m_Acting = true;
    }
  }
  
  //攻撃(シュート)
  public void
  Act_AttackShoot(int type)
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      // Type 4 plays the first long-range clip; any other type plays the second.
      if( type == 4 ) {
        if( m_MoveType == 0) {
          animation.Play("attack_lng_l_101");
        }
        else {
          animation.Play("attack_lng_l_001");
        }
      }
      else {
        if( m_MoveType == 0) {
          animation.Play("attack_lng_l_102");
        }
        else {
          animation.Play("attack_lng_l_002");
        }
      }
      m_Acting = true;
    }
  }

  //フラッシュ
  public void
  Act_Flash()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      // Flash, Fail and WSklBk all play this same skill clip.
      animation.Play("skill_st_l_001");
      m_Acting = true;
    }
  }
  
  //被ダメージ
  public void
  Act_DamageHit()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      animation.Play("damage_l_001");
      m_Acting = true;
    }
  }
  
  //死ぬ
  public void
  Act_Die()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    // No clip plays here; m_Acting is set without a clip, and the die clip starts when Update
    // drives the timer below zero, normally on the next frame.
    m_Acting = true;
    m_DieTimer = 0.0f; // 死亡アクションカウント開始
    
    // 変種エフェクトを止める
    if( m_VariationEffect ){
      // Only emission stops; particles already emitted finish, and Update hides the effect once
      // the system is no longer alive.
      m_VariationEffect.particleSystem.enableEmission = false;
    }
  }


  //判定失敗
  public void
  Act_Fail()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      animation.Play("skill_st_l_001");
      m_Acting = true;
    }
  }

  //聖文字バリア発動
  public void
  Act_WSklBk()
  {
    if( !m_Live ) return; //生きていないときは再生しない
    Animation animation = Anim;
    if ( animation != null ) {
      animation.Play("skill_st_l_001");
      m_Acting = true;
    }
  }

  //回復（ヒーラー）
  public void
  Act_Heal()
  {
    // Reviving reactivates the object, cancels both timers, plays the resurrection clip and
    // restarts the variation effect.
    if( !m_Live ) //死んでいるときは蘇生する
    {
      m_Live = true;
      (gameObject as GameObject).SetActive(true);
      m_DieTimer = -1.0f;
      m_VanishTimer = -1.0f;
      
      Animation animation = Anim;
      if ( animation != null ) {
        animation.Play("resurrection_l_001");
        m_Acting = true;
      }

      // 変種エフェクトを再開
      if( m_VariationEffect ) {
        m_VariationEffect.SetActive(true);
        m_VariationEffect.particleSystem.enableEmission = true;
      }
    }
    else if( !m_Acting )
    {
      Animation animation = Anim;
      if ( animation != null ) {
        animation.Play("skill_st_l_001");
      }
      m_Acting = true;
    }
  }


  public bool Live
  {
    get{
      return m_Live;
    }
  }

  //ランタイム用更新処理
  private void Update()
  {
    //死亡アクションのカウント
    if( m_DieTimer >= 0.0f ) {
      m_DieTimer -= Time.deltaTime;
      // Crossing below zero marks the actor dead, so every Act_ method except Act_Heal is ignored
      // from here on.
      if( m_DieTimer < 0.0f ) {
        m_Live = false;
        Animation animation = Anim;
        if ( animation != null ) {
          animation.Play("die_l_001");
          m_Acting = true;
        }
      }
    }
    
    //死亡アニメが終わったら消去カウント開始
    if( m_Acting && !isActing ) {
      if( !m_Live ) {
        // Half a second after the die clip ends, the object is deactivated, which also stops this
        // Update from running.
        m_VanishTimer = 0.5f;
      }
      m_Acting = false;
    }
    
    if( m_VanishTimer >= 0.0f ) {
      m_VanishTimer -= Time.deltaTime;
      if( m_VanishTimer < 0.0f ) {
        (gameObject as GameObject).SetActive(false);
      }
    }
    
    // 変種エフェクトが終わったら非表示
    if( m_VariationEffect && !m_VariationEffect.particleSystem.IsAlive() ) {
      // Hides the effect after its particles die out, for example after Act_Die stopped its
      // emission.
      m_VariationEffect.SetActive( false );
    }
  }
}
