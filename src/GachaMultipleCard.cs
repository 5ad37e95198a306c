/*
 * Builds the multi-card gacha effect. Init loads a sound, instantiates the element effect prefab
 * under this object, picks a card-layout prefab by card count and parents it under the element
 * effect. Its GachaCards then adds auras for rarity 3 and up, and the sound plays. OnDestroy
 * destroys the sound object.
 */
using UnityEngine;

public class GachaMultipleCard : MonoBehaviour
{
	protected GameObject m_Element;
	protected GameObject m_Cards;
	protected AudioSource m_Sound;

	#region
	static private string	s_Path = "GachaEffect/Prefabs/";
	static private string	s_SEPath = "SE/AudioSources/";
	
	private AudioSource SELoad(string sename){
		// A null or empty name gives null. The source is stopped and playOnAwake cleared, so it
		// plays only when Init calls Play.
		if(sename == null || sename.Length <= 0){
			return null;
		}
		GameObject obj = SEManager.LoadSeInstantiate(s_SEPath+sename);
		if(obj == null){
			return null;
		}
		
		AudioSource se = obj.GetComponent<AudioSource>();
		if(se){
			se.playOnAwake = false;
			se.Stop();
		}
		return se;
	}
	
	private void SEDestroy(ref AudioSource se){
		if( se == null )
		{
			return;
		}
		
		Object.Destroy( se.gameObject );
		se = null;
	}
	
	protected GameObject LoadInstance(string path) {
		UnityEngine.Object obj = ResourceManager.Load ( path, typeof(GameObject) );
		if( obj == null ){ //非同期ローディングの偽装
			return null;
		}
		GameObject model = (GameObject)UnityEngine.Object.Instantiate( obj );
		if(model == null){
			return null;
		}
		return model;
	}
	#endregion

	protected string ElementPrefabName(GachaSceneDef.Element element)
	{
		switch (element) {
		case GachaSceneDef.Element.Electric:
			return "ElectricMulti01";
		case GachaSceneDef.Element.Ice:
			return "IceMulti01";
		case GachaSceneDef.Element.Fire:
			return "FireMulti01";
		case GachaSceneDef.Element.Stone:
			return "StoneMulti01";
		case GachaSceneDef.Element.Whirlwind:
			return "TornadoMulti01";
		}
		// Any element not listed above falls back to the electric prefab.
		return "ElectricMulti01";
	}

	protected GameObject InitCardPrefab(GachaSceneDef.CardDesc[] cards)
	{
		GameObject card = null;
		// Layout by count: 10 or more uses card10_null, 5 to 9 uses card5_null, and fewer uses
		// card3_null. So 7 cards use card5_null, and GachaCards fills at most as many slots as
		// that prefab has.
		if (cards.Length >= 10)
			card = LoadInstance(s_Path + "card10_null");
		else if (cards.Length >= 5)
			card = LoadInstance(s_Path + "card5_null");
		else
			card = LoadInstance(s_Path + "card3_null");

		GachaCards cs = card.GetComponentInChildren<GachaCards>();
		cs.Init(cards, 3);
		return card;
	}

	public void Init(GachaSceneDef.Element element, GachaSceneDef.CardDesc[] cards)
	{
		m_Sound = SELoad("SE_2D_1001");
		m_Element = LoadInstance(s_Path + ElementPrefabName(element));
		m_Element.transform.parent = transform;

		// カード出現演出
		m_Cards = InitCardPrefab(cards);
		m_Cards.transform.parent = m_Element.transform;
		
		if(m_Sound != null){
			m_Sound.Play();
		}
	}
	
	void OnDestroy() {			
		SEDestroy(ref m_Sound);
	}
}
