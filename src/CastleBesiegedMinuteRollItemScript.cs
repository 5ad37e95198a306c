/*
 * Holds one minute value for a roller entry and shows it zero-padded to two digits, so
 * SetMinute(5) displays 05 while GetMinute returns 5.
 */
using UnityEngine;

public class CastleBesiegedMinuteRollItemScript : MonoBehaviour
{
	#region メンバ変数 /////////////////////////////////////////////////////

	public SpriteText m_MinuteText;
	private int m_Minute;

	#endregion

	#region 関数 /////////////////////////////////////////////////////

	/// <summary>
	/// 分をセットしてテキストを更新
	/// </summary>
	/// <param name="minute">Minute.</param>
	public void SetMinute(int minute) {
		m_MinuteText.Text = string.Format("{0:D2}", minute);//@@@[分]
		m_Minute = minute;
	}

	/// <summary>
	/// 分の取得
	/// </summary>
	/// <returns>The minute.</returns>
	public int GetMinute() {
		return m_Minute;
	}

	#endregion

}
