/*
 * Final confirmation dialog that shows the executive, the base and two end times. TapDecide and
 * CloseDialog both hide it, and isDecide records which one ran last: true after TapDecide.
 */
using System;
using UnityEngine;


[AddComponentMenu("Scripts/Executive/DecideDialog")]
public class ExecutiveDecideDialogScript : MonoBehaviour
{
	[SerializeField]
	protected SystemText_Active2Script textTitle;
	[SerializeField]
	protected SpriteText textPeriodEmploy;
	[SerializeField]
	protected SpriteText textPeriodWaiting;
	[HideInInspector]
	public bool isDecide;
	protected long periodEmploy;
	protected long periodWaiting;

	private void Awake()
	{
		base.gameObject.SetActive(false);
		this.isDecide = false;
	}

	public void OpenDialog(string _text_base_name, string _text_executive_name, long _period_employ, long _period_waiting)
	{
		string str = MLTable.GetString((ushort) 621);
		str = str.Replace("[VALUE_02]", _text_base_name);
		str = str.Replace("[VALUE_01]", _text_executive_name);
		this.textTitle.Text = str;
		this.periodEmploy = _period_employ;
		// The waiting end is counted from the end of employment; for example, employ 1000 and
		// waiting 500 give 1500.
		this.periodWaiting = _period_employ + _period_waiting;
		// Called once before activation so the labels are filled before the first frame; Unity
		// then calls Update every frame while the dialog is active.
		this.Update();
		base.gameObject.SetActive(true);
	}

	private void Update()
	{
		this.textPeriodEmploy.Text = BundleInfo.GetSystemDateTime(this.periodEmploy, BundleInfo.DateStyle.SHORT);
		this.textPeriodWaiting.Text = BundleInfo.GetSystemDateTime(this.periodWaiting, BundleInfo.DateStyle.SHORT);
	}

	public void CloseDialog()
	{
		this.isDecide = false;
		base.gameObject.SetActive(false);
	}

	protected void TapDecide()
	{
		this.isDecide = true;
		base.gameObject.SetActive(false);
	}
}
