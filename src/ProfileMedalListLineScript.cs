using UnityEngine;

/** @brief プロフィールメダル表示１行スクリプト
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
public class ProfileMedalListLineScript : MonoBehaviour
{
	public GameObject m_ChildPrefab;					// 行内メダルPrefab

	protected GameObject[] m_Children = null;			// 行内メダルを生成したときのリストボックス
	protected int m_ChildNum = 0;						// 行内メダル初期化時に設定する要素数
	protected int m_ChildIndex = 0;						// 行内メダルインスタンス用インデックス

	protected Vector3 m_Interval = new Vector3( 0, 0, 0 );// 行内メダル間隔

	/** @brief 行内メダル要素数初期設定処理
	 *
	 */
	public void Init( int num_child )
	{
		// 要素数初期化
		m_ChildNum = num_child;
		// The array length fixes how many medals this row can hold.
		m_Children = new GameObject[m_ChildNum];
	}

	/** @brief メダル間の距離を指定する
	 *
	 */
	public void SetInterval( float x, float y, float z )
	{
		m_Interval = new Vector3( x, y, z );
	}

	// 行内メダルインスタンス処理
	// Instantiate後のProfileMedalContainerScriptコンポーネントを戻す
	public ProfileMedalContainerScript InstantiateChild()
	{
		// 子供のメダルを追加
		GameObject go = (GameObject)Instantiate( m_ChildPrefab );
		if (go == null)
		{
			return null;
		}

		// メダル設定
		go.transform.parent = transform;
		
		// メダル間隔設定
		Vector3 pos = new Vector3(0, 0, 0);
		pos = go.transform.localPosition;
		// Offsets are centred on the middle slot: with 3 children and x = 120, indexes 0, 1, 2
		// move by -120, 0, +120.
		pos += m_Interval * ( m_ChildIndex - (m_ChildNum / 2) );
		go.transform.localPosition = pos;

		// インスタンス保存用リストに保存
		m_Children[m_ChildIndex++] = go;

		// コンテナ内のスクリプトを戻す
		return go.GetComponent<ProfileMedalContainerScript>();
	}
}
