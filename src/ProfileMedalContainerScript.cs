using UnityEngine;

/** @brief プロフィール表示メダル１つ分のスクリプト
 *
 * 音声を鳴らす処理の実装はしませんでした。
 * （プロフィールではほかの画面遷移をしないので、
 * 基本的に回線は切らさないようにする、
 * かつ再生中に回線を切るとうまく再生が完了せず、
 * 再エントリが必要になってしまう）
 *
 * ProfileMedalListLineScript.cs
 * ProfileMedalContainerScript.cs
 * ProfileMedalScript.cs
 * ProfileItemApplicationScript.cs
 * DescriptionScript.cs
 */
public class ProfileMedalContainerScript : MonoBehaviour
{
	public GameObject m_ChildPrefab;	// メダルPrefab
	public SimpleSprite m_SelectMask;	// 選択時表示マスク画像

	private GameObject m_Description;	// 説明コンテナ
	private int m_MedalTotal;			// メダル総数
	private ProfileMedalScript m_Script;// メダルスクリプト

	/** @brief 初期化処理
	 *
	 */
	public void Set(SIM_Award award, GameObject description, int medalTotal )
	{
		// 子供のメダルを追加
		GameObject go = (GameObject)Instantiate( m_ChildPrefab );
		if (go == null)
		{
			return;
		}
		
		// 説明コンテナ設定
		m_Description = description;

		// メダル総数
		m_MedalTotal = medalTotal;

		// メダル設定
		go.transform.parent = transform;
		// The medal takes the container's world position, so the line's spacing places it.
		go.transform.position = transform.position;
		m_Script = go.GetComponent<ProfileMedalScript>();
		if (m_Script == null)
		{
			return;
		}
		m_Script.Set(award);
	}

	/** @brief 押下処理
	 *
	 */
	public void Tap()
	{
		// Both are set only when Set completed, so tapping a container whose setup failed does
		// nothing.
		if( m_Description == null ) {
			// 説明用オブジェクトが不在
			return;
		}
		
		if( m_Script == null ) {
			// メダルスクリプトが不在
			return;
		}
		
		// 説明文を設定して
		// マスクを表示させる
		m_Description.GetComponent<DescriptionScript>().Set( m_Script.m_Award, m_MedalTotal, InActive );
		// InActive is handed to the description so it can clear this mask when another entry is
		// selected.
		m_SelectMask.Color = Color.white;
	}

	/** @brief 選択解除
	 *
	 */
	private void InActive()
	{
		// マスクを非表示
		m_SelectMask.Color = Color.clear;
	}
}
