/*
 * Builds the animation settings list and lets the player keep or undo changes. CoStart creates
 * m_option_memo, then InitOptionAll fills the scroll list with one toggle row per option and
 * records each stored value as it goes. Each row writes changes straight into UserPrefs through
 * its setter callback. TapApply therefore only leaves the scene, while TapCancel first writes the
 * recorded values back.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationArrangementsApplicationScript : MonoBehaviour
{
	public UIManager m_uiManager = null;
	public ArrowSliderScript m_Slider = null;
	public UIScrollList m_ScrollList = null;
	public GameObject m_PrefabSettingListItem = null;
	public SimpleSpriteSystemFont m_TextDesc = null;

	/// <summary>
	/// Holds the values read when the rows were built. RestoreOptions writes them back on cancel.
	/// </summary>
	private bool[] m_option_memo;

	/// <summary>
	/// Number of rows built. InitOption fills indices 0 to 2, matching the length of m_option_memo.
	/// </summary>
	private const int m_OptionMax = 3;

	public ShopNetAccessScript m_NetAccess;


	private delegate int GetDelegate();
	private delegate void SetDelegate(int state);

	/// <summary>
	/// 開始処理
	/// </summary>
	private IEnumerator CoStart()
	{
		// The memo array must exist before InitOptionAll indexes it.
		m_option_memo = new bool[m_OptionMax];

		if (m_uiManager) {
			m_uiManager.LockInput();
		}



		InitOptionAll();


		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}


	}

	/// <summary>
	/// 開始時に呼ばれる
	/// </summary>
	private void Start()
	{
		// コルーチン開始
		StartCoroutine(CoStart());
	}

	//全Optionを初期化
	private void InitOptionAll()
	{
		// Clears the list before adding rows and adjusts the slider only after every row is in, so
		// the slider fits the final length.
		m_ScrollList.ClearList(true);

		for (int i = 0; i < m_OptionMax; i++) {
			InitOption(i);
		}

		m_Slider.AdjustSlider();
	}

	//Optionの各項目を初期化
	private void InitOption(int opt_no)
	{
		GameObject obj = Instantiate(m_PrefabSettingListItem) as GameObject;

		// If the prefab fails to instantiate, the option is skipped and its memo slot keeps the
		// default false.
		if (obj == null) {
			return;
		}

		m_ScrollList.AddItem(obj);

		string text = "Option " + opt_no.ToString();
		switch (opt_no) {
		case 0:
			m_option_memo[opt_no] = ServerComWork.UserPrefs.GetSynAnimPlayFlag();
			text = MLTable.GetString(2160);
			obj.GetComponentInChildren<AnimationArrangementsListItem>().Init(m_option_memo[opt_no], text, MLTable.GetString(1218), MLTable.GetString(1219),
				ServerComWork.UserPrefs.SetSynAnimPlayFlag);
			break;
		case 1:
			m_option_memo[opt_no] = ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag();
			text = MLTable.GetString(2161);
			obj.GetComponentInChildren<AnimationArrangementsListItem>().Init(m_option_memo[opt_no], text, MLTable.GetString(1218), MLTable.GetString(1219),
				ServerComWork.UserPrefs.SetCardPackDrawAnimPlayFlag);
			break;

		case 2:
			// The third option passes its labels in the order 1229 then 1228, the reverse of the
			// other two.
			m_option_memo[opt_no] = ServerComWork.UserPrefs.GetCardLoadingLoadFirst();
			text = MLTable.GetString(2162);
			obj.GetComponentInChildren<AnimationArrangementsListItem>().Init(m_option_memo[opt_no], text, MLTable.GetString(1229), MLTable.GetString(1228),
				ServerComWork.UserPrefs.SetCardLoadingLoadFirst);
			break;

		case 3:

			break;
		default:
			break;
		}
	}

	private IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		SceneManager.LoadLevel(next_scene);
	}


	private void SetDescText(string msg = "")
	{
		m_TextDesc.m_Text = HTMLUtility.ProcessNewLine(msg);
		m_TextDesc.SetText();
	}

	private void TapApply() 
	{
		ToOption();
	}

	private void TapCancel()
	{
		RestoreOptions();
		ToOption();
	}

	private void ToOption()
	{
		StartCoroutine(WaitFadeOut("Option"));
	}

	private void RestoreOptions()
	{
		// The null check covers a cancel before CoStart has created the memo.
		if (m_option_memo != null) {
			ServerComWork.UserPrefs.SetSynAnimPlayFlag(m_option_memo[0]);
			ServerComWork.UserPrefs.SetCardPackDrawAnimPlayFlag(m_option_memo[1]);
			ServerComWork.UserPrefs.SetCardLoadingLoadFirst(m_option_memo[2]);
		}

	}

}
