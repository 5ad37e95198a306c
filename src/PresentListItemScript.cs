/*
 * Fills one present list row from a present: title, description, optional skill levels, check
 * button and a mini monster card, shifting widgets to close gaps left by hidden ones. Taps are
 * forwarded to callbacks passed to Set, and PresentListPrefabs loads the card prefab once so rows
 * can share it.
 */
using UnityEngine;

public class PresentListPrefabs
{
	public GameObject m_MonsterCardMiniPrefab;

	public void Init()
	{
		// Loads only while the field is empty, so repeated Init calls reuse the same prefab.
		if(m_MonsterCardMiniPrefab == null)
		{
			m_MonsterCardMiniPrefab = ResourceManager.Load("SIM/CardMini/Prefabs/MonsterCardMiniPrefab") as GameObject;
		}
	}
}

[AddComponentMenu("")]
public class PresentListItemScript : MonoBehaviour {
	protected System.Action<SIM_Monster> m_TapCard;
	protected System.Action m_TapCheck;

	protected System.Action<SIM_PresentList.Present> m_TapCallback;

	protected SIM_PresentList.Present m_Present;

	public SystemText_Active2Script m_PresentDesc;
	public SystemText_Active2Script m_PresentTitle;

	public SystemText_Active2Script m_PresentSkill;

	public GameObject m_MonsterButton;

	public UIStateToggleBtn m_CheckButton;

	public void Offset(Transform transforn, Vector3 offset){
		Vector3 position = transforn.localPosition;
		position += offset;
		
		transforn.localPosition = position;
	}

	public void Set(PresentListPrefabs prefabs, SIM_PresentList.Present present
	                , System.Action<SIM_PresentList.Present> tapItem
                    , System.Action<SIM_Monster> tapCard, System.Action tapCheck)
	{
		// A null present leaves the row and its callbacks unchanged.
		if(present == null) return;

		m_Present = present;

		m_TapCallback = tapItem;

		m_TapCard = tapCard;
		m_TapCheck = tapCheck;

		m_PresentTitle.Text = HTMLUtility.ProcessNewLine(present.title);
		m_PresentDesc.Text = HTMLUtility.ProcessNewLine(present.desc);

		if(m_PresentSkill != null){
			string skillStr = MLTable.GetString(1674);
			// Starts from a localized label and adds " / level" per skill, so levels 2 and 5 give
			// the label followed by " / 2 / 5"; with no monster only the label remains.
			for(int iSkill = 0; present.monster != null && iSkill < present.monster.skills.Length; iSkill++){
				skillStr += " / " + present.monster.skills[iSkill].lv.ToString();
			}
			m_PresentSkill.Text = skillStr;
		}

		// Only type 1 keeps the check button; otherwise the monster button, description and title
		// shift by the x distance from the monster button to the check button (check at -100 and
		// monster at -60 give -40), and the check button is hidden by zero scale.
		if (present.type != 1) {
			Vector3 offset = new Vector3 (m_CheckButton.transform.localPosition.x - m_MonsterButton.transform.localPosition.x, 0.0f, 0.0f);

			Offset (m_MonsterButton.transform, offset);
			Offset (m_PresentDesc.transform, offset);
			Offset (m_PresentTitle.transform, offset);

			m_CheckButton.transform.localScale = Vector3.zero;
			m_CheckButton.transform.localPosition = Vector3.zero;
		}

		MeshRenderer meshRenderer = m_MonsterButton.GetComponent<MeshRenderer> ();
		GameObject.Destroy (meshRenderer);

		if(present.monster != null)
		{
			GameObject CardMiniMonster = GameObject.Instantiate(prefabs.m_MonsterCardMiniPrefab) as GameObject;
			CardMiniMonster.transform.parent = m_MonsterButton.transform;
			CardMiniMonster.transform.localPosition = Vector3.zero;

			CardMiniMonsterInitializeScript initializer = CardMiniMonster.GetComponent<CardMiniMonsterInitializeScript>();

			initializer.Initialize(present.monster);
		}
		else
		{
			// Measured after any earlier shift, this moves description and title onto the monster
			// button's x, filling the space of the button hidden below.
			Vector3 offset = new Vector3 (m_MonsterButton.transform.localPosition.x - m_PresentDesc.transform.localPosition.x, 0.0f, 0.0f);

			Offset (m_PresentDesc.transform, offset);
			Offset (m_PresentTitle.transform, offset);

			m_MonsterButton.transform.localScale = Vector3.zero;
			m_MonsterButton.transform.localPosition = Vector3.zero;
		}
	}

	void TapGet()
	{
		if(m_TapCallback != null)
		{
			m_TapCallback(m_Present);
		}
	}

	void TapCheck (){
		m_TapCheck ();
	}

	void TapMonster ()
	{
		if (m_Present.monster != null)
		{
			m_TapCard(m_Present.monster);
		}
	}

	public void BtnCheck(bool bSet ){
		m_CheckButton.SetToggleState(bSet ? "ON":"OFF");
	}

	public bool GetBtnChecked(){
		// Rows of other types have a hidden check button, so they report unchecked whatever the
		// toggle holds.
		if (m_Present.type != 1) {
			return false;
		}

		return m_CheckButton.StateNum == m_CheckButton.GetStateIndex ("ON");
	}

	public SIM_PresentList.Present Present
	{
		get{ return m_Present; }
	}
}
