/*
 * Forwards a tap on an area panel to the HomeSelectApplicationScript on ApplicationObj: unless its
 * window is already open, it stores the panel's area number and level with SetNum, then opens the
 * OK/Cancel confirmation for SuccessTap or the single-button notice for NgTap.
 */
using UnityEngine;

public class TapGet : MonoBehaviour {

	public GameObject ApplicationObj;

	void SuccessTap()
	{
		if(!ApplicationObj.GetComponent<HomeSelectApplicationScript>().m_Window.IsOpen())
		{
			ApplicationObj.GetComponent<HomeSelectApplicationScript>().SetNum(gameObject.GetComponentInChildren<AreaNumManager>().GetNum(),gameObject.GetComponent<AreaNumManager>().GetLv());
			ApplicationObj.GetComponent<HomeSelectApplicationScript>().PushOkArea();
		}
	}
	
	void NgTap()
	{
		if(!ApplicationObj.GetComponent<HomeSelectApplicationScript>().m_Window.IsOpen())
		{
			ApplicationObj.GetComponent<HomeSelectApplicationScript>().SetNum(gameObject.GetComponentInChildren<AreaNumManager>().GetNum(),gameObject.GetComponent<AreaNumManager>().GetLv());
			ApplicationObj.GetComponent<HomeSelectApplicationScript>().PushNgArea();
		}
	}

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
