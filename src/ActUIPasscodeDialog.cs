/*
 * Asks for a room passcode and hands the result to the callback given to OpenDialog. OK passes the
 * entered code, while cancel, including the registered back key, passes an empty string. Each time
 * the dialog opens, the input is reset to "0000".
 */
using UnityEngine;

/// <summary>
/// 暗号入力コンポーネント
/// </summary>
[AddComponentMenu("Scripts/ActUI/PasscodeDialog")]
public class ActUIPasscodeDialog : CommonDialog
{
	public ActUIPasscodeInput scriptPasscodeInput;		//!< パスコード入力

	protected DelegateInputPasscode delegateInputPasscode = null;
	
	//!< ==============================================================
	public void OpenDialog(DelegateInputPasscode _delegate_input_passcode)
	{
		delegateInputPasscode = _delegate_input_passcode;
		OpenDialog();

		// The back key is routed to TapCancel while the dialog is open, and TapCancel unregisters
		// it.
		QuitManager.RegisterBackDelegate(TapCancel);
	}


	//!< ==============================================================
	//!< ダイアログが開くときの状態を再現する
	public override void OpenDialogInitialize()
	{
		//!< 入力を初期化する
		scriptPasscodeInput.SetPasscode("0000");
	}

	//!< ==============================================================
	//!< ダイアログが閉じるときの状態を再現する	
	public override void CloseDialogFinalize()
	{

	}
	
	//!< ==============================================================
	void TapOK()
	{
		//!< データ取得
		string string_passcode = scriptPasscodeInput.GetPasscode();
		delegateInputPasscode(string_passcode);
	}

	//!< ==============================================================
	void TapCancel()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);

		// An empty string is the cancel signal; DelegateInputPasscode in the dungeon select screen
		// skips the join request on it.
		delegateInputPasscode(string.Empty);

	}


	//!< ==============================================================
	public delegate void DelegateInputPasscode(string _string_input_code);

}
