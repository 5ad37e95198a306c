/*
 * Fills two scroll lists with one item per hour and one per minute, then positions them at a given
 * time. On confirm it reads the item nearest each list's centre and reports the chosen hour and
 * minute through m_DlgtOnOk. The two cancel actions only forward to their delegates, and any
 * delegate may be left null.
 */
using UnityEngine;

public class CastleBesiegedSetTimeRollerScript : MonoBehaviour {
	public delegate void TapOkCallback(int hour, int minute);
	public delegate void Callback();

	// public変数
	public GameObject m_PrefabHourListItem;
	public GameObject m_PrefabMinuteListItem;

	public CastleBesiegedUIScrollList m_HourList;
	public CastleBesiegedUIScrollList m_MinuteList;

	public TapOkCallback m_DlgtOnOk;
	public Callback m_DlgtOnCancelAtion;
	public Callback m_DlgtOnCancel;

	// Publicメソッド
	public void Init(int hour, int minute)
	{
		InitHourRoll();
		InitMinuteRoll();

		// Item i holds value i, so the hour and minute also serve as list indexes and are expected
		// in 0–23 and 0–59.
		m_HourList.ScrollToItem(hour, 0.0f);
		m_MinuteList.ScrollToItem(minute, 0.0f);
	}

	// 決定ボタン通知
	private void TapOk()
	{
		// A missing nearest item or a missing roll component makes the tap do nothing, so the OK
		// delegate only gets values read from real items.
		IUIListObject hs = m_HourList.GetNearestItem();
		if (hs == null)
			return;

		IUIListObject ms = m_MinuteList.GetNearestItem();
		if (ms == null)
			return;

		CastleBesiegedHourRollItemScript hour = hs.gameObject.GetComponent<CastleBesiegedHourRollItemScript>() as CastleBesiegedHourRollItemScript;
		if (hour == null)
			return;

		CastleBesiegedMinuteRollItemScript minute = ms.gameObject.GetComponent<CastleBesiegedMinuteRollItemScript>() as CastleBesiegedMinuteRollItemScript;
		if (minute == null)
			return;

		// 決定ボタンを押された時の挙動
		if (m_DlgtOnOk != null)
			m_DlgtOnOk(hour.GetHour(), minute.GetMinute());
	}

	// 解除ボタン通知
	private void TapCancelAtion()
	{
		// 解除ボタンを押された時の挙動
		if (m_DlgtOnCancelAtion != null)
			m_DlgtOnCancelAtion();
	}

	// 戻るボタン通知
	private void TapCancel()
	{
		// 戻るボタンを押された時の挙動
		if (m_DlgtOnCancel != null)
			m_DlgtOnCancel();
	}


	// Privateメソッド
	private void InitHourRoll()
	{
		// The list is emptied first so a later Init rebuilds the 24 items instead of appending to
		// them. An item whose prefab lacks the roll script is still added but holds no hour.
		m_HourList.ClearList(true);
		for (int i = 0; i < 24; i++)
		{
			GameObject item = Instantiate(m_PrefabHourListItem) as GameObject;
			item.name = ("HourItem" + i);
			CastleBesiegedHourRollItemScript rollitem = item.GetComponent<CastleBesiegedHourRollItemScript>() as CastleBesiegedHourRollItemScript;
			if (rollitem)
			{
				rollitem.SetHour(i);
			}

			m_HourList.AddItem(item);
		}
	}

	private void InitMinuteRoll()
	{
		m_MinuteList.ClearList(true);
		for (int i = 0; i < 60; i++)
		{
			GameObject item = Instantiate(m_PrefabMinuteListItem) as GameObject;
			item.name = ("MinuteItem" + i);
			CastleBesiegedMinuteRollItemScript rollitem = item.GetComponent<CastleBesiegedMinuteRollItemScript>() as CastleBesiegedMinuteRollItemScript;
			if (rollitem)
			{
				rollitem.SetMinute(i);
			}
			m_MinuteList.AddItem(item);
		}
	}

}
