/*
 * Copies the territory id and then the name from the ProfileTerritoryList on ScriptObj into the
 * ProfileTerritoryApplicationScript on ApplicationObj, and then opens that script's window. Both
 * values are set before OpenWindow runs, so the window opens with the territory that was tapped.
 */
using UnityEngine;

/** @brief 領地「変更」ボタン制御 */
public class ChangeButtonScript : MonoBehaviour
{
	public SpriteText m_ProfileTerritoryName;
	public GameObject ApplicationObj;
	public GameObject ScriptObj;
	

	// ボタンを押下したときの処理
	private void Tap()
	{
		// 押下したボタンの対応する領地IDをApplitationに渡す	
		ApplicationObj.GetComponent<ProfileTerritoryApplicationScript>().SetId(ScriptObj.GetComponent<ProfileTerritoryList>().GetId());

		// 押下したボタンの対応する領地テキストをApplicationに渡す
		ApplicationObj.GetComponent<ProfileTerritoryApplicationScript>().SetText(ScriptObj.GetComponent<ProfileTerritoryList>().GetName());

		// 表示ユーザーの領地を変更する
		ApplicationObj.GetComponent<ProfileTerritoryApplicationScript>().OpenWindow();
	}

	
	public SpriteText GetTerritoryName()
	{
		// 表示領地名を返す
		return m_ProfileTerritoryName;
	}

	/** @brief 初期化処理 */
	void Start () {	
	
	}

	/** @brief 更新処理 */
	void Update () {	
	
	}
}
