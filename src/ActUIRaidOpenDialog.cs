/*
 * Asks how many raid keys to spend before a raid opens. It shows the used, needed and held key
 * counts, then limits the input to the keys still needed, capped by the keys held. The typed text
 * is checked through DecisionNumUseKey, which keeps numInputNumKey inside that range. The start
 * button passes the number to the callback given to OpenDialog.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/RaidOpenDialog")]
public class ActUIRaidOpenDialog : CommonDialog {
	//!< =================================
	// 外部設定情報群
	public SpriteText textNumNeedKey;		//!< 必要数表記
	public SpriteText textNumPossessionKey;	//!< 所持数表記
	public SystemTextFieldScript textInputNumKey;	//!< 入力欄表記

	//!< =================================
	// 入力情報群
	protected int numInputNumKey = 0;		//!< 選択数値
	protected int numInputNumKeyMax = 0;	//!< 選択数値最大値
	protected DelegateRequestUseKey deletateRequestUseKey = null;		//!< キー使用時動作

	// ==============================================================
	public void OpenDialog(DelegateRequestUseKey _deletate_request_use_key)
	{
		deletateRequestUseKey = _deletate_request_use_key;
		
		OpenDialog();
	}

	//!< ==============================================================
	//!< ダイアログが開くときの状態を再現する
	public override void OpenDialogInitialize()
	{
		//!< 必要数表記
		string string_need_key = MLTable.GetString(2809);
		// The localized template's placeholders are replaced with the used and needed key counts.
		string_need_key = string_need_key.Replace("｛数値1｝", ActUISharedData.GetInstance().infoRaid.numUsedKey.ToString());
		string_need_key = string_need_key.Replace("｛数値2｝", ActUISharedData.GetInstance().infoRaid.numNeedKey.ToString());
		textNumNeedKey.Text = string_need_key;

		//!< 所待数表記
		string string_possesse = MLTable.GetString(2810);
		string_possesse = string_possesse.Replace("｛数値｝", ActUISharedData.GetInstance().infoRaid.numPossessionKey.ToString());
		textNumPossessionKey.Text = string_possesse;

		//!< 入力初期値は最大値
		ActUISharedData.RaidInfo _raid_info = ActUISharedData.GetInstance().infoRaid;
		// The maximum is the keys still needed, capped by the keys held. For example, needing 10
		// with 4 used gives 6; holding only 3 caps it at 3. The input starts at that maximum.
		numInputNumKeyMax = _raid_info.numNeedKey - _raid_info.numUsedKey;
		if(numInputNumKeyMax > _raid_info.numPossessionKey)
		{
			numInputNumKeyMax = _raid_info.numPossessionKey;
		}
		numInputNumKey = numInputNumKeyMax;

		//!< 初期値
		textInputNumKey.Text = numInputNumKey.ToString();
		//!< 数値変更があったらこの関数を参照する
		textInputNumKey.SetValueChangeTextDelegate(DecisionNumUseKey);
	}

	//!< ==============================================================
	//!< ダイアログが閉じるときの状態を再現する	
	public override void CloseDialogFinalize()
	{
		
	}

	//!< ==============================================================
	//!< 開始ボタン
	void TapUseKey()
	{
		//!< 登録されている関数に値を渡す
		deletateRequestUseKey(numInputNumKey);
	}


	//!< ==============================================================
	//!< 直に数値を入れないために必要
	public string DecisionNumUseKey(string _string_input)
	{
		//!< 入力された数値を数値に変換する
		int num_input = 0;
		// Non-numeric text keeps the previous number. Parsed values are clamped: with a maximum of
		// 3, input -2 becomes 0 and input 7 becomes 3.
		if(int.TryParse(_string_input, out num_input))
		{
			//!< 指定範囲内にする
			if(num_input < 0)
			{
				num_input = 0;
			}
			else if(numInputNumKeyMax < num_input)
			{
				num_input = numInputNumKeyMax;
			}
			
			//!< 入力値を上書きステータスで変更する
			numInputNumKey = num_input;
		}

		Debug.Log ("raid use key =" + numInputNumKey.ToString ());
		// The returned string replaces the field text, so the field always shows the value that
		// will be sent.
		return numInputNumKey.ToString();
	}



	//!< ==============================================================
	public delegate void DelegateRequestUseKey(int _num_request_use_key);

}
