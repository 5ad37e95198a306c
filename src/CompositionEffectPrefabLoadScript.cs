/*
 * Assembles the composition effects by instantiating named prefabs under this object. Each setup
 * builds the base monster's card through the single-monster CardHolder Setup and records whether
 * that monster is large (size 1). It then builds the added cards and spawns the effect prefabs.
 * Finally it scales named light nodes with the shared size table. Skill-up and awake prefab names
 * carry the added-monster count as two digits.
 */
using UnityEngine;

/// <summary>
/// 合成演出プレハブ読み込み
/// </summary>
public class CompositionEffectPrefabLoadScript : MonoBehaviour
{
    // ========================================
    // 定数
    // ========================================
    // 変数
    // ========================================
    // メソッド

    /// <summary>スキルアップ演出のセットアップ
    /// </summary>
    public void SetupSkillUp(SIM_Monster baseMonster, SIM_Monster[] addMonsterArray, bool greatSuccess, bool levelUp)
    {
        // 足すモンスター数でプレハブ名を決定
        var monsterCount = addMonsterArray.Length.ToString("00");
        // For example, 3 added monsters select "compose_kyouka_card_03" and "compose_kyouka_03".
        var largeMonster = false;
        {
            // Monsterの配置を決定
            var resource = loadInstantiate("ef_prefab_compose_kyouka", "compose_card");
            CompositionEffectCardHolderScript script = resource.GetComponent<CompositionEffectCardHolderScript>();
            script.Setup(baseMonster, CardMonsterInitializeScript.Display.Skills);
            MonsterDataBase.Monster monsterRef = AppGlobal.GetMonster(baseMonster.m_id);
            // Only the base monster's size drives every later scale change, whatever the added
            // monsters' sizes are.
            largeMonster = monsterRef.size == 1;    // サイズ1はモンスターサイズ大を使う用
        }
        {
            // The array Setup fills as many slots as the prefab holds, capped by the number of
            // added monsters.
            var resource = loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_card_" + monsterCount);
            CompositionEffectCardHolderScript script = resource.GetComponent<CompositionEffectCardHolderScript>();
            script.Setup(addMonsterArray, CardMonsterInitializeScript.Display.Skills);
        }
        // 演出
        loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_" + monsterCount);     // ベース用
        loadInstantiate("ef_prefab_compose_kyouka", "compose_Kyouka_kira_particle");        // キラキラパーティクル
        var ikeniesuResource = loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_ripple");            // イケニエス光背
        var seikoResourse = loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_success");              // アップ、大成功
        // 大成功・成功演出
        GameObject resultResource = null;
        // Exactly one result prefab is spawned, and it is the one checked for the skill level text
        // below.
        if(greatSuccess){
            resultResource = loadInstantiate("ef_prefab_compose_kyouka", "kyouka_greatsuccess");
        }else{
            resultResource = loadInstantiate("ef_prefab_compose_kyouka", "kyouka_success");
        }
        
        // サイズ調整
        // イケニエスの光背(テクスチャの拡大率)
        Transform ikeniesuTransform = ikeniesuResource.transform.FindChild("compose_card_light_size");
        // Transform.FindChild looks up the named direct child. If no such child exists, its scale
        // is left unchanged.
        if(ikeniesuTransform != null) {
            // The large entry widens x by 1.5 and shrinks y to 0.8. The small entry is identity
            // scale.
            ikeniesuTransform.localScale = largeMonster ? s_SizeL : s_SizeS;
        }
        // アップ、大成功演出(テクスチャの拡大率)
        Transform seikoTransform = seikoResourse.transform.FindChild("compose_success_card_light_size");
        if(seikoTransform != null) {
            seikoTransform.localScale = largeMonster ? s_SizeL : s_SizeS;
        }
        // スキルアップの場合、スキルの文字をはずす
        if(!levelUp) {
            // スキルレベルの文字(ポリゴン)
            Transform skillLvTransform = resultResource.transform.FindChild("skill_lv_01");
            // When levelUp is false, this node and everything under it are deactivated if found.
            if(skillLvTransform != null) {
                AppUtil.ForceSetActiveRecursively(skillLvTransform.gameObject, false);
            }
        }
    }

