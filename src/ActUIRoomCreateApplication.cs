/*
 * Runs the room-creation screen for the dungeon currently held in ActUISharedData. CoStart fills
 * in the icon, name, details, ticket cost and comment view. It also positions the passcode input
 * and sets its default value. TapRoomCreate writes the create flag and the password into the
 * shared network parameters and sends the request through ActUIUseNetActMng. Success moves to
 * RoomReady, while an error restores input and shows a warning. A server error or a non-fatal exit
 * releases the shared data, prefetches City and returns there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/ActUI/RoomCreateApplication")]
public class ActUIRoomCreateApplication : CommonMenuBase
{
	public ActUIDungeonIconList scriptDungeonIconList;
	public SystemText_Active2Script textSelectDungeonName;
	public SpriteText textNeedTicket;
	public ActUIDungeonDetailView scriptDetailView;
	public ActUIDungeonCommentView scriptCommentView;
	public UIButton buttonCreateRoom;

	public ActUIPasscodeInput scriptPasscodeInput;
	public UIStateToggleBtn buttonPasscodeSwitch;
	public GameObject objectPasscodeValidTop;
	public GameObject objectPasscodeInvalidTop;

	#region public
	public override void SetServerMessage(string _request_url,WWWForm _request_form,int _supplement_flag){}

	public override void GetServerMessage(string _request_url,Dictionary<string,object> _json_dictionary){}

	public override void GetServerMessageError(string _request_url,int _error_code)
	{
		// The shared dungeon data is released before leaving, so City starts without the
		// room-creation state.
		ActUISharedData.ReleaseInstance();
		CNetworkPrefetch.instance.Prefetch("City");
		StartCoroutine(CoExitScene("City",false,false));
	}


	public override void OnDestoryCommonMenuBase(string _next_scene_name){}
	public override void ExitFatalError(bool _is_fatal_error_application)
	{
		if (!_is_fatal_error_application)
		{
			ActUISharedData.ReleaseInstance();
			CNetworkPrefetch.instance.Prefetch("City");
			StartCoroutine(CoExitScene("City",false,false));
		}
	}
	#endregion

	#region CommonMenuBase Implements
	public override IEnumerator CoStart()
	{
		ActUISharedData.DungeonGroupInfo group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();
		// When no group is active, the dungeon display is skipped, but the passcode setup still
		// runs and isStarted is still set.
		if (group_info != null)
		{
			ActUISharedData.DungeonInfo dungeon_info = ActUISharedData.GetInstance().GetDungeonInfoActive();


			// icons
			scriptDungeonIconList.ClearIcon();
			scriptDungeonIconList.AddIcon(ActUISharedData.GetInstance().numDungeonGroupID,dungeon_info.stringIconName);
			scriptDungeonIconList.ResetCurrent();

			// title
			textSelectDungeonName.Text = dungeon_info.stringDispName;
			scriptDetailView.UpdateView(group_info);

			// The ticket label text is followed by a space and the required ticket count.
			textNeedTicket.Text = MLTable.GetString(2485) + " " + dungeon_info.numNeedTicket.ToString();

			// comment
			if (group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.RAID)
			{
				scriptCommentView.UpdateView(ActUIDungeonCommentView.VIEW_TYPE.RAID_SCORE);
			}
			else
			{
				scriptCommentView.UpdateView(ActUIDungeonCommentView.VIEW_TYPE.EVENT_MESSAGE);
			}

			if (IsDispTutorialArrow())
			{
				DispTutorialArrow(buttonCreateRoom.gameObject);
			}
			else
			{
				DispTutorialArrow(false);
			}
		}

		// TapSwitchPasscode is reused here to move the passcode input under the anchor that
		// matches the toggle's starting state.
		TapSwitchPasscode();
		scriptPasscodeInput.SetPasscode("0000");

		isStarted = true;
		yield return null;
	}
	#endregion

	#region private
	#region procedure
	private void TapCancel()
	{
		StartCoroutine(CoExitScene("DungeonSelect",false,true));
	}

	private void TapRoomCreate()
	{
		// Input stays locked and the screen stays blacked out until one of the request callbacks
		// runs.
		managerUI.LockInput();
		FadeManager.BlackOut(0.2f);

		ActUISharedData.GetInstance().paramNetActMng.m_CreateRoom = NetActMng.SPE_BOOL.TRUE;

		// The typed passcode is sent only when the toggle reports ON; otherwise the shared
		// password is set to an empty string.
		bool is_passcode_on = (buttonPasscodeSwitch.GetStateIndex("ON") == buttonPasscodeSwitch.StateNum);
		if (is_passcode_on)
		{
			ActUISharedData.GetInstance().paramNetActMng.m_roomPasswd = scriptPasscodeInput.GetPasscode();
		}
		else
		{
			ActUISharedData.GetInstance().paramNetActMng.m_roomPasswd = string.Empty;
		}

		ActUIUseNetActMng net_mng = GetComponent<ActUIUseNetActMng>();
		if (net_mng != null)
		{
			// The request runs only when an ActUIUseNetActMng sits on the same object.
			StartCoroutine(net_mng.CoRequestAccessRoom(ActUISharedData.GetInstance().paramNetActMng,DelegateCreateRoomSuccess,DelegateCreateRoomError));
		}
	}

	private void DelegateCreateRoomSuccess(int _num_stage_id)
	{
		StartCoroutine(CoExitScene("RoomReady",false,true));
	}

	private void DelegateCreateRoomError(bool _is_fatal,string _string_error_message)
	{
		// Clearing the fade and unlocking input lets the player retry after the warning.
		FadeManager.SetClear();
		managerUI.UnlockInput();

		CallErrorMessage(_string_error_message,CommonMenuBase.ERROR_LEVEL.WARNNING);
	}

	private void TapSwitchPasscode()
	{
		bool is_passcode_on = (buttonPasscodeSwitch.GetStateIndex("ON") == buttonPasscodeSwitch.StateNum);

		if (is_passcode_on)
		{
			scriptPasscodeInput.transform.parent = objectPasscodeValidTop.transform;
		}
		else
		{
			scriptPasscodeInput.transform.parent = objectPasscodeInvalidTop.transform;
		}
		// The input is reset to the new parent's origin so it sits exactly on the chosen anchor.
		scriptPasscodeInput.transform.localPosition = Vector3.zero;
	}

	public bool IsDispTutorialArrow()
	{
		// The arrow is shown only at these two tutorial steps, and only when the active group
		// holds a dungeon whose tower data id is 0.
		if (ActUISharedData.GetInstance().numTutorialStep == 12017 ||
				ActUISharedData.GetInstance().numTutorialStep == 12018)
		{
			ActUISharedData.DungeonGroupInfo group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();

			foreach (KeyValuePair<ActTowerData.DUNGEON_RANK,ActUISharedData.DungeonInfo> dic in group_info.dicDungeon)
			{
				ActTowerData towerData = ActLoadData.GetActTowerData(dic.Value.numServerStageID);

				// Normalだったら
				if ((int)towerData.id == 0)
				{
					return true;
				}
			}
		}
		return false;
	}
	#endregion
	#endregion
}
