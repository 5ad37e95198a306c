/*
 * Fills one skill row of the monster card window and opens a detail window for it. Initialize
 * writes the slot number, the level as current over cap, the skill name object and an experience
 * gauge, all from the monster's skill at skillIndex. TapDetail opens the detail window unless one
 * opened from this row is still pending, using m_Lock, which the delete and cancel callbacks
 * clear. Start and Update keep the detail button's collider shifted 5 units along negative z.
 */
using UnityEngine;

public class MonsterCardWindowSkillScript : MonoBehaviour
{
	// attach order.
	public UIButton m_DetailButton;
	public GameObject m_NameGameObject;
	public SpriteText m_IndexText;
	public SpriteText m_SkillLevelText;
	public MonsterCardWindowGaugeScript m_Gauge;

	//----------------------------------------------------------------
	// member.
	//----------------------------------------------------------------
	SIM_Monster m_Monster;
	MonsterCardSystemFontServerScript m_SystemFontServer;
	
	int m_SkillIndex;
	System.Action<long, int> m_SkillDeleteAction;
	
	BoxCollider m_DetailCollider;
	Vector3 m_DetailColliderCenter = Vector3.zero;
	bool m_Lock = false;
	
	//----------------------------------------------------------------
	// methods - Unity default.
	//----------------------------------------------------------------
	/** 開始時 */
	void Start()
	{
		m_DetailButton.Start();
		m_DetailCollider = m_DetailButton.GetComponent<BoxCollider>();
		// Computed once after the button's own Start has run.
		m_DetailColliderCenter = new Vector3(m_DetailCollider.center.x, m_DetailCollider.center.y, m_DetailCollider.center.z - 5);
	}
	void Update()
	{
		// Writes the shifted centre back every frame, so the offset holds even if the centre is
		// changed elsewhere.
		m_DetailCollider.center = m_DetailColliderCenter;
	}
	
	//----------------------------------------------------------------
	// methods - public.
	//----------------------------------------------------------------
	public void Initialize(
		int index,
		SIM_Monster monster,
		int skillIndex,
		int skillLevelMax,
		MonsterCardSystemFontServerScript systemFontServer,
		System.Action<long, int> skillDeleteAction)
	{
		m_Monster = monster;
		m_SystemFontServer = systemFontServer;
		
		m_SkillIndex = skillIndex;
		m_SkillDeleteAction = skillDeleteAction;
		
		// Two digits with a leading zero, e.g. 1 becomes "01".
		m_IndexText.Text = index.ToString("00");
		
		SIM_Monster.Skill skill = m_Monster.skills[skillIndex];
		// Table string 3291 followed by level over cap, e.g. level 3 of 10 gives the prefix plus
		// "3/10".
		m_SkillLevelText.Text = MLTable.GetString(3291) + skill.lv + "/" + skillLevelMax;
		
		m_SystemFontServer.GetSkillNameObject(m_NameGameObject, 1, skillIndex);
		
		// Filled amount is exp_total minus exp_next, e.g. total 100 and next 30 show 70 of 100.
		m_Gauge.SetValue(skill.exp_total - skill.exp_next, skill.exp_total);
	}
	
	//----------------------------------------------------------------
	// methods - event.
	//----------------------------------------------------------------
	// 詳細.
	void TapDetail()
	{
		if (m_Lock == true)
		{
			return;
		}
		// Stays set until the detail window calls back through delete or cancel.
		m_Lock = true;
		
		Object loader = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardSkillContentWindowPrefab");
		GameObject obj = Instantiate(loader) as GameObject;
		SceneManager.AppendSceneRoot(obj);
		// Placed 11 units below this row's z, centred at x and y zero.
		obj.transform.position = new Vector3(0, 0, this.transform.position.z - 11);
		MonsterCardSkillContentWindowScript windowScript
			= obj.GetComponent<MonsterCardSkillContentWindowScript>();
		
		System.Action<long, int> deleteAction = null;
		if (m_SkillDeleteAction != null)
		{
			// Wraps the delete callback so the lock is released after it runs; with no callback
			// the detail window gets null.
			deleteAction = (monsterUniquId, skillId) =>
			{
				m_SkillDeleteAction(monsterUniquId, skillId);
				m_Lock = false;
			};
		}
		
		System.Action cancelAction = () =>
		{
			m_Lock = false;
		};
		
		windowScript.OpenWindow(
			m_Monster,
			m_SkillIndex,
			m_SystemFontServer,
			deleteAction,
			cancelAction);
	}
}
