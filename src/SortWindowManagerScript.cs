/*
 * Manages a sort window with a sort-key list and an order list. Init passes starting indices to
 * the two filter components. GetConditionsId and GetOrderId read each selected index, keep it in a
 * public field and map it through a table to the value used as the sort key or sort type. Taps set
 * an inner status that Update copies to the public Status after 0.25 s.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

public class SortWindowManagerScript : MonoBehaviour
{
    public GameObject ConditionsFilterObj;
    public GameObject OrderFilterObj;

    public int m_ret_key_id;
    public int m_ret_type_id;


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


    // 並び替えのインデックス.
    int[] m_OrderFilterID = {
		1,//"sort_type_0"
		2,//"sort_type_1"
		};

	// 検索・並び替えのインデックス.
	int[] m_ConditonsID = {
		1,//"sort_key_new"},
		11,//"sort_key_skillLv_2"},
		2,//"sort_key_rare"},
		3,//"sort_key_level"},
		5,//"sort_key_attack"},
		10,//"sort_key_hp"},
			
		-1,
			
		4,//"sort_key_id"},
		6,//"sort_key_skillLv_0"},
		7,//"sort_key_defence"},
		8,//"sort_key_mgDefence"},
		9,//"sort_key_speed"},
		12,//"sort_key_skill_group"},
		13,//"sort_key_passive_skill_group"},
		14,//"sort_key_leaderskill_group"},
		15,//"sort_key_tribe"},
	};       


    /// <summary>
    /// The indices passed in are positions in the tables above, not the mapped values.
    /// </summary>
    public void Init(int conditionsIndex, int orderIndex)
    {
        ConditionsFilterObj.GetComponent<AuctionFilerWindowScript>().Init(conditionsIndex);
        OrderFilterObj.GetComponent<AuctionFilerWindowScript>().Init(orderIndex);
    }

    public int GetConditionsId()
    {
        m_ret_key_id = ConditionsFilterObj.GetComponent<AuctionFilerWindowScript>().m_FilterID;
		// Maps a position to a key value: position 0 gives 1, position 1 gives 11, position 6
		// gives -1 and position 7 gives 4; any position past 15 throws IndexOutOfRangeException.
		return m_ConditonsID[m_ret_key_id];
    }

    public int GetOrderId()
    {
        m_ret_type_id = OrderFilterObj.GetComponent<AuctionFilerWindowScript>().m_FilterID;
		// Position 0 gives 1 and position 1 gives 2; any other position throws.
		return m_OrderFilterID[m_ret_type_id];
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
		// Until the first tap, Status stays NONE.
		if(m_InnerStatus == STATUS.NONE)
		{
			return;
		}
		
		// The delay begins with the first tap, and m_Timer is not reset here, so once 0.25 s have
		// passed, later taps reach Status on the next frame.
		m_Timer += Time.deltaTime;
		if(m_Timer < 0.25f)
		{
			return;
		}
		
		m_Status = m_InnerStatus;
	}
}
