/*
 * Boots a stage for testing. Awake writes the Inspector's test values into ActDef.act_load_param.
 * CoAwake then runs a startup sequence and an asset-load sequence one after the other, each on a
 * temporary GameObject that is polled through IsEnd and destroyed once done, and finally loads the
 * ActStgBase scene. The two subclasses at the end stop calling the base Update once their state
 * reaches NEXT, and they report that through IsEnd.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// テスト用のBootClass
/// 直接さわったほうがいい？ケガはしないので安心してね。
/// </summary>
[AddComponentMenu("Scripts/Act/StgTest")]
public class ActStgTest : MonoBehaviour
{
	/// <summary>
	/// テスト対象のチュートリアルパート
	/// </summary>
	public ACT_TOWER test_tower_id;

	/// <summary>
	/// プレイヤー（地上、空中）の経験値制御
	/// </summary>
	public ACT_PLAYER_LEVEL[] test_player;

	/// <summary>
	/// アーマーの強化状態
	/// </summary>
	public int[] test_armor;

	/// <summary>
	/// 武器の強化状態
	/// </summary>
	public int[] test_weapon;

	/// <summary>
	/// 行動力をデフォルトから変更
	/// </summary>
	public int action_point = 10;
	
	/// <summary>
	/// パフォーマンス調整用の低メモリーモード
	/// </summary>
	public bool is_test_low_memory = false;
	
	void Awake()
	{
		// Inspector arrays shorter than four are padded to four slots, because the loop below always reads
		// indices 0 to 3.
		if(test_player.Length < 4)
		{
			int n = test_player.Length;
			Array.Resize(ref test_player, 4);
			for(int i = 3;i >= n;--i)
			{ test_player[i] = ACT_PLAYER_LEVEL.NONE; }
		}
		if(test_armor.Length < 4)
		{
			int n = test_armor.Length;
			Array.Resize(ref test_armor, 4);
			for(int i = 3;i >= n;--i)
			{ test_armor[i] = 0; }
		}
		if(test_weapon.Length < 4)
		{
			int n = test_weapon.Length;
			Array.Resize(ref test_weapon, 4);
			for(int i = 3;i >= n;--i)
			{ test_weapon[i] = 0; }
		}
		// Slot 0 falls back to WARRI_01_LV01, so at least one player is set.
		if(test_player[0] == ACT_PLAYER_LEVEL.NONE)
		{ test_player[0] = ACT_PLAYER_LEVEL.WARRI_01_LV01; }

		// Each of the four load slots gets its level, armor and weapon values, with one weapon
		// value for both hands. shutugeki starts at 1, and slot 0's value is overwritten below.
		for (int i = 3; i >= 0; --i)
		{
			ActLoadParamPlayer param_player = ActDef.act_load_param.player[i];
			
			param_player.test_level = test_player[i];
			param_player.model_lv = test_armor[i];
			param_player.buki_l_lv = param_player.buki_r_lv = test_weapon[i];
			param_player.shutugeki = 1;
		}
		if(test_tower_id != ACT_TOWER.NONE)
		{ ActDef.act_load_param.tower_id = test_tower_id; }
		else
		{ ActDef.act_load_param.tower_id = ACT_TOWER.TOWER_0_LV1; }
		ActDef.act_load_param.is_test_low_memory = is_test_low_memory;
		ActDef.act_load_param.is_sound_off = true;
		// With the default action_point of 10, slot 0 gets a shutugeki of 10 while slots 1 to 3
		// keep 1.
		ActDef.act_load_param.player[0].shutugeki = action_point;
		
		StartCoroutine(CoAwake());
	}
	
	/// <summary>
	/// スタートアップとロードを済ませてからステージを起動
	/// </summary>
	public IEnumerator CoAwake()
	{
		// Hack Snippet : スタートアップ
		GameObject object_startup = new GameObject("Startup");
		HackStartupCheckSequence script_startup = object_startup.AddComponent<HackStartupCheckSequence>();
		while(! script_startup.IsEnd())
		{ yield return null; }
		UnityEngine.Object.Destroy(object_startup);
		
		// Hack Snippet : ロード
		GameObject object_load = new GameObject("LoadAsset");
		HackLoadAssetSequence script_load = object_load.AddComponent<HackLoadAssetSequence>();
		while(! script_load.IsEnd())
		{ yield return null; }
		UnityEngine.Object.Destroy(object_load);
		
		// テストは共通のBootClassのインスタンスが無いので、シークエンス管理で取られてしまうクラスだけをロードしておく
		SceneManager.LoadLevel("ActStgBase");
		
		yield return null;
	}
}

/// <summary>
/// テスト時、複数回呼び出せるようにしたいので、子クラスを作って一時的に制限解除しちゃう
/// </summary>
public class HackStartupCheckSequence : StartupCheckSequence
{
	/// <summary>
	/// This is declared with new to hide the base Update. It forwards only while the state is not
	/// NEXT, so the sequence stops there and IsEnd turns true.
	/// </summary>
	protected new void Update()
	{
		if(m_state != StartupCheckSequence.State.NEXT)
		{ base.Update(); }
	}
	
	// プログラムからシーンが遷移するタイミングで読んであげればいいんじゃね？
	public bool IsEnd()
	{ return (m_state == StartupCheckSequence.State.NEXT); }
}

/// <summary>
/// テスト時、複数回呼び出せるようにしたいので、子クラスを作って一時的に制限解除しちゃう
/// </summary>
public class HackLoadAssetSequence : LoadAssetSequence
{
	/// <summary>
	/// This is false until the one-time setup in Update has run, and it keeps that setup from
	/// repeating on later frames.
	/// </summary>
	protected bool is_end;

	protected new void Update()
	{
		if(m_state != LoadAssetSequence.State.NEXT)
		{ base.Update(); }
		else if(!is_end)
		{
			ServerComWork.CreateHeader();
			
			BGMManager.Setup();
			
			SEManager.Setup();
			
			SEManager.LoadStaticResources();
			
			MLTable.LoadTable(MLTable.GetLanguage());
			MLFont.Load(MLTable.GetLanguage());
			
			// With dynamic bundles, the static asset bundles are unloaded at once, before unused
			// assets are released.
			if(ResourceManager.IsUseDynamicBundle())
			{ foreach(string asset_name in staticAssetsName) { ResourceManager.UnloadAssetBundleImm( asset_name, false); } }
			Resources.UnloadUnusedAssets();
			// This is set last, so IsEnd turns true only after all the setup above has finished.
			is_end = true;
		}
	}
	
	// プログラムからシーンが遷移するタイミングで読んであげればいいんじゃね？
	public bool IsEnd()
	{ return is_end; }
}
