/*
 * Spreads a numeric passcode across the child digit wheels and reads it back. A parsed number
 * gives one digit per wheel, taken from the right. Reading joins the wheels from left to right and
 * pads the result to at least four digits.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/PasscodeInput")]
public class ActUIPasscodeInput : MonoBehaviour {
	
	// パスコード入力による表示更新
	public void SetPasscode(string _input_passcode){
		// パスコード解析
		int	num_passcode;
		// Text that fails to parse as an int becomes 0, so every wheel is set to 0.
		if(int.TryParse(_input_passcode, out num_passcode) == false){
			num_passcode = 0;
		}
		
		// 見つかったものをセットしていく
		CommonChildrenObject	children_object = gameObject.GetComponent<CommonChildrenObject>();
		// The last child gets the ones digit: "0472" parses to 472, and children 3, 2, 1 and 0 get
		// 2, 7, 4 and 0.
		for(int i=(children_object.objectTop.Length-1); i>=0; i--){
			GameObject	object_number = children_object.GetChildObject(i);
			ActUINumberSelectObject	work_select_object = object_number.GetComponent<ActUINumberSelectObject>();
			work_select_object.SetCurrentNumber(num_passcode%10);
			num_passcode /= 10;
		}
	}
	
	// パスコード取得
	public string GetPasscode(){
		CommonChildrenObject	children_object = gameObject.GetComponent<CommonChildrenObject>();
		int		num_passcode = 0;
		for(int i=0; i<children_object.objectTop.Length; i++){
			GameObject	object_number = children_object.GetChildObject(i);
			ActUINumberSelectObject	work_select_object = object_number.GetComponent<ActUINumberSelectObject>();
			num_passcode = num_passcode * 10 + work_select_object.GetCurrentNumber();
		}
		
		// "D4" pads to at least four digits, so 472 becomes "0472"; longer values are not cut.
		return num_passcode.ToString("D4");
	}
}
