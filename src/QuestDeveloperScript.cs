/*
 * Debug driver that feeds quest data into a freshly instantiated quest catalog. The data comes
 * either from a live server request or from a bundled JSON text resource, chosen by m_NetworkMode.
 * Both paths end in setQuestData, which is reached only for a response whose res_code is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエストのデバッグ実行スクリプト
/// </summary>
public class QuestDeveloperScript : MonoBehaviour {
#region Variable
	// サーバ接続するか
	public bool m_NetworkMode;
	// クエストカタログのプレハブ
	public GameObject m_QuestCatalogPrefab;
	// クエストカタログのスクリプト
	private QuestCatalogScript m_QuestCatalogScript;
#endregion

#region MonoBehaviour functions
	/// <summary>
	/// Awake runs before Start, so the catalog script is already cached when either data path calls
	/// setQuestData.
	/// </summary>
	private void Awake() {
		GameObject goInit = GameObject.Instantiate(m_QuestCatalogPrefab) as GameObject;
		m_QuestCatalogScript = goInit.GetComponent<QuestCatalogScript>();
	}
	
	// Use this for initialization
	IEnumerator Start () {
		// If a DebugConnect object carrying its component exists, its GetAsync coroutine is
		// awaited before the quest request is sent; otherwise the request goes out immediately.
		if(m_NetworkMode) {
			GameObject goConnectObject = GameObject.Find("DebugConnect");
			if (goConnectObject != null) {
				DebugConnect dConnect = goConnectObject.GetComponent<DebugConnect>();
				if (dConnect != null) {
					yield return StartCoroutine(dConnect.GetAsync());
				}
			}
			// StarterRequestDelegate builds the request, and StarterResponseDelegate handles the
			// reply, passing successful data on to setQuestData.
			QuestNetwork.Initalize(StarterRequestDelegate);
		}
		else {
			TextAsset textAssetResponse = GameObject.Instantiate (ResourceManager.Load ("town", typeof(TextAsset))) as TextAsset;
			ServerSimpleJSON json = new ServerSimpleJSON(textAssetResponse.text, true);
			Dictionary<string, object> dictionary = json.parse();
			int resCode = System.Convert.ToInt32(dictionary["res_code"]);
			if(resCode == 0) {
				setQuestData(dictionary);
			}
		}
		yield return null;
	}
#endregion

#region Private
	/// <summary>
	/// クエスト開始処理のリクエスト作成
	/// </summary>
	private ServerWebRequest StarterRequestDelegate() {
		return SimQuestStarter.CallDelegate(true, StarterResponseDelegate);
	}

	/// <summary>
	/// クエスト開始処理の受信処理
	/// </summary>
	private CIResponse StarterResponseDelegate(ServerWebRequest request) {
		return QuestNetwork.ResponseDelegate(request, setQuestData);
	}
	private void setQuestData(Dictionary<string, object> dict) {
		// Expects a quest sub-dictionary in the parsed response, parses it into SIM_QuestData and
		// hands the result to the catalog script.
		Dictionary<string, object> questDic = dict["quest"] as Dictionary<string, object>;
		SIM_QuestData questData;
		ServerUtility.Parse_SIM_QuestData(questDic, out questData);
		m_QuestCatalogScript.SetQuestData(questData);
	}
#endregion
}
