/*
 * A shop row for hiring an executive. Setup copies master and instance data and then calls Update
 * at once. From then on, Update runs every frame, derives the row's state from the contract and
 * standby deadlines, restyles the price, buttons and colour only when that state changes, and
 * rewrites the remaining-time text on every frame. The tap handlers only forward the executive id
 * to delegates that Setup stores.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Executive/ListItem")]
public class ExecutiveListItemScript : EmployItemScript
{
	// Delegate
	public delegate void DelegateDetail(int _num_executive_id);
	public delegate void DelegateDismiss(int _num_executive_id);
	public delegate void DelegateEmploy(int _num_executive_id);
	public delegate void DelegateNewStandby(int _num_executive_id);

	// Definition
	public enum STATE
	{
		/// <summary>
		/// The numeric values matter: Update adds state × 10000 to numPrice.
		/// </summary>
		NONE = -1,
		POSSIBLE = 0,
		CONTRACT,
		STANDBY,
		MAX
	};

	// Instance
	[SerializeField]
	protected SpriteText textPrice;
	[SerializeField]
	protected SpriteText textState;
	[SerializeField]
	protected UIButton buttonEmploy;
	[SerializeField]
	protected UIButton buttonDismissal;

	// Not serialized
	protected DelegateEmploy delegateEmploy;
	protected DelegateDismiss delegateDismissal;
	protected DelegateDetail delegateDetail;
	protected DelegateNewStandby delegateNewStandby;
	protected int numExecutiveID;
	protected int numPrice;
    protected int numRarity;
	/// <summary>
	/// Setup resets this to NONE, so the first Update always counts as a state change and styles
	/// the row.
	/// </summary>
	protected STATE enumState;
	protected SIM_Executive dataExecutive;


	/// <summary>
	/// After Update this includes the state offset, not just the listed price.
	/// </summary>
	public override int GetPrice()
    {
        return numPrice;
    }
    public override int GetNumRarity()
    {
        return numRarity;
    }



    public void Setup(   int               _num_executive_id,
										SIM_Executive        _data_executive,
										DelegateDetail       _delegate_detail, 
										DelegateEmploy       _delegate_employ,
										DelegateDismiss      _delegate_dismiss,
										DelegateNewStandby   _delegate_standby )
	{
		OfficerDataBase.Officer      _self_executive  = AppGlobal.GetOfficer(_num_executive_id);
		// Only the first effect id names the row's command, so numEffectID must not be empty.
		OfficerEffectDataBase.OfficerEffect     _self_effect     = AppGlobal.GetOfficerEffect(_data_executive.numEffectID[0]);

		delegateEmploy      = _delegate_employ;
		delegateDismissal   = _delegate_dismiss;
		delegateDetail      = _delegate_detail;
		delegateNewStandby  = _delegate_standby;

		numExecutiveID      = _num_executive_id;
		numPrice            = _data_executive.numPrice;
		numRarity           = _self_executive.rarity;
		enumState           = STATE.NONE;
		dataExecutive       = _data_executive;

		SetupName(_data_executive.textName);
		SetupJob(_self_executive.post_name);
		SetupRarity(Report.GetRarity(numRarity));
		SetupCommand(_self_effect.name);

		SetupCardIllust(_self_executive.t_id);

		// Called straight away so the row is styled before its first frame is drawn.
		Update();
	}
	void Update()
	{
		bool bIsChanged  = false;

		// The contract deadline wins. While it is still in the future the row is CONTRACT.
		// Otherwise a future standby deadline makes it STANDBY, and with both passed it is
		// POSSIBLE.
		if(ServerWebAccessMain.GetSecondsFromCurrent(dataExecutive.secondContractLimit) > 0)
		{
			if(enumState != STATE.CONTRACT)
			{
				bIsChanged = true;
				enumState  = STATE.CONTRACT;
			}
		}
		else if(ServerWebAccessMain.GetSecondsFromCurrent(dataExecutive.secondStandbyLimit) > 0)
		{
			if(enumState != STATE.STANDBY)
			{
				bIsChanged = true;
				enumState  = STATE.STANDBY;

				// Send to parent object
				delegateNewStandby(numExecutiveID);
			}
		}
		else
		{
			if(enumState != STATE.POSSIBLE)
			{
				bIsChanged = true;
				enumState  = STATE.POSSIBLE;
			}
		}

		if(bIsChanged == true)
		{
			// Set price
			numPrice = ((int)enumState * 10000) + dataExecutive.numPrice;

			Color   _color_text;
			if(enumState == STATE.CONTRACT)
			{
				textPrice.gameObject.SetActive(false);

				buttonEmploy.gameObject.SetActive(false);
				buttonDismissal.gameObject.SetActive(true);

				_color_text = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.YELLOW);
			}
			else
			{
				textPrice.gameObject.SetActive(true);
				// The label shows the listed price without the state offset.
				textPrice.Text = dataExecutive.numPrice.ToString();

				buttonDismissal.gameObject.SetActive(false);
				buttonEmploy.gameObject.SetActive(true);

				if(enumState == STATE.POSSIBLE)
				{
					// The hire button is usable only when canBuy is true. Otherwise the state text
					// turns red with the level-requirement message.
					buttonEmploy.controlIsEnabled = dataExecutive.canBuy;

					if(dataExecutive.canBuy == true)
					{
						_color_text = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.WHITE);
						textState.Text = MLTable.GetString( ML.MASTER_TEXT.EMPLOY_STATE_POSSIBLE_US ); 
					}
					else
					{
						_color_text = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.RED);
						textState.Text = MLTable.GetString( ML.MASTER_TEXT.EMPLOY_NEED_LEVEL ); 
					}
				}
				else
				{
					// In STANDBY the hire button is shown but disabled.
					_color_text = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.BLUE );
					buttonEmploy.controlIsEnabled = false;
				}
			}

			textState.Color = _color_text;
		}

		// This runs every frame for contracted and standby rows. "[WORLD_01]" is emptied,
		// "[WORLD_02]" takes the remaining time as days, and a state label goes on the line above.
		if(enumState == STATE.CONTRACT)
		{
			long _num_remaining = ServerWebAccessMain.GetSecondsRemaining(dataExecutive.secondContractLimit);

            string _text_state = MLTable.GetString( ML.MASTER_TEXT.EMPLOY_STATE_EXPIRATION_DATE_2_US );
            _text_state        = _text_state.Replace("[WORLD_01]", string.Empty);
            _text_state        = _text_state.Replace("[WORLD_02]", ServerWebAccessMain.GetStringFromSecondToDay(_num_remaining));
            _text_state        = MLTable.GetString( ML.MASTER_TEXT.ARMY_GENERATION_STATE_1_US ) + "\n" + _text_state;
			
			textState.Text = _text_state;
		}
		else if(enumState != STATE.POSSIBLE)
		{
			long _num_remaining = ServerWebAccessMain.GetSecondsRemaining(dataExecutive.secondStandbyLimit);

            string _text_state = MLTable.GetString( ML.MASTER_TEXT.EMPLOY_STATE_EXPIRATION_DATE_2_US );
            _text_state        = _text_state.Replace("[WORLD_01]", string.Empty);
            _text_state        = _text_state.Replace("[WORLD_02]", ServerWebAccessMain.GetStringFromSecondToDay(_num_remaining));
            _text_state        = MLTable.GetString( ML.MASTER_TEXT.ARMY_GENERATION_STATE_2_US ) + "\n" + _text_state;
			
			textState.Text = _text_state;
		}
	}

	/// <summary>
	/// Each tap handler passes numExecutiveID to its delegate, which Setup must have set.
	/// </summary>
	protected void TapEmploy()
	{
		delegateEmploy( numExecutiveID );
	}
	protected void TapDismissal()
	{
		delegateDismissal( numExecutiveID );

		return;
	}
	protected void TapIllust()
	{
		delegateDetail( numExecutiveID );
	}
}
