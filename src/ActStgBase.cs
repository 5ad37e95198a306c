/*
 * Boots a normal stage. Awake starts CoAwake, which loads the ActLoadData scene additively unless
 * an object of that name exists and waits for it. It then sets low-memory mode from user prefs or
 * from the test parameter, and loads the tower's scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 通常ゲーム用のBootClass
/// 直接さわったほうがいい？ケガはしないので安心してね。
/// </summary>
[AddComponentMenu("Scripts/Act/StgBase")]
public class ActStgBase : MonoBehaviour
{
	void Awake()
	{
		StartCoroutine(CoAwake());
	}

	/// <summary>
	/// 呼び出したくないので、coroutineで呼びます。
	/// </summary>
	public IEnumerator CoAwake()
	{
		// ローディング管理操作用のクラス
		if(GameObject.Find("ActLoadData") == null)
		{ Application.LoadLevelAdditive("ActLoadData"); }
		while(! ActLoadData.IsLoaded()) { yield return null; }
		
		// パフォーマンス可変用
		if(ActDef.act_load_param_set_flag)
		{ ActLoadData.SetLowMemory(ServerComWork.UserPrefs.IsLowMemory()); }
		else
		{ ActLoadData.SetLowMemory(ActDef.act_load_param.is_test_low_memory); }
		
		// 各インスタンスが再生成されないように、必要なデータだけ保持する
		ActTowerData tower_data = ActLoadData.GetActTowerData(ActDef.act_load_param.tower_id);
		// Missing tower data, or an id of NONE, falls back to ActStg0000.
		if(tower_data != null && tower_data.id != ACT_TOWER.NONE)
		 { Application.LoadLevel(tower_data.GetSceneName()); }
		else
		 { Application.LoadLevel("ActStg0000"); }
	}
}
