using UnityEngine;

/// <summary>
/// 国選択用最終確認ウィンドウ.
/// </summary>
[AddComponentMenu("")]
public class AllianceNationConfirmWindow : PoleGenericWindowScript 
{
	/// <summary>
	/// 国旗.
	/// </summary>
	public NationalFlag m_Flag;
	/// <summary>
	/// 国名.
	/// </summary>
	public SimpleSpriteSystemFont m_NationalName;

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize(SIM_AllianceNationList.SIM_AllianceNationListItem item, string confirm_message)
	{
		{	// テキストの設定
			// The message is set only if a GenericWindow child exists. Newlines are processed
			// before display.
			GenericWindow gw = GetComponentInChildren<GenericWindow>();
			if (gw != null)
			{
				gw.SetText(HTMLUtility.ProcessNewLine(confirm_message));
			}
		}

		// 国旗の設定
		m_Flag.Initialize(item.id, false);

		// 国名の設定
		m_NationalName.m_Text = item.name;
		// SetText is called after m_Text is assigned so that the new name is drawn.
		m_NationalName.SetText();
	}
}
