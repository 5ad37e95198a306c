/*
 * A slot row in two modes, and both Setup overloads hand off to the protected Setup. The first
 * overload makes an empty slot that can be selected and reports its slot id to delegateSelect. The
 * second overload shows an executive's card with the first state label, can't be selected, and
 * reports the executive id to delegateDetail on an illustration tap.
 */
using UnityEngine;

/// <summary>幕僚選択リスト</summary>
[AddComponentMenu("Scripts/Executive/SlotListItem")]
public class ExecutiveSlotListItemScript : MonoBehaviour
{
	public delegate void DelegateSelect(int _num_slot_id);
	public delegate void DelegateDetail(int _num_executive_id);

	// Instance
	[SerializeField]
	protected SimpleSprite spriteCard;
	[SerializeField]
	protected SpriteText textSlotName;
	[SerializeField]
	protected SpriteText textState;
	[SerializeField]
	protected UIStateToggleBtn buttonPlate;

	protected int numExecutiveID;

	// Not serialized
	[HideInInspector]
	public int numSlotID;
	protected DelegateSelect delegateSelect;
	protected DelegateDetail delegateDetail;


	public void Setup(    int                     _num_slot_id, 
						DelegateSelect     _delegate_select,
						bool               _is_valid_select )
	{
		numSlotID       = _num_slot_id; 
		delegateSelect  = _delegate_select;
		// Only one delegate is kept per mode, so a plate tap and an illustration tap never both
		// report.
		delegateDetail = null;

		string  _text_state = MLTable.GetString( ML.MASTER_TEXT.EMPLOY_STATE_DETACHED );

		// Empty slots pass the fixed id 20000000 as a texture id with the detached text.
		// numExecutiveID is not set here.
		Setup(20000000, _num_slot_id, _text_state, _is_valid_select);

		return;
	}

	public void Setup(    int                 _num_executive_id, 
						int                 _num_slot_id, 
						DelegateDetail      _delegate_detail)
	{
		OfficerDataBase.Officer      _self_executive  = AppGlobal.GetOfficer(_num_executive_id);

		numSlotID       = _num_slot_id;
		numExecutiveID  = _num_executive_id;
		delegateSelect  = null;
		delegateDetail  = _delegate_detail;

		string  _text_state = MLTable.GetString( ML.MASTER_TEXT.ARMY_GENERATION_STATE_1_US );

		// An occupied slot is always set up as not selectable.
		Setup(_self_executive.t_id, _num_slot_id, _text_state, false);

		return;
	}
	protected void Setup(int _texture_id, int _num_slot_id, string _text_state, bool _is_valid_select)
	{


        EmployItemScript.SetupCardIllust(spriteCard, _texture_id);
            

        // Slot ids are zero-based but shown one-based, so slot 0 shows "1".
        textSlotName.Text = MLTable.GetString( ML.MASTER_TEXT.SHOP_PREPARAR_SELECT_1 ).Replace("[SLOT_01]", (_num_slot_id + 1).ToString());
        textState.Text    = _text_state;

        // The toggle goes to "Normal" when the plate can be selected and to "Disable" when it
        // can't, matching the enabled flag.
        buttonPlate.controlIsEnabled = _is_valid_select;
        if(_is_valid_select)
        {
        	buttonPlate.SetToggleState("Normal");
        } else
        {
        	buttonPlate.SetToggleState("Disable");
        }

		return;
	}

	public void ChangeSelect(bool _is_select)
	{
		if(_is_select)
		{
			buttonPlate.SetToggleState("Active");
		}
		else
		{
			buttonPlate.SetToggleState("Normal");
		}

		return;
	}

	protected void TapPlate()
	{
		if(delegateSelect != null)
		{
			delegateSelect(numSlotID);
		}
		// The plate switches to "Active" even when no select delegate is set. Only
		// ChangeSelect(false) returns it to "Normal".
		ChangeSelect(true);

		return;
	}
	protected void TapIllust()
	{
		if(delegateDetail != null)
		{
			delegateDetail(numExecutiveID);
		}

		return;
	}
}
