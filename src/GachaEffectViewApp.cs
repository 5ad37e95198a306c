/*
 * Test player for a single gacha effect scene: it loads the scene chosen by m_Scene additively,
 * waits on its longest animation and wraps it in fades. CoStart begins on black and fades in once
 * that animation plays. When the animation ends, it fades the BGM out, fades to white and destroys
 * the loaded root. If no root is found, it only fades in.
 */
using UnityEngine;
using System.Collections;
using System;

[AddComponentMenu("")]
public class GachaEffectViewApp : MonoBehaviour
{
	/// <summary>
	/// Indexed by the Scene enum value, so the enum order and this array's order must match; FIRE
	/// (3) loads GachaFire01.
	/// </summary>
	private static string[] Scenes= 
    {
		"GachaElectric01",
        "GachaIce01",
		"GachaStone01",
		"GachaFire01",
		"GachaTornado01"
    };
	public enum Scene
	{
		ELECTRIC,
		ICE,
		STONE,
		FIRE,
		TORNADE,
	}
	public Scene m_Scene;
	
	IEnumerator BGMVolumeFade( float StartVol, float EndVol, float fadetime )
	{
        float elapsedTime = 0;
        BGMManager.SetVolume( StartVol );

        // Clamping the elapsed time to fadetime makes the last step land exactly on EndVol; with
        // fadetime 0 the loop never runs and the volume stays at StartVol.
        while( elapsedTime < fadetime )
        {
            elapsedTime += Time.deltaTime;
			elapsedTime = Math.Min(elapsedTime,fadetime);
            float vol = Mathf.Lerp( StartVol, EndVol, elapsedTime / fadetime );
            BGMManager.SetVolume( vol );
            yield return null;
        }
	}
	
	IEnumerator CoStart()
	{
		FadeManager.SetBlack();
		bool bBlack = true;
		
		//--------------------------------------
		//演出Additive ロード
		int sceneindex = (int)(m_Scene);
        string EffectSecneName = Scenes[sceneindex];
        Application.LoadLevelAdditive( EffectSecneName );
        while( Application.isLoadingLevel )
        {
            yield return null;
        }

        yield return null;

        // The leading slash limits the search to a root-level object named _EffectRoot.
        GameObject effectsceneroot = GameObject.Find("/_EffectRoot");
        if ( effectsceneroot != null )
        {
            Camera main = effectsceneroot.GetComponentInChildren<Camera>();
            if ( main != null )
			{
                // Depth 6 makes the effect camera render after cameras with a lower depth.
                main.depth = 6;
			}

            Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation>();
            Animation MostLongestAnim = null;
            // Keeps the animation with the longest clip; when lengths are equal, the earlier one
            // is kept.
            for( int i =0; i < anim.Length; i ++ )
            {
                if ( MostLongestAnim == null )
				{
                    MostLongestAnim = anim[i];
				}
                else if ( MostLongestAnim.clip.length < anim[i].clip.length )
				{
                    MostLongestAnim = anim[i];
				}
			}

            while ( !MostLongestAnim.isPlaying )
            {
                yield return null;
            }

			// bBlack makes the fade-in from black happen only once; after this block it is false,
			// so the later check fires only when no root was found.
			if( bBlack )
			{
				bBlack = false;
				FadeManager.BlackIn(0.5f);
				yield return new WaitForSeconds(0.5f);
			}

			while ( MostLongestAnim.isPlaying )
            {
                yield return null;
			}
			// The BGM fade runs as its own coroutine, so its 0.4 s fade overlaps the 0.5 s fade to
			// white.
			StartCoroutine( BGMVolumeFade(1.0f, 0.0f, 0.4f) );
			FadeManager.WhiteOut(0.5f);
			yield return new WaitForSeconds(0.5f);

            GameObject.Destroy(effectsceneroot);
            effectsceneroot = null;
            yield return new WaitForSeconds(0.5f);
		}
		
		if( bBlack )
		{
			bBlack = false;
			FadeManager.BlackIn(0.5f);
			yield return new WaitForSeconds(0.5f);
		}
		
		//--------------------------------------
	}
	void Start()
	{
		StartCoroutine( CoStart() );
	}
}
