/*
 * Loads the small ("_s") texture for a follower once. A negative texture id is replaced by the
 * monster database t_id, and the default small texture is used if the named one is missing.
 */
using UnityEngine;

//フォロワー（雑魚敵）用テクスチャ
public class AnimLogFollowerTexture
{
  public Object    m_TextureResource;                // テクスチャ元情報

  public AnimLogFollowerTexture()
  {
  }

  //初期化
  public void Init(int mid, int tex_id)
  {
    //テクスチャリソースはnullで初期化される為
    if( m_TextureResource != null) return;
    // Later calls keep the first resource even with different ids; for tex_id 5 the path is
    // "Cards/AnimationLog/Textures/btl_5_s".
    if( tex_id < 0 )
    {
      MonsterDataBase.Monster  data = AppGlobal.GetMonster( mid );
      tex_id = data.t_id;
    }
    
    string name = string.Format("Cards/AnimationLog/Textures/btl_{0}_s", tex_id);
    m_TextureResource = ResourceManager.Load( name, typeof( Texture2D ) );
    if( m_TextureResource == null )
    {
      m_TextureResource = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_10000100_s", typeof( Texture2D ) );
    }
  }
}
