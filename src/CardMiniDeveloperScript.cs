/*
 * Development helper that instantiates the small monster card prefab at x = 128 on Start. It fills
 * it through CardMiniMonsterInitializeScript.Initialize with the inspector's monster id and
 * edition.
 */
using UnityEngine;

/// <summary>
/// 小カード用開発スクリプト
/// </summary>
public class CardMiniDeveloperScript : MonoBehaviour
{
	public GameObject m_MonsterCardPrefab;
	public bool m_MonsterCardSizeL;
	public int m_MonsterID;
	public int m_Edition;

	private void Start()
	{
		/// 小カード
		GameObject monsterCardObject = Object.Instantiate(m_MonsterCardPrefab) as GameObject;
		monsterCardObject.transform.position = new Vector3(128, 0, 0);
		CardMiniMonsterInitializeScript cardMiniMonsterInitializeScript = monsterCardObject.GetComponent<CardMiniMonsterInitializeScript>();
		if (cardMiniMonsterInitializeScript != null)
		{ 
			// uniqData and skills stay unset, so Initialize falls back to level 1, stamina 100 and
			// head count 100.
			SIM_Monster simMonster = new SIM_Monster();
			simMonster.m_id = m_MonsterID;
			simMonster.edition = new SIM_Monster.Edition();
			simMonster.edition.type = m_Edition;
			cardMiniMonsterInitializeScript.Initialize(simMonster);
		}
	}
}
