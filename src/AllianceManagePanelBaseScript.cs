/*
 * Base for the management panels. It holds the app script reference and an execution mode, which
 * panels set to EM_INIT while loading and EM_NORMAL afterwards.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManagePanelBaseScript : MonoBehaviour
{
	// 実行モード
	public enum EXEC_MODE : byte
	{
		EM_INIT,		// 入っただけ
		EM_NORMAL,		// ダイアログ操作のみ
		EM_ERROR,		// 通信エラー
		EM_MAX
	}

	// ベーススクリプト
	public AllianceManageAppScript m_AppScript;

	// 実行状況を教える
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;

	public EXEC_MODE Mode
	{
		get
		{
			return m_Mode;
		}
		set
		{
			m_Mode = value;
		}
	}
}
