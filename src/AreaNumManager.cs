using UnityEngine;

/// <summary>
/// Holds an area number and level set together through Set.
/// </summary>
public class AreaNumManager : MonoBehaviour {
	
	public int areaNum = 0;
	public int areaLevel = 0;
	
	public void Set(int num,int lv){
		areaNum = num;
		areaLevel = lv;
	}
	
	public int GetNum(){
		return areaNum;
	}
	
	public int GetLv(){
		return areaLevel;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
