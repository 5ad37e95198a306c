/*
 * Builds card visuals inside placeholder parent objects: each card gets a back prefab chosen from
 * the monster's size in the monster table, plus a front prefab initialized with the monster and a
 * display mode. The single-monster Setup fills only the first slot. The array Setup pairs monsters
 * with slots up to the shorter length and loads each back prefab at most once. Both overloads hand
 * the loaded prefab to setupBack and setupFront, which instantiate it, parent it to the slot, move
 * it to the slot's position and copy the slot's layer.
 */
using System;
using UnityEngine;

/// <summary>
/// 合成演出：カード表示
/// </summary>
public class CompositionEffectCardHolderScript : MonoBehaviour
{
    // ========================================
    // 定数

    /// <summary>カード
    /// </summary>
    private const string c_FrontCardPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/front_card";   /// 表
    /// <summary>カード裏(Large)
    /// </summary>
    private const string c_BackCardLPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/back_card_l";  /// サイズ大
    /// <summary>カード裏(Small)
    /// </summary>
    private const string c_BackCardSPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/back_card_s";  /// サイズ小

    // ========================================
    // 変数

    /// <summary>カードの親ゲームオブジェクト(表)
    /// </summary>
    public GameObject[] m_FrontCardArray = null;

    /// <summary>カードの親ゲームオブジェクト(裏)
    /// </summary>
    public GameObject[] m_BackCardArray = null;
    
    // ========================================
    // メソッド

    /// <summary>カードのセットアップ(指定されたサイズで生成)
    /// </summary>
    public void Setup(SIM_Monster monster, CardMonsterInitializeScript.Display display)
    {
        // Only index 0 of each array is filled here. A monster of size 0 gets the small back and
        // any other size gets the large one.
        if(m_FrontCardArray.Length > 0) {
            MonsterDataBase.Monster monsterRef = AppGlobal.GetMonster(monster.m_id);
            // 裏面を生成
            var prefabBack = ResourceManager.Load((monsterRef.size == 0) ? c_BackCardSPrefabName : c_BackCardLPrefabName);
            setupBack(m_BackCardArray[0], prefabBack);

            // 表面を生成
            var prefabFront = ResourceManager.Load(c_FrontCardPrefabName);
            setupFront(monster, display, m_FrontCardArray[0], prefabFront);
        }
    }

    /// <summary>カードのセットアップ(適切なサイズで生成)
    /// </summary>
    public void Setup(SIM_Monster[] monsterArray, CardMonsterInitializeScript.Display display)
    {
        // 親ゲームオブジェクトの数を取得
        var count = ((m_BackCardArray.Length < monsterArray.Length) ? m_BackCardArray.Length : monsterArray.Length);
            
        // Monsterの配置を決定
        var monsterLargeArray = new bool[count];
        // These flags record which back prefabs any monster actually needs, so each prefab is
        // loaded only when used.
        var hasLarge = false;
        var hasSmall = false;
        for(int i = 0; i < count; ++i) {
            MonsterDataBase.Monster monsterRef = AppGlobal.GetMonster(monsterArray[i].m_id);
            // Only size 1 counts as large here, and every other value takes the small back.
            // Example: sizes {1,0,1} give {true,false,true}, which sets both flags and loads both
            // prefabs.
            monsterLargeArray[i] = (monsterRef.size == 1);  // サイズ1はモンスターサイズ大(1つ、2つ用)を使う
            if(monsterLargeArray[i]){
                hasLarge = true;
            }else{
                hasSmall = true;
            }
        }

        // 使用するPrefabを生成
        var prefabBackL = hasLarge ? ResourceManager.Load(c_BackCardLPrefabName) : null;
        // A prefab left null is never picked below, because only monsters whose flag caused the
        // load select it.
        var prefabBackS = hasSmall ? ResourceManager.Load(c_BackCardSPrefabName) : null;

        // 裏面を生成
        for(int i = 0; i < count; ++i) {
            // Parents beyond count stay empty.
            setupBack(m_BackCardArray[i], monsterLargeArray[i] ? prefabBackL : prefabBackS);
        }

        // 表面を生成
        var prefabFront = ResourceManager.Load(c_FrontCardPrefabName);
        // The front count is taken separately from the back count, so 3 monsters with 2 back slots
        // and 3 front slots produce 2 backs and 3 fronts.
        var frontCount = ((m_FrontCardArray.Length < monsterArray.Length) ? m_FrontCardArray.Length : monsterArray.Length);
        for(int i = 0; i < frontCount; ++i) {
            setupFront(monsterArray[i], display, m_FrontCardArray[i], prefabFront);
        }
    }

    /// <summary>
    /// The front card's CardMonsterInitializeScript is initialized before the instance is
    /// reparented and moved.
    /// </summary>
    private void setupFront(SIM_Monster monster, CardMonsterInitializeScript.Display display, GameObject parentGameObject, UnityEngine.Object resource)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate( resource ) as GameObject;
        CardMonsterInitializeScript monsterScript = gameObject.GetComponent<CardMonsterInitializeScript>();
        monsterScript.Initialize( monster, display );
        // Assigning the parent first, then the world position, snaps the card onto the slot's
        // origin while keeping it under the slot.
        gameObject.transform.parent = parentGameObject.transform;
        gameObject.transform.position = parentGameObject.transform.position;
        gameObject.transform.Translate(0f, 0f, -0.1f);//裏面より前面に出すため

        // The whole card hierarchy takes the slot's layer, so it renders wherever the slot would.
        GameObjectUtility.SetLayerRecursively( gameObject.transform, parentGameObject.layer );
    }

    /// <summary>
    /// This does the same as setupFront but without script initialization or the depth offset.
    /// </summary>
    private void setupBack(GameObject parentGameObject, UnityEngine.Object resource)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate( resource ) as GameObject;
        gameObject.transform.parent = parentGameObject.transform;
        gameObject.transform.position = parentGameObject.transform.position;
        GameObjectUtility.SetLayerRecursively( gameObject.transform, parentGameObject.layer );
    }
}