    /// <summary>スキル継承演出のセットアップ
    /// </summary>
    public void SetupSkillLearn( SIM_Monster baseMonster, SIM_Monster addMonster, bool success )
    {
        var largeMonster = false;
        {
            // Skill learn takes exactly one added monster, so both cards use the single-monster
            // Setup.
            var resource = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_card_base");
            CompositionEffectCardHolderScript script = resource.GetComponent<CompositionEffectCardHolderScript>();
            script.Setup(baseMonster, CardMonsterInitializeScript.Display.Skills);
            MonsterDataBase.Monster monsterRef = AppGlobal.GetMonster(baseMonster.m_id);
            largeMonster = monsterRef.size == 1;    // サイズ1はモンスターサイズ大を使う用
        }
        {
            var resource = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_card");
            CompositionEffectCardHolderScript script = resource.GetComponent<CompositionEffectCardHolderScript>();
            script.Setup(addMonster, CardMonsterInitializeScript.Display.Skills);
        }
        // 演出
        var resourceCard = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_charge");                        // カード光背
        loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_charge_particle");                                   // 演出
        loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_kidou");                                             // 演出
        var resourceRipple = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_ripple");                      // イケニエス光背
        if(success) {
            var resourceSuccess = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_success");                // 成功演出
            loadInstantiate("ef_prefab_compose_fuyo", "huyo_success");                                               // 成功ドーン演出
            // This is a two-step lookup, child then grandchild. If either is missing, the resize
            // is skipped.
            Transform tr = resourceSuccess.transform.FindChild("compose_fuyo_success");
            if(tr != null) {
                tr = tr.FindChild("compose_success_card_light_size");
                if(tr != null) {
                    tr.localScale = largeMonster ? s_SizeL : s_SizeS;                                                // 大きさの変更
                }
            }
        }else{
            var resourceFailed = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_failed");                  // 失敗演出
            loadInstantiate("ef_prefab_compose_fuyo", "huyo_failed");                                                // 失敗ドーン演出
            // On failure, the flash node directly under the failure prefab is resized instead.
            Transform tr = resourceFailed.transform.FindChild("compose_fuyo_card_flash");
            if(tr != null) {
                tr.localScale = largeMonster ? s_SizeL : s_SizeS;
            }
        }
        {
            // サイズ調整
            // カード光背
            Transform tr = resourceCard.transform.FindChild("compose_card_light_size");
            if(tr != null) {
                tr.localScale = largeMonster ? s_SizeL : s_SizeS;
            }
        }
        {
            // サイズ調整
            // イケニエスの光背(テクスチャの拡大率)
            Transform tr = resourceRipple.transform.FindChild("compose_card_light_size");
            if(tr != null) {
                tr.localScale = largeMonster ? s_SizeL : s_SizeS;
            }
        }
    }

    // サイズテーブル
    private static Vector3 s_SizeL = new Vector3(1.5f, 0.8f, 1f);
    /// <summary>
    /// These static tables are shared by all instances. Vector3 is a value type, so each assignment
    /// copies the values and no node can alter the table.
    /// </summary>
    private static Vector3 s_SizeS = new Vector3(1f, 1f, 1f);
   
    /// <summary>覚醒演出のセットアップ
    /// </summary>
    public void SetupMonsterAwake(SIM_Monster baseMonster, SIM_Monster[] addMonsterArray)
    {
        // 足すモンスター数でプレハブ名を決定
        var monsterCount = addMonsterArray.Length.ToString("00");
        var largeMonster = false;
        // This handle is kept because the end-of-effect resize targets a child of the added-card
        // holder, not a separate effect prefab.
        GameObject resourceNode = null;
        // カード
        {
            var resource = loadInstantiate("ef_prefab_compose_kakusei", "compose_kakusei_card_base");
            CompositionEffectCardHolderScript script = resource.GetComponent<CompositionEffectCardHolderScript>();
            script.Setup(baseMonster, CardMonsterInitializeScript.Display.Awake);
            MonsterDataBase.Monster monsterRef = AppGlobal.GetMonster(baseMonster.m_id);
            largeMonster = monsterRef.size == 1;    // サイズ1はモンスターサイズ大を使う用
        }
        {
            resourceNode = loadInstantiate("ef_prefab_compose_kakusei", "compose_Kakusei" + monsterCount);
            CompositionEffectCardHolderScript script = resourceNode.GetComponent<CompositionEffectCardHolderScript>();
            script.Setup(addMonsterArray, CardMonsterInitializeScript.Display.Awake);
        }
        // 演出
        loadInstantiate("ef_prefab_compose_kakusei", "compose_kakusei_aura_" + monsterCount);              // 入ったとき
        loadInstantiate("ef_prefab_compose_kakusei", "compose_Kakusei_finish_particle_" + monsterCount);    // 終わったとき
        {
            // サイズ調整
            // 終わり際
            Transform tr = resourceNode.transform.FindChild("compose_Kakusei_finish");
            if(tr != null) {
                tr.localScale = largeMonster ? s_SizeL : s_SizeS;
            }
        }

    }

    // ========================================
    // ユーティリティ

    private GameObject loadInstantiate(string folderName, string resourceName)
    {
        // The path is built as "CompositionEffect/Prefabs/<folder>/<name>".
        var resource = ResourceManager.Load("CompositionEffect/Prefabs/" + folderName + "/" + resourceName);
        GameObject obj = GameObject.Instantiate(resource) as GameObject;
        // Parenting under this object makes every spawned part move with it and get destroyed with
        // it.
        obj.transform.parent = this.transform;
        return obj;
    }

}
