/*
 * Three cut-in actions share one lifecycle. Start spawns a cut-in effect prefab and hands it to
 * SceneManager.AppendSceneRoot. It initializes the effect's AnimLogEffectCutinScript with an
 * optional facility image and a display name, applies the playback rate and plays the cut-in
 * sound. Update waits until Utl.isPlaying reports the effect has stopped, then destroys it along
 * with any facility image and nulls the fields, which makes Done return true. Clear destroys
 * whatever is still alive, so an action can be dropped at any stage.
 */
using UnityEngine;

namespace AnimLog.Action
{
  //======================================================================
  // 地図兵器発動アクション
  //======================================================================
  public class CutIn_MapWeapon : BaseAction
  {
    /// <summary>
    /// Selects the facility image and is passed to Report.WeaponName for the caption.
    /// </summary>
    public int    m_Type;     // 地図兵器のタイプ
    public float  m_Value;    // 効力値
    
    protected    GameObject  m_CutInEffect;    // カットイン
    protected    GameObject  m_Image;          // 施設画像
      
    public           CutIn_MapWeapon()
    {
    }
    
    /// <summary>
    /// Every value of m_Type, including 1, reaches the default label, so this returns
    /// "facility_ballista" for any type.
    /// </summary>
    private string ImageName()
    {
      switch (m_Type) {
      case 1:
      default:        return "facility_ballista";

      }
    }
    
    //戦争施設の画像を初期化する
    private GameObject InitImage()
    {
      // The facility object is created even if no texture loads, so Start always has an object to
      // pass to the cut-in and to destroy later.
      GameObject    anm = Instantiate(m_Components.m_Properties.m_Other.m_PrefabFacility) as GameObject;
      SceneManager.AppendSceneRoot(anm);
      anm.transform.localPosition = Vector3.zero;

      SimpleSprite  sprite = anm.GetComponent<SimpleSprite>();
      if ( sprite != null )
      {
        Texture2D  texture = null;
        // For "facility_ballista" this builds "Cards/AnimationLog/Textures/btl_facility_ballista".
        string name = string.Format("Cards/AnimationLog/Textures/btl_{0}", ImageName());
        Object obj = ResourceManager.Load( name, typeof( Texture2D ) );
        if( obj == null )
        {
          // A missing texture falls back to the ballista image; if that also fails, the sprite
          // keeps the prefab's own texture.
          obj = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_facility_ballista", typeof( Texture2D ) );
        }
        if( obj != null )
        {
          texture = obj as Texture2D;
        }
        
        if ( texture )
        {
          sprite.SetTexture(texture);
        }
      }
      
      return anm;
    }


    /// <summary>
    /// The image is built first because it is an argument to cutin.Init further down.
    /// </summary>
    public override void Start()
    {
      // カットイン画像
      m_Image = InitImage();
      
      // カットインアニメーション  
      GameObject    prefab = null;
      // The side is fixed to DEFENSE, so the defense-side cut-in prefab is the one instantiated.
      Report.BTL_SIDE_KIND   Actor_Side = Report.BTL_SIDE_KIND.DEFENSE;

      if( Actor_Side == Report.BTL_SIDE_KIND.ATTACK )
        prefab = m_Components.m_Properties.Skills.m_PrefabCutInASide;
      else
        prefab = m_Components.m_Properties.Skills.m_PrefabCutInDSide;
      
      m_CutInEffect = Instantiate( prefab ) as GameObject;
      
      SceneManager.AppendSceneRoot( m_CutInEffect );
      
      AnimLogEffectCutinScript  cutin = m_CutInEffect.GetComponent<AnimLogEffectCutinScript>();
      if ( cutin != null )
      {
        cutin.Init(m_Image, Report.WeaponName(m_Type), Actor_Side);
      }
      
      // Both objects get the same rate so the facility image stays in step with the cut-in
      // animation.
      ApplayPlaybackRate(m_CutInEffect);
      ApplayPlaybackRate(m_Image);
      
      // SE
      m_Components.m_Properties.Sounds.m_SE_Cutin.Play();
    }

    public override void Update()
    {
      // Once playback ends, both objects are destroyed together; nulling m_CutInEffect is what
      // ends the action through Done.
      if( Utl.isPlaying(m_CutInEffect) == false )
      {
        Destroy(m_CutInEffect);
        m_CutInEffect = null;
        Destroy(m_Image);
        m_Image = null;
      }
    }
    
    public override bool Done()
    {
      // Also true before Start has run, since the field starts out null.
      return ( m_CutInEffect == null );
    }
    
    public override void
    Clear()
    {
      // The Unity object checks skip anything Update already destroyed and nulled, so Clear works
      // before, during or after playback.
      if( m_CutInEffect )
      {
        Destroy(m_CutInEffect);
        m_CutInEffect = null;
      }
      if( m_Image )
      {
        Destroy(m_Image);
        m_Image = null;
      }
    }
  }

  //======================================================================
  // 病院発動アクション
  //======================================================================
  public class CutIn_Hospital : BaseAction
  {
    /// <summary>
    /// The cut-in effect and the hospital image, both owned and destroyed by this action.
    /// </summary>
    protected    GameObject  m_CutInEffect;    // カットイン
    protected    GameObject  m_Image;          // 施設画像
      
