/*
 * Spawns the gacha effect prefab from Resources and waits for the draw time. It then gives the
 * effect the card ID and waits until it reports Done. Finally it destroys the effect, unloads
 * unused assets and loads the debug portal. The Cancel button forwards to the effect only while
 * m_GachaEffect is set, and CoFlow clears that field before destroying the instance.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ガチャ演出のテスト用シーン遷移アプリ。
/// </summary>
[AddComponentMenu("")]
public class GachaEffectViewApp135 : MonoBehaviour
{
	/// <summary>
	/// カードID
	/// </summary>
	public int m_CardID;

	/// <summary>
	/// ガチャ演出。
	/// </summary>
	private GachaEffect135 m_GachaEffect;

	/// <summary>
	/// 抽選時間
	/// </summary>
	public float m_DrawTime = 3.0f;
	
	/// <summary>
	/// 起動。
	/// </summary>
    void Start()
    {
        StartCoroutine(CoFlow());
    }
	
	/// <summary>
	/// ガチャフローを監視する。シーンのインスタンスが生成されるのを待って、韓に再生して終わったらシーンの破棄をする。
	/// </summary>
    IEnumerator CoFlow()
    {
        float elapsedTime = 0;
		
		// ガチャ演出を生成
		GameObject instGachaEffect = UnityEngine.Object.Instantiate(Resources.Load("GachaEffect_ver1.3.5/Prefabs/GachaEffect135")) as GameObject;
		m_GachaEffect = instGachaEffect.GetComponent<GachaEffect135>();
		
		// 抽選時間が経つまで次に進まない
		while(elapsedTime <= m_DrawTime)
		{
			yield return null;
			elapsedTime += Time.deltaTime;
		}
		
		// カードIDを設定する
		m_GachaEffect.CardID = m_CardID;

		// ガチャ演出が終わるまで待つ
        while (m_GachaEffect.Done == false)
        {
            yield return null;
        }
		
		// Cleared before Destroy so that a Cancel press in OnGUI no longer reaches the effect.
		m_GachaEffect = null;

		// ガチャ演出を破棄する
        UnityEngine.Object.Destroy(instGachaEffect);
        // Destroy takes effect at the end of the frame, so one frame is yielded before unused
        // assets are unloaded.
        yield return null;

		// ガチャ演出とは関係ないリソースを破棄する
		UnityEngine.Resources.UnloadUnusedAssets();

		// ガチャ演出テストのポータル画面に戻る
        SceneManager.LoadLevel("debugPortal");
    }
	
	/// <summary>
	/// ガチャ演出テスト用のGUI。ガチャ演出を中断するボタンを表示する。
	/// </summary>
	void OnGUI()
	{
		if(GUI.Button(new Rect(0, 0, 100, 40), "Cancel") == true)
		{
			if(m_GachaEffect != null)
			{
				m_GachaEffect.Cancel();
			}
		}
	}
}
