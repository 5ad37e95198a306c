/*
 * Shows recommended IDs as a fixed set of buttons, each labelled through a
 * SystemText_Active2Script child. Open hides every button, SetListKCID reveals one per returned
 * ID, and GetKCID reads a label back when a button is chosen.
 */
using UnityEngine;

[AddComponentMenu("Scripts/KCIDEntry/RecommendWindow")]
public class KCIDRecommendWindow : MonoBehaviour{
	public GameObject[] objectButtonKCID;

	public void Open(){
		gameObject.SetActive(true);
		gameObject.GetComponentInChildren<GenericWindow>().SetButton();
		for (int i = objectButtonKCID.Length - 1; i >= 0; i--){
			objectButtonKCID[i].SetActive(false);
		}
	}
	public void Close(){
		gameObject.SetActive(false);
	}
	/// <summary>
	/// IDs past the button count are ignored; buttons past the list length stay hidden from Open.
	/// </summary>
	public void SetListKCID(string[] list_kcid){
		for (int i = objectButtonKCID.Length - 1; i >= 0; i--){
			if (i < list_kcid.Length) {
				objectButtonKCID[i].SetActive(true);
				SystemText_Active2Script text = objectButtonKCID[i].GetComponentInChildren<SystemText_Active2Script>();
				text.Text = list_kcid[i];
			}
		}
	}
	
	/// <summary>
	/// An index at or past the button count returns an empty string.
	/// </summary>
	public string GetKCID(int index){
		if (index < objectButtonKCID.Length){
			SystemText_Active2Script text = objectButtonKCID[index].GetComponentInChildren<SystemText_Active2Script>();
			return text.Text;
		}
		return string.Empty;
	}
}
