/*
 * Manages a two-part filter window for race and rarity. Init passes starting indices to the two
 * filter components. GetRaseId and GetRarityId read each component's selected index, keep it in a
 * public field and map it through a lookup table. Taps only set an inner status, which Update
 * copies to the public Status once 0.25 s of frames have passed after the first tap.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

public class FilterWindowManagerScript : MonoBehaviour
{
    public GameObject RaseFilterObj;
    public GameObject RarityFilterObj;

    public int m_ret_rarity_id;
    public int m_ret_race_id;


    public STATUS Status
    {
        get
        {
            return m_Status;
        }
    }

    /// <summary>
    /// 処理前
    /// </summary>
    private void Awake()
    {
        m_Status = STATUS.NONE;
        m_InnerStatus = STATUS.NONE;

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapClose);
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(this.TapClose);
		QuitManager.PopBackDelegate();
	}


	// Raceのインデックス.
	int[] m_RaseFilterID = {
		-1,//"__no_filter_race",
		0,//"race_human",	
		1,			
		2,		
		3,			
		4,			
		5,			
		6,			
		7,		
		8,				
	};      

	// Rarityのインデックス.
	int[] m_RarityFilterID = {
		-1,
		0,//"rarity_N"	
		1,				
		2,			
		3,		
		4,	 		
	};


	/// <summary>
	/// Indices are forwarded as given, and they must be valid positions in the tables above when
	/// read back.
	/// </summary>
	public void Init(int raseIndex,int rarityIndex)
    {
        RaseFilterObj.GetComponent<AuctionFilerWindowScript>().Init(raseIndex);
        RarityFilterObj.GetComponent<AuctionFilerWindowScript>().Init(rarityIndex);
    }

    public int GetRaseId()
    {
        m_ret_race_id = RaseFilterObj.GetComponent<AuctionFilerWindowScript>().m_FilterID;
		// Index 0 maps to -1 and index k maps to k-1 for 1 to 9, so index 3 gives 2; an index
		// outside 0 to 9 throws IndexOutOfRangeException.
		return m_RaseFilterID[m_ret_race_id];
    }

    public int GetRarityId()
    {
        m_ret_rarity_id = RarityFilterObj.GetComponent<AuctionFilerWindowScript>().m_FilterID;
		// Index 0 maps to -1 and indices 1 to 5 map to 0 to 4; any index outside 0 to 5 throws.
		return m_RarityFilterID[m_ret_rarity_id];
    }

	// ボタン押したとき.
	public enum STATUS
	{
		NONE = 0,
			OK,
			CANCEL,
			CLOSE,
			INIT = NONE,
	};
	protected STATUS m_Status;

	// 内部的な変化.
	private STATUS m_InnerStatus;
	// ゲームオブジェクトの有効化を遅らせるタイマー.
	private float m_Timer;

	/// <summary>
	/// 入札ボタン you押した
	/// </summary>
	void TapOK ()
	{
		m_InnerStatus = STATUS.OK;
	}

	/// <summary>
	/// キャンセルボタン you押した
	/// </summary>
	void TapCancel ()
	{
		m_InnerStatus = STATUS.CANCEL;
	}

	/// <summary>
	/// XボタンĝÄしEハ外押した
	/// </summary>
	void TapClose ()
	{
		m_InnerStatus = STATUS.CLOSE;
	}

	// ステータス更新.
	void Update ()
	{
		if(m_InnerStatus == STATUS.NONE)
		{
			return;
		}
		
		// At 60 frames per second, about 15 frames pass before the copy, and any tap in that time
		// replaces the inner status, so the last tap wins. The timer only grows, so once it passes
		// 0.25 s, later taps reach Status on the next frame.
		m_Timer += Time.deltaTime;
		if(m_Timer < 0.25f)
		{
			return;
		}
		
		m_Status = m_InnerStatus;
	}
}
