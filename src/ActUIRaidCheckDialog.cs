/*
 * Confirms creating a room in an open raid, showing the raid name, the active dungeon's ticket
 * cost and the raid progress. If the player holds fewer tickets than the cost, an error message
 * appears, the content moves under the error offset, and OK only closes the dialog. Otherwise OK
 * runs the callback given to OpenDialog.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/RaidCheckDialog")]
public class ActUIRaidCheckDialog : CommonDialog {

	//!< =================================
	// 外部設定情報群
	public CommonGauge gaugeRaidProgress;	//!< レイド進行度

	public SpriteText textDungeonName;		//!< ダンジョン名
	public SpriteText textPointNum;			//!< ポイント残
	public SpriteText textErrorMessage;		//!< ポイント不足時のめっせーじ
	
	//!< =================================
	// 入力情報群
	protected DelegateExitCheck deletateExitCheck = null;		//!< 確認時動作

	//!< =================================
	// 動的情報群
	public GameObject objectBase;
	public GameObject objectOffsetOK;
	public GameObject objectOffsetError;
	protected bool isError = false;

	//!< ==============================================================
	public void OpenDialog(DelegateExitCheck _deletate_exit_check)
	{
		deletateExitCheck = _deletate_exit_check;

		OpenDialog();
	}


	//!< ==============================================================
	//!< ダイアログが開くときの状態を再現する
	public override void OpenDialogInitialize()
	{
		ActUISharedData.DungeonInfo _dungeon_info = ActUISharedData.GetInstance().GetDungeonInfoActive();
		//!< 初期値
		ActUISharedData.RaidInfo raid_info = ActUISharedData.GetInstance().infoRaid;
		textDungeonName.Text = raid_info.stringDungeonName;
		textPointNum.Text = _dungeon_info.numNeedTicket.ToString();

		//!< レイドゲージの更新
		gaugeRaidProgress.SetValue(raid_info.rateProgress, 100);

		//!< ポイントが足りないときの表記
		isError = ActUISharedData.GetInstance().numPlayerTicket < _dungeon_info.numNeedTicket;
		textErrorMessage.gameObject.SetActive(isError);
		if(isError == true)
		{
			objectBase.transform.parent = objectOffsetError.transform;
		}
		else
		{
			objectBase.transform.parent = objectOffsetOK.transform;
		}
		// After being reparented, the content is moved to the new parent's origin, so the layout
		// follows the OK or error offset object.
		objectBase.transform.localPosition = Vector3.zero;
	}

	//!< ==============================================================
	//!< ダイアログが閉じるときの状態を再現する	
	public override void CloseDialogFinalize()
	{
		
	}

	//!< ==============================================================
	//!< OKボタン
	void TapOK()
	{
		//!< エラー時はもう何もできない
		if(isError == true)
		{
			CloseDialog();
		}
		else
		{
			deletateExitCheck();
		}
	}


	//!< ==============================================================
	public delegate void DelegateExitCheck();

}
