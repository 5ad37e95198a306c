/*
 * Shows the current base's name, position, population, defense and monster counts, plus a clock
 * that is updated every frame. Defense and monster values given through SetParameter appear on the
 * next enable, not at once.
 */
using UnityEngine;

public class UIInfoBasicInformation : MonoBehaviour
{
	public SimpleSpriteSystemFont m_BaseName;
	public SpriteText m_BasePosition;
	public SpriteText m_Defense;
	public SpriteText m_Population;
	public SpriteText m_MonsterValue;
	
	public SpriteText m_Time;
	
	bool m_Started = false;
	
	int m_DefenseNow;
	int m_DefenseMax;
	int m_MonsterNow;
	int m_MonsterMax;
	
	// awake
	void Awake()
	{
	}
	
	// Start
	void Start()
	{
		m_Started = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		
		// トップメニューに戻ったときに備えて更新.
		m_Time.Text = BundleInfo.GetKCTime();
	}
	
	void OnEnable() {
		// Unity calls OnEnable before Start, so the first enable is skipped and the labels fill
		// only on later enables.
		if( m_Started == false ) {
			return;
		}
		
		m_BaseName.ChangeText(City.FieldName);
		m_BasePosition.Text = "(" + ServerUtility.MapFieldId2Lx(AppGlobal.fieldID).ToString() + "," + ServerUtility.MapFieldId2Ly(AppGlobal.fieldID).ToString() + ")";
		m_Population.Text = AppGlobal.resource.population.ToString("n0");
		
		m_Defense.Text = string.Format( "{0:n0}/{1:n0}", m_DefenseNow, m_DefenseMax );
		m_MonsterValue.Text = string.Format( "{0:n0}/{1:n0}", m_MonsterNow, m_MonsterMax );
	}
	
	public void SetParameter(int defense_now, int defense_max, int monster_now, int monster_max) {
		// Defense is stored as int, so the full value range fits.
		m_DefenseNow = defense_now;
		m_DefenseMax = defense_max;
		m_MonsterNow = monster_now;
		m_MonsterMax = monster_max;
	}
	
    
	/// <summary>
	/// Fades to ProfileTerritory with no indicator, using the UICommon found in the scene.
	/// </summary>
	public void PushBaseButton() {
		UICommon uiCommon = ( FindObjectOfType(typeof(UICommon)) as UICommon );
		StartCoroutine( uiCommon.WaitFadeOut( "ProfileTerritory" ) );
	}
}
