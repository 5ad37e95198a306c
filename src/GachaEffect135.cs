/*
 * Plays a three-stage card-draw effect. Awake creates hidden start, loop and end card/circle
 * objects, then a coroutine shows each pair in turn and waits for that card's animation-event
 * callback before moving on. The loop stage ends only once CardID holds a non-negative value, so
 * callers assign CardID, AwakeLevel and Edition while it runs. Done becomes true after the closing
 * white fade, which still runs after Cancel cuts the effect short.
 */
using UnityEngine;
using System;
using System.Collections;

public class GachaEffect135 : MonoBehaviour
{
	public GameObject m_StartCard = null;
	public GameObject m_StartCircle = null;
	public GameObject m_LoopCard = null;
	public GameObject m_LoopCircle = null;
	public GameObject m_EndCard = null;
	public GameObject m_EndCircle = null;
	public GameObject m_MonsterCard = null;

	public int CardID { get { return m_CardID; } set { m_CardID = value; } }
	/// <summary>
	/// Starts at -1, which the loop stage reads as "no result yet".
	/// </summary>
	int m_CardID = -1;
	public int AwakeLevel { get; set; }
	public int Edition { get; set; }

	GameObject m_instStartCard;
	GameObject m_instStartCircle;
	GameObject m_instLoopCard;
	GameObject m_instLoopCircle;
	GameObject m_instEndCard;
	GameObject m_instEndCircle;
	GameObject m_instMonsterCard;

	bool m_bDone = false;
	bool m_bCancel = false;

	public bool Done { 
		get {
			return m_bDone;
		}
	}

	public void Cancel()
	{
		m_bCancel = true;
	}

	IEnumerator BGMVolumeFade(float StartVol, float EndVol, float fadetime)
	{
		float elapsedTime = 0f;
		BGMManager.SetVolume(StartVol);
		while (elapsedTime < fadetime)
		{
			elapsedTime += Time.deltaTime;
			elapsedTime = Math.Min(elapsedTime, fadetime);
			float vol = Mathf.Lerp(StartVol, EndVol, elapsedTime/fadetime);
			BGMManager.SetVolume(vol);

			yield return null;
		}
	}

	GameObject InstanceAndInactive(GameObject prefab)
	{
		GameObject inst = Instantiate(prefab) as GameObject;
		inst.transform.parent = this.transform;
		inst.SetActive(false);
		return inst;
	}

	void Awake()
	{
		m_instStartCard = InstanceAndInactive(m_StartCard);
		m_instStartCircle = InstanceAndInactive(m_StartCircle);
		m_instLoopCard = InstanceAndInactive(m_LoopCard);
		m_instLoopCircle = InstanceAndInactive(m_LoopCircle);
		m_instEndCard = InstanceAndInactive(m_EndCard);
		m_instEndCircle = InstanceAndInactive(m_EndCircle);

		m_instMonsterCard = Instantiate(m_MonsterCard) as GameObject;
		m_instMonsterCard.transform.parent = this.transform;
		m_instMonsterCard.SetActive(false);
		
		// Nested under the end card's first child, so it shows and hides with the end card. The
		// end card prefab must have at least one child.
		m_instMonsterCard.transform.parent = m_instEndCard.transform.GetChild(0);

		// Only the monster root and its direct children get the end card's layer; deeper
		// descendants keep their own.
		m_instMonsterCard.layer = m_instEndCard.layer;
		for (int i=0; i<m_instMonsterCard.transform.childCount; ++i)
		{
			m_instMonsterCard.transform.GetChild(i).gameObject.layer = m_instEndCard.layer;
		}		
		// Stays invisible despite this call, because its ancestor, the end card, is still
		// inactive.
		m_instMonsterCard.SetActive(true);

		StartCoroutine(CoFlow());
	}

	IEnumerator CoFlow()
	{
		// The screen starts black; the BlackIn call fades it in once the start objects are
		// visible.
		FadeManager.SetBlack();
		yield return StartCoroutine(CoEffectFlow());

		FadeManager.WhiteOut(0.5f);
		yield return new WaitForSeconds(0.5f);

		m_bDone = true;
	}

	IEnumerator CoEffectFlow()
	{
		bool bStarting = true;
		m_instStartCard.SetActive(true);
		m_instStartCard.GetComponent<GachaCards>().m_DlgtAnimEvent = 
			() => { bStarting = false; };
		m_instStartCircle.SetActive(true);
		
		FadeManager.BlackIn(0.5f);
		
		while ( bStarting )
		{
			if ( m_bCancel ) { yield break; }
			yield return null;
		}

		m_instStartCard.SetActive(false);
		m_instStartCircle.SetActive(false);

		bool bLooping = true;
		m_instLoopCard.SetActive(true);
		m_instLoopCard.GetComponent<GachaCards>().m_DlgtAnimEvent = 
			() => { if (CardID < 0) { return; } bLooping = false; };
		m_instLoopCircle.SetActive(true);

		while ( bLooping )
		{
			if ( m_bCancel ) { yield break; }
			yield return null;
		}
		
		m_instLoopCard.SetActive(false);
		m_instLoopCircle.SetActive(false);

		bool bEnding = true;
		m_instEndCard.SetActive(true);
		m_instEndCard.GetComponent<GachaCards>().m_DlgtAnimEvent = 
			() => { bEnding = false; };
		
		m_instMonsterCard.GetComponent<CardMonsterInitializeSimpleScript>().Initialize(CardID, AwakeLevel, Edition);
		m_instEndCircle.SetActive(true);
		
		while ( bEnding )
		{
			if ( m_bCancel ) { yield break; }
			yield return null;
		}
		
		// Holds the revealed card for about two seconds, still checking for cancel each frame.
		float elapsedTime = 0f;
		while (elapsedTime < 2f)
		{
			if ( m_bCancel ) { yield break; }
			yield return null;
			elapsedTime += Time.deltaTime;
		}
	}
}
