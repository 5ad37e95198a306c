/*
 * Sort and filter dialog: Init turns condition and order ids into list indexes for two filter
 * windows, the Get methods turn the chosen indexes back into ids, and button taps or the back key
 * set a pending status that Update copies to Status after a short delay.
 */
using UnityEngine;

public class PresentSortWindowManagerScript : MonoBehaviour
{
    public enum STATUS
    {
        NONE = 0,
        OK,
        CANCEL,
        CLOSE,
        BACK,                   //Androidバックボタン用
    }

    public GameObject ConditionsFilterObj;
    public GameObject OrderFilterObj;

    public GameObject ConditionsList;
    public GameObject OrderList;

    protected STATUS m_Status;
    private STATUS m_InnerStatus;
    private float m_Timer;

    private int[] m_ConditonsID = new int[]{
        0,
        1,
        2,
        3,
        4,

    };

    private int[] m_OrderFilterID = new int[]{
        1,
        2,
    };

    /// <summary>
    /// Returns the position of id in idlist, or 0 when it is absent, so an unknown id selects the
    /// first entry; order id 2 gives index 1.
    /// </summary>
    private int indexFromId(int id, int[] idlist)
    {
        for (int i = 0; i < idlist.Length; ++i)
        {
            if (idlist[i] == id)
            {
                return i;
            }
        }

        return 0;
    }

    public void Init(int conditionsID, int orderID)
    {
        //条件フィルターの初期化
        int conditonsIdx = indexFromId(conditionsID, m_ConditonsID);

        //絞込みの初期化
        int orderIdx = indexFromId(orderID, m_OrderFilterID);

        ConditionsFilterObj.GetComponent<PresentFilerWindowScript>().Init(conditonsIdx);
        OrderFilterObj.GetComponent<PresentFilerWindowScript>().Init(orderIdx);
    }

    public int GetConditionsId()
    {
        int sortIdx = ConditionsFilterObj.GetComponent<PresentFilerWindowScript>().GetIndex();

        // Relies on the filter window returning an index inside m_ConditonsID, which holds five
        // entries (0 to 4).
        return m_ConditonsID[sortIdx];
    }

    public int GetOrderId()
    {
        int conditonsIdx = OrderFilterObj.GetComponent<PresentFilerWindowScript>().GetIndex();

        return m_OrderFilterID[conditonsIdx];
    }


	public STATUS Status{ get{ return m_Status; } }
	
	void Awake()
	{
		m_Status = STATUS.NONE;
		m_InnerStatus = STATUS.NONE;

        QuitManager.RegisterBackDelegate(this.OnBack);
	}
    void OnDestroy()
    {
        QuitManager.UnregisterBackDelegate(this.OnBack);
    }

    private void OnBack()
    {
        m_InnerStatus = STATUS.BACK;
    }

	void TapOK()
	{
		m_InnerStatus = STATUS.OK;
	}
	
	void TapCancel()
	{
		m_InnerStatus = STATUS.CANCEL;
	}
	
	void TapClose()
	{
		m_InnerStatus = STATUS.CLOSE;
	}

	void Update()
	{
		if(m_InnerStatus == STATUS.NONE) return;
		
		m_Timer += Time.deltaTime;
		
		// m_Timer counts only once a pending status exists and is never reset, so the first tap
		// shows in Status after 0.25 seconds and later taps show on the next frame.
		if(m_Timer < 0.25f) return;
		
		m_Status = m_InnerStatus;
	}
}
