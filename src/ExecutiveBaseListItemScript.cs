/*
 * Base entry in the confirm dialog's base list. Setup stores the base id, label and select
 * callback; a tap reports the id through that callback, and ChangeSelect switches the toggle
 * between its Active and Normal states.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Executive/BaseListItem")]
public class ExecutiveBaseListItemScript : MonoBehaviour
{
	public delegate void DelegateSelect(int _num_base_id);

	[SerializeField]
	protected UIStateToggleBtn buttonBase;
	[SerializeField]
	protected SystemText_Active2Script textBase;
	/// <summary>
	/// Compared by the confirm dialog to find which entry to highlight.
	/// </summary>
	[HideInInspector]
	public int numBaseID;
	protected ExecutiveBaseListItemScript.DelegateSelect delegateSelect;

	public void Setup(int _num_base_id, string _text_name, ExecutiveBaseListItemScript.DelegateSelect _delegate_select)
	{
		this.numBaseID = _num_base_id;
		this.textBase.Text = _text_name;
		this.delegateSelect = _delegate_select;
	}

	public void ChangeSelect(bool _is_select)
	{
		if (_is_select)
			this.buttonBase.SetToggleState("Active");
		else
			this.buttonBase.SetToggleState("Normal");
	}

	protected void TapAll()
	{
		if (this.delegateSelect == null)
			return;
		this.delegateSelect(this.numBaseID);
	}
}
