/*
 * On Tap, passes the id and name from ScriptObj's territory row to ApplicationObj's territory
 * application script, then opens that script's window. Start and Update do nothing.
 */
using UnityEngine;

public class ResourseChangeButtonScript : MonoBehaviour {

    public GameObject ApplicationObj;
    public GameObject ScriptObj;

	
	void Tap()
    {
        ApplicationObj.GetComponent<ProfileTerritoryApplicationScript>().SetId(ScriptObj.GetComponent<ProfileTerritoryResourseList>().GetId());
        ApplicationObj.GetComponent<ProfileTerritoryApplicationScript>().SetText(ScriptObj.GetComponent<ProfileTerritoryResourseList>().GetName());
        ApplicationObj.GetComponent<ProfileTerritoryApplicationScript>().OpenWindow();
    }
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
