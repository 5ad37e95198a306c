using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#if OVERWRITE_UNITY_DEBUG
using Debug = FriendlyConsole;
#endif

public class SkitDeveloperScript : MonoBehaviour
{
	public bool				m_NetworkMode = false;
	public GameObject		m_SkitPrefab = null;
	public int				m_SkitId;

	private SkitMainScript		m_SkitMain;

	private void Awake ()
	{
		GameObject newGameObject = Instantiate (m_SkitPrefab) as GameObject;
		m_SkitMain = newGameObject.GetComponent<SkitMainScript> ();
	}

	private IEnumerator Start ()
	{
		if (m_NetworkMode)
		{
			GameObject connectGameObject = GameObject.Find ("DebugConnect");
			if (connectGameObject != null)
			{
				DebugConnect debugConnect = connectGameObject.GetComponent<DebugConnect> ();
				if (debugConnect != null)
				{
					yield return StartCoroutine (debugConnect.GetAsync ());
				}
			}
			SkitNetwork.Initalize (StarterRequestDelegate);
		}
		else
		{
			TextAsset textResponse = Instantiate (ResourceManager.Load ("skit", typeof(TextAsset))) as TextAsset;
			var json = new ServerSimpleJSON (textResponse.text, true);
			var dict = json.parse ();
			int res_code = System.Convert.ToInt32 (dict ["res_code"]);
			if (res_code == 0)
			{
				setSkitData (dict);
			}
		}
		yield return null;
	}

	private void OnGUI ()
	{
		if (GUI.Button (new Rect (0, 0, 80, 80), "Play"))
		{
			m_SkitMain.Play (m_SkitId, null);
		}
	}

	private ServerWebRequest StarterRequestDelegate ()
	{
		return SimSkitStarter.CallDelegate (true, StarterResponseDelegate);
	}

	private CIResponse StarterResponseDelegate (ServerWebRequest request)
	{
		return SkitNetwork.ResponseDelegate (request, setSkitData);
	}

	private void setSkitData (Dictionary<string, object> dict)
	{
		Dictionary<string, object> skitDictionary = dict ["skit"] as Dictionary<string, object>;
		SIM_SkitData skitData;
		ServerUtility.Parse_SIM_SkitData (skitDictionary, out skitData);
		m_SkitMain.SetSkitData (skitData);
	}
}
