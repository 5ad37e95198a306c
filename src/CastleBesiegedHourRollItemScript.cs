/*
 * Holds one hour value for a roller entry and shows it zero-padded to two digits, so SetHour(7)
 * displays 07 while GetHour returns 7.
 */
using UnityEngine;

public class CastleBesiegedHourRollItemScript : MonoBehaviour
{
	#region メンバ変数 /////////////////////////////////////////////////////

	public SpriteText m_HourText;
	private int m_Hour;

	#endregion

	#region 関数 /////////////////////////////////////////////////////

	/// <summary>
	/// 時をセットしてテキストを更新
	/// </summary>
	/// <param name="hour">Hour.</param>
	public void SetHour(int hour) {
		m_HourText.Text = string.Format("{0:D2}", hour);//@@@[時]
		m_Hour = hour;
	}

	/// <summary>
	/// 時を取得
	/// </summary>
	/// <returns>The hour.</returns>
	public int GetHour() {
		return m_Hour;
	}

	#endregion

}
