/*
 * Base for reward windows. It instantiates row prefabs, fills them through their Set methods, and
 * adds them to the scroll list. A running UV height passed by ref places each row's text below the
 * previous one.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class CityRewardWindow : MonoBehaviour
{
	public SystemFontRenderManager m_TextManagerObject;
	public UIScrollList m_ScrollListObject;

	public GameObject m_TextCenteringPrefab;
	public GameObject m_RewardPrefab;
	public GameObject m_ResourceRewardPrefab;

	protected void DisplayReward1(ref float uv_height, CityOpenAreaRewardContainer.REWARD_TYPE type, string str)
	{
		// リワード追加
		GameObject instance = Instantiate(m_RewardPrefab) as GameObject;

		CityOpenAreaRewardContainer component = instance.GetComponent<CityOpenAreaRewardContainer>();
		// Passes row number 1, so rows added here never get the title text.
		uv_height = component.Set(m_TextManagerObject, uv_height, 1, type, str);
		
		m_ScrollListObject.AddItem(instance);
		// Rows are indented to local x 40 after the scroll list places them.
		instance.transform.localPosition = new Vector3(40.0f, instance.transform.localPosition.y, instance.transform.localPosition.z);
	}

	protected void DisplayResourceReward(ref float uv_height, CityResourceRewardContainer.GetItem[] item)
	{
		// リワード追加
		GameObject instance = Instantiate(m_ResourceRewardPrefab) as GameObject;

		CityResourceRewardContainer component = instance.GetComponent<CityResourceRewardContainer>();
		uv_height = component.Set(m_TextManagerObject, uv_height, item );
		
		m_ScrollListObject.AddItem(instance);
		instance.transform.localPosition = new Vector3(40.0f, instance.transform.localPosition.y, instance.transform.localPosition.z);
	}

	
	/// <summary>
	/// Splits the text on newlines and adds one prefab per line. For example, "A\nB" at uv 100 with
	/// font 20 places lines at 100 and 124 and leaves uv at 148; xx sets each line's local x.
	/// </summary>
	protected void AddSystemFontToScrollList(ref float uv_height, GameObject prefab, string str, float xx = 0)
	{
		char[] delimiterChars = {'\n'};
		string[] gs = str.Split(delimiterChars);
		for(int i = 0; i < gs.Length; i++)
		{
			GameObject go = Instantiate(prefab) as GameObject;
			
			SimpleSpriteSystemFontUV ssf = go.GetComponent<SimpleSpriteSystemFontUV>();
			ssf.m_UV = new Vector2(0.0f, uv_height);
			ssf.m_Text = gs[i];
			uv_height += ssf.m_FontSize + 4;
			
			m_ScrollListObject.AddItem(go);
			go.transform.localPosition = new Vector3(xx, go.transform.localPosition.y, go.transform.localPosition.z);
			m_TextManagerObject.AddText(ssf);
		}
	}
}
