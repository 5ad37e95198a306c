/*
 * Attaches an aura effect prefab under the card slots whose rarity reaches a threshold, and
 * forwards animation events to m_DlgtAnimEvent.
 */
using System;
using UnityEngine;

/// <summary>
/// ガチャの演出から呼ばれる
/// </summary>
public class GachaCards : MonoBehaviour
{
	public GameObject[] m_Cards;
	public Action m_DlgtAnimEvent;

	#region
	static private string	s_Path = "GachaEffect/Prefabs/aura0";
	protected GameObject LoadInstance(string path) {
		UnityEngine.Object obj = ResourceManager.Load (path, typeof(GameObject));
		if(obj == null){ //非同期ローディングの偽装
			return null;
		}
		
		GameObject model = (GameObject)UnityEngine.Object.Instantiate(obj);
		if(model == null){
			return null;
		}
		
		return model;
	}
	#endregion

	public void Init(GachaSceneDef.CardDesc card, int rarityLevel)
	{
		// Cards below rarityLevel get no aura. With rarityLevel 3, rarity 2 is skipped and rarity
		// 3 or higher gets one. This overload uses only the first slot.
		if (card.m_Rarity < rarityLevel)
			return;

		GameObject instance = LoadInstance(s_Path);
		instance.transform.parent = m_Cards[0].transform;
		instance.transform.localPosition = Vector3.zero;
	}

	public void Init(GachaSceneDef.CardDesc[] cards, int rarityLevel)
	{
		// Pairs slots with cards up to the shorter array: 5 slots and 10 cards handle only the
		// first 5.
		int n = Math.Min(m_Cards.Length, cards.Length);
		for (int i = 0; i < n; ++i) {
			if (cards[i].m_Rarity < rarityLevel)
				continue;

			GameObject instance = LoadInstance(s_Path);
			instance.transform.parent = m_Cards[i].transform;
			instance.transform.localPosition = Vector3.zero;
		}
	}

	#region private
	private void AnimEvent()
	{
		if (m_DlgtAnimEvent != null)
		{
			m_DlgtAnimEvent();
		}
	}
	#endregion
}