    public           CutIn_Hospital()
    {
    }

    private string ImageName()
    {
      // Fixed name; the texture path becomes "Cards/AnimationLog/Textures/btl_facility_hospital".
      return "facility_hospital";
    }

    //戦争施設の画像を初期化する
    private GameObject InitImage()
    {
      GameObject    anm = Instantiate(m_Components.m_Properties.m_Other.m_PrefabFacility) as GameObject;
      SceneManager.AppendSceneRoot(anm);
      anm.transform.localPosition = Vector3.zero;

      SimpleSprite  sprite = anm.GetComponent<SimpleSprite>();
      if ( sprite != null )
      {
        Texture2D  texture = null;
        string name = string.Format("Cards/AnimationLog/Textures/btl_{0}", ImageName());
        Object obj = ResourceManager.Load( name, typeof( Texture2D ) );
        if( obj == null )
        {
          // If the hospital texture is missing, the ballista texture is shown instead.
          obj = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_facility_ballista", typeof( Texture2D ) );
        }
        if( obj != null )
        {
          texture = obj as Texture2D;
        }
        
        if ( texture )
        {
          sprite.SetTexture(texture);
        }
      }
      
      return anm;
    }

    public override void Start()
    {
      // カットイン画像
      m_Image = InitImage();
      
      // カットインアニメーション  
      GameObject    prefab = null;
      // The side is fixed to ATTACK, so the attack-side prefab is used and ATTACK is passed to the
      // cut-in script.
      Report.BTL_SIDE_KIND   Actor_Side = Report.BTL_SIDE_KIND.ATTACK;

      if( Actor_Side == Report.BTL_SIDE_KIND.ATTACK )
        prefab = m_Components.m_Properties.Skills.m_PrefabCutInASide;
      else
        prefab = m_Components.m_Properties.Skills.m_PrefabCutInDSide;


      m_CutInEffect = Instantiate( prefab ) as GameObject;
      
      SceneManager.AppendSceneRoot( m_CutInEffect );
      
      AnimLogEffectCutinScript  cutin = m_CutInEffect.GetComponent<AnimLogEffectCutinScript>();
      if ( cutin != null )
      {
        // The caption comes from Report.HospitalName rather than a weapon type.
        cutin.Init(m_Image, Report.HospitalName(), Actor_Side);
      }
      
      ApplayPlaybackRate(m_CutInEffect);
      ApplayPlaybackRate(m_Image);
      
      // SE
      m_Components.m_Properties.Sounds.m_SE_Cutin.Play();
    }

    public override void Update()
    {
      if( Utl.isPlaying(m_CutInEffect) == false )
      {
        Destroy(m_CutInEffect);
        m_CutInEffect = null;
        Destroy(m_Image);
        m_Image = null;
      }
    }
    
    public override bool Done()
    {
      return ( m_CutInEffect == null );
    }
    
    public override void
    Clear()
    {
      if( m_CutInEffect )
      {
        Destroy(m_CutInEffect);
        m_CutInEffect = null;
      }
      if( m_Image )
      {
        Destroy(m_Image);
        m_Image = null;
      }
    }
  }

  //======================================================================
  // 司令官スキル演出用カットイン
  //======================================================================
  public class CutIn_Officer : BaseAction
  {
    /// <summary>
    /// Only the cut-in effect is owned here; this action builds no facility image.
    /// </summary>
    protected    GameObject  m_CutInEffect;    // カットイン
      
    public           CutIn_Officer()
    {
    }

    public override void Start()
    {
      // カットインアニメーション  
      GameObject    prefab = null;
      Report.BTL_SIDE_KIND   Actor_Side = Report.BTL_SIDE_KIND.ATTACK;

      if( Actor_Side == Report.BTL_SIDE_KIND.ATTACK )
        prefab = m_Components.m_Properties.Skills.m_PrefabCutInASide;
      else
        prefab = m_Components.m_Properties.Skills.m_PrefabCutInDSide;


      m_CutInEffect = Instantiate( prefab ) as GameObject;
      
      SceneManager.AppendSceneRoot( m_CutInEffect );
      
      AnimLogEffectCutinScript  cutin = m_CutInEffect.GetComponent<AnimLogEffectCutinScript>();
      if ( cutin != null )
      {
        // A null image is passed, so the cut-in shows only the officer name.
        cutin.Init(null, Report.OfficerName(), Actor_Side);
      }
      
      ApplayPlaybackRate(m_CutInEffect);
      
      // SE
      m_Components.m_Properties.Sounds.m_SE_Cutin.Play();
    }

    public override void Update()
    {
      // Only the effect needs destroying; its nulling makes Done return true.
      if( Utl.isPlaying(m_CutInEffect) == false )
      {
        Destroy(m_CutInEffect);
        m_CutInEffect = null;
      }
    }
    
    public override bool Done()
    {
      return ( m_CutInEffect == null );
    }
    
    public override void
    Clear()
    {
      if( m_CutInEffect )
      {
        Destroy(m_CutInEffect);
        m_CutInEffect = null;
      }
    }
  }
}
