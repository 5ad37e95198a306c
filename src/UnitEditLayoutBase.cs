/*
 * Holds the card-button cache shared by the unit-edit layout views, keyed by commander id or
 * monster id, along with empty virtual hooks for subclasses to override. A subclass first asks a
 * GetCacheCardButton helper, which runs an initializer on an already cached object. If that finds
 * nothing, it calls an InstantiateCardButton helper, which creates and records one. When a list is
 * rebuilt, linkOffCardButton runs before InitScrollList empties the container, and
 * deactiveOffCardButton runs afterwards. Release destroys every cached object still alive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitEditLayoutBase : MonoBehaviour, UnitEditLayoutInterface
{
	protected Dictionary<long, GameObject> m_CommanderCardDictionary = new Dictionary<long, GameObject> ();
	/// <summary>
	/// A card lands in at most one of the two dictionaries, because commander data is checked
	/// before monster data.
	/// </summary>
	protected Dictionary<UnitEditCommonDefine.UnitEditUniqId, GameObject> m_MonsterCardDictionary = new Dictionary<UnitEditCommonDefine.UnitEditUniqId, GameObject> ();

	// Virtual Function Member

	public virtual void Setup (UnitEditDataBaseScript dataBaseScript)
	{
	}

	public virtual void SetMonsterPage (UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
	}

	public virtual void SetBaseMonster (SIM_Monster basemonster, Action done)
	{
	}

	// Virtual Function Common

	public virtual void Refresh (UnitEditDataBaseScript dataBaseScript)
	{
	}

	/// <summary>
	/// The null checks also skip objects Unity has already destroyed, since UnityEngine.Object
	/// overloads ==.
	/// </summary>
	public virtual void Release ()
	{
		foreach (var keyValuePair in m_CommanderCardDictionary) {
			if (keyValuePair.Value != null) {
				Destroy (keyValuePair.Value);
			}
		}

		foreach (var keyValuePair in m_MonsterCardDictionary) {
			if (keyValuePair.Value != null) {
				Destroy (keyValuePair.Value);
			}
		}
	}

	/// <summary>
	/// Subclasses call this before InitScrollList, which destroys the children of the list
	/// container. Each cached card is handed to SceneManager.AppendSceneRoot and switched on.
	/// </summary>
	protected void linkOffCardButton ()
	{
		foreach (var keyValuePair in m_CommanderCardDictionary) {
			SceneManager.AppendSceneRoot (keyValuePair.Value);
			keyValuePair.Value.SetActive (true);
		}

		foreach (var keyValuePair in m_MonsterCardDictionary) {
			SceneManager.AppendSceneRoot (keyValuePair.Value);
			keyValuePair.Value.SetActive (true);
		}
	}

	protected void deactiveOffCardButton ()
	{
		// Stays null when there is no scene parent, and then only cached cards with no parent at
		// all are hidden below.
		Transform offCardParentTransform = null;
		GameObject sceneParent = SceneManager.GetSceneParent ();
		if (sceneParent) {
			offCardParentTransform = sceneParent.transform;
		}

		// After a rebuild, a card still directly under the scene parent is hidden, while cards
		// parented anywhere else keep their active state.
		foreach (var keyValuePair in m_CommanderCardDictionary) {
			if (keyValuePair.Value.transform.parent == offCardParentTransform) {
				keyValuePair.Value.SetActive (false);
			}
		}

		foreach (var keyValuePair in m_MonsterCardDictionary) {
			if (keyValuePair.Value.transform.parent == offCardParentTransform) {
				keyValuePair.Value.SetActive (false);
			}
		}
	}
	
	protected GameObject GetCacheCardButtonOfCardsFileFullScreen (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		return getCacheCardButtonDelegate (srcGameObject, cardData, UnitEditInstantiateCard.InitializeCardButtonOfCardsFileFullScreen);
	}
	
	protected GameObject GetCacheCardButtonOfCardsFile (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		return getCacheCardButtonDelegate (srcGameObject, cardData, UnitEditInstantiateCard.InitializeCardButtonOfCardsFile);
	}

	protected GameObject GetCacheCardButtonOfCardsFileSkill (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		return getCacheCardButtonDelegate (srcGameObject, cardData, UnitEditInstantiateCard.InitializeCardButtonOfCardsFileSkill);
	}

	/// <summary>
	/// Checks commander data first, so a CardData carrying both kinds resolves by its commander id.
	/// The initializer runs only on a cache hit. A miss, or a CardData with neither kind of data,
	/// returns null.
	/// </summary>
	private GameObject getCacheCardButtonDelegate (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData, Action<GameObject> initializeCardButtonAction)
	{
		GameObject getGameObject = null;
		if (cardData.CommanderData != null) {
			long uniqId = cardData.CommanderData.GetUniqId ();
			if (m_CommanderCardDictionary.ContainsKey (uniqId)) {
				getGameObject = m_CommanderCardDictionary [uniqId];
				initializeCardButtonAction.Invoke (getGameObject);
			}
		} else if (cardData.MonsterData != null) {
			UnitEditCommonDefine.UnitEditUniqId uniqIdData = cardData.MonsterData.GetUniqId ();
			if (m_MonsterCardDictionary.ContainsKey (uniqIdData)) {
				getGameObject = m_MonsterCardDictionary [uniqIdData];
				initializeCardButtonAction.Invoke (getGameObject);
			}
		}
		
		return getGameObject;
	}

	protected GameObject InstantiateCardButtonOfCardsFileFullScreen (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		return instantiateCardButton (srcGameObject, cardData, UnitEditInstantiateCard.InstantiateCardButtonOfCardsFileFullScreen);
	}

	protected GameObject InstantiateCardButtonOfCardsFile (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		return instantiateCardButton (srcGameObject, cardData, UnitEditInstantiateCard.InstantiateCardButtonOfCardsFile);
	}

	protected GameObject InstantiateCardButtonOfCardsFileSkill (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		return instantiateCardButton (srcGameObject, cardData, UnitEditInstantiateCard.InstantiateCardButtonOfCardsFileSkill);
	}

	/// <summary>
	/// Creates the card through the factory and records it under its id. Dictionary.Add throws
	/// ArgumentException if the id is already cached, so an id must miss the cache getter first.
	/// With neither kind of data, nothing is created and null is returned.
	/// </summary>
	private GameObject instantiateCardButton (GameObject srcGameObject, UnitEditCommonDefine.CardData cardData, Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc)
	{
		GameObject cacheGameObject = null;
		if (cardData.CommanderData != null) {
			long uniqId = cardData.CommanderData.GetUniqId ();
			cacheGameObject = instantiateCardButtonFunc.Invoke (srcGameObject, cardData);
			m_CommanderCardDictionary.Add (uniqId, cacheGameObject);
		} else if (cardData.MonsterData != null) {
			UnitEditCommonDefine.UnitEditUniqId uniqIdData = cardData.MonsterData.GetUniqId ();
			cacheGameObject = instantiateCardButtonFunc.Invoke (srcGameObject, cardData);
			m_MonsterCardDictionary.Add (uniqIdData, cacheGameObject);
		}
		
		return cacheGameObject;
	}

	/// <summary>
	/// Destroys whatever is under parentTransform, then instantiates resource there with the
	/// parent's layer and world position. The scroll position is not carried over, so callers save
	/// it before calling and restore it afterwards.
	/// </summary>
	protected static UIScrollList InitScrollList (Transform parentTransform, UnityEngine.Object resource)
	{
		GameObjectUtility.DestroyGameObjectChildren (parentTransform);

		var instantiatedObject = UnityEngine.Object.Instantiate (resource) as GameObject;
		instantiatedObject.layer = parentTransform.gameObject.layer;
		instantiatedObject.transform.parent = parentTransform;
		instantiatedObject.transform.position = parentTransform.position;

		return instantiatedObject.GetComponent<UIScrollList> ();
	}
}
