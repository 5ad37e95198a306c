/*
 * Spawns the info window prefab on Awake, enlarges every font in it by 5 percent, inactive ones
 * included, and fills it with the header, body and footer text set in the inspector.
 */
using UnityEngine;

public class InfoWindowDeveloperScript : MonoBehaviour {
	public GameObject m_WindowPrefab;
	public string m_HeaderText;
	public string m_BodyText;
	public string m_FooterText;
	public bool m_OldVersion = false;
	void Awake()
	{
		GameObject obj = GameObject.Instantiate(m_WindowPrefab) as GameObject;
		SimpleSpriteSystemFont[] textList = obj.GetComponentsInChildren<SimpleSpriteSystemFont>(true);
		for(int i=0;i<textList.Length;++i)
		{
			textList[i].m_FontSize *= 1.05f;
		}
		InfoWindowScript uiWindow = obj.GetComponentInChildren<InfoWindowScript>();
		uiWindow.Init( m_HeaderText, m_BodyText, m_FooterText, m_OldVersion );
	}
}
