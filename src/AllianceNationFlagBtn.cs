/*
 * One tappable nation entry. Initialize stores the item and the callback and spawns a flag under
 * this object, Start shows the nation name, and Tap hands the stored item back through the
 * callback.
 */
using UnityEngine;
using System;

/// <summary>
/// 国旗を押す系のアイテム.
/// </summary>
[AddComponentMenu("")]
public class AllianceNationFlagBtn : MonoBehaviour
{
	/// <summary>
	/// 国旗プレハブ.
	/// </summary>
	public GameObject	m_FlagPrefab;
	/// <summary>
	/// 国名.
	/// </summary>
	public SystemText_Active2Script m_NationName;

	protected SIM_AllianceNationList.SIM_AllianceNationListItem m_Item;
	protected Action<SIM_AllianceNationList.SIM_AllianceNationListItem> m_Dlgt;

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize(SIM_AllianceNationList.SIM_AllianceNationListItem item, Action<SIM_AllianceNationList.SIM_AllianceNationListItem> dlgt)
	{
		m_Item = item;
		m_Dlgt = dlgt;
		GameObject obj = Instantiate(m_FlagPrefab) as GameObject;
		obj.SetActive(true);
		obj.GetComponent<NationalFlag>().Initialize(item.id, false);
		// After parenting, the flag is reset to a local zero position and unit scale so it sits at
		// the button's origin.
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// スタート.
	/// </summary>
	private void Start()
	{
		m_NationName.Text = m_Item.name;
	}

	/// <summary>
	/// タップされた.
	/// </summary>
	private void Tap()
	{
		// Passes back the item given to Initialize, so Initialize must run before any tap.
		m_Dlgt(m_Item);
	}
}
