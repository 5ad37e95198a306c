/*
 * Builds and refreshes a commander card detail window. OpenWindow creates the base frame and the
 * skill sub-window, positions the card sprite, then fills the experience, formation, species,
 * command-name and command-list widgets from the given SIM_Commander. ChangeCommander reuses the
 * same widgets for another commander: it clears the card sprite and list and frees unused assets,
 * then runs the fill steps again. The window registers CloseWindow as the back handler in Awake
 * and unregisters it in CloseWindow or OnDestroy, whichever runs first. CloseWindow destroys the
 * card sprite, its data and the window, then calls the delegate stored by OpenWindow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("")]
public class CommanderCardWindowScript : MonoBehaviour {
	public GameObject	m_BaseWindowPrefab;
	public GameObject	m_SkillWindowPrefab;
	public GameObject	m_CardSprite;

	// PackedSprite List
	public PackedSprite[]	m_SpeciesIcons;
	public PackedSprite[]	m_SpeciesChara;
	public PackedSprite		m_IconFormationBU;
	public PackedSprite		m_IconFormationBC;
	public PackedSprite		m_IconFormationBD;
	public PackedSprite		m_IconFormationFU;
	public PackedSprite		m_IconFormationFC;
	public PackedSprite		m_IconFormationFD;

	// SystemText
	public SystemText_Active2Script[]	m_CommandNames;

	// CommonParts
	public SpriteText	m_ExpNow;
	public SpriteText	m_ExpNext;
	public SpriteText	m_ExpNowText;
	public SpriteText	m_ExpNextText;
	public UIScrollList	m_CommandDetailList;
	public GameObject[]	m_CommandDetailListItem;
	

	private SIM_Commander			m_Commander;
	private Action					m_CloseWindowDelegate;
	/// <summary>
	/// Owned by this window: it is replaced on each commander change and released with Destroy in
	/// CloseWindow.
	/// </summary>
	private CommanderCardSpriteData m_CardSpriteData;

	/// <summary>
	/// True only between RegistQuitManager and the first UnRegistQuitManager. This way the
	/// back-delegate stack is popped at most once, even though both CloseWindow and OnDestroy take
	/// the unregister path.
	/// </summary>
	private bool					m_Registerd;

	public CommanderCardWindowScript()
	{
		;
	}

	/// <summary>
	/// Pushes a new back-delegate level before registering, so the back key closes this window;
	/// UnRegistQuitManager undoes both steps in reverse order.
	/// </summary>
	private void RegistQuitManager()
	{
		m_Registerd = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);
	}

	private void UnRegistQuitManager()
	{
		if(m_Registerd == false) {
			return;
		}

		m_Registerd = false;
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
	}

	void Awake()
	{
		this.RegistQuitManager();
	}

	void OnDestroy()
	{
		this.UnRegistQuitManager();
	}

	/// <summary>
	/// Assumes OpenWindow already ran, because it uses the placed card sprite and list without
	/// creating them. The old sprite data is dropped and the sprite and list are cleared before the
	/// new commander is set up.
	/// </summary>
	public void	ChangeCommander(SIM_Commander commander)
	{
		m_CardSpriteData = null;

		CommanderCardWindowCardSpriteScript script;
		script = m_CardSprite.GetComponent<CommanderCardWindowCardSpriteScript>();
		script.Clear();

		// Clean Up
		m_CommandDetailList.ClearList(false);

		// Runs after the card sprite and list have dropped their references, so the previous
		// commander's assets can be unloaded before the new ones load.
		AppGlobal.UnloadUnusedAssets();
		System.GC.Collect();

		m_Commander = commander;
		ResetupCardSprite();
		setupExperientialVal();
		setupFormation();
		setupSpecies();
		setupCommandNames();
		setupCommandList();
	}

	/// <summary>
	/// The delegate is stored before the null check, so CloseWindow still calls it even when no
	/// commander was given and nothing was built.
	/// </summary>
	public void	OpenWindow(SIM_Commander commander, Action closeWindowDelegate)
	{
		// CloseWindow Delegate
		m_CloseWindowDelegate = closeWindowDelegate;

		if(commander == null) {
			return;
		}

		m_Commander = commander;
		// Base Window
		GameObject cardWindowBase = this.instantiateBaseWindow(this.transform);
		
		// Skill Window
		this.instantiateSkillWindow(cardWindowBase.transform);

		// Card Prefab
		this.setupCardSprite(this.transform.transform);

		// Exp.
		this.setupExperientialVal();

		// Formation
		this.setupFormation();

		// Ablilities
		this.setupSpecies();

		// CommandNames
		this.setupCommandNames();

		this.setupCommandList();
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so the close delegate still runs normally
	/// after Destroy is requested.
	/// </summary>
	public void CloseWindow()
	{
		this.UnRegistQuitManager();

		if(m_CardSprite) {
			Destroy(m_CardSprite);
			m_CardSprite = null;
		}

		if(m_CardSpriteData != null) {
			m_CardSpriteData.Destroy();
			m_CardSpriteData = null;
		}

		Destroy(this.gameObject);

		// CloseWindow Delegate
		if(m_CloseWindowDelegate != null) {
			m_CloseWindowDelegate();
		}
	}

	private GameObject instantiateBaseWindow(Transform parentTransform)
	{
		GameObject prefab = Instantiate(m_BaseWindowPrefab) as GameObject;
		prefab.transform.parent = parentTransform;
		prefab.transform.position = parentTransform.position;

		GenericWindow script = prefab.GetComponent<GenericWindow>();

		// The frame is 920×550 with a background plate and no standard buttons. The child named
		// CloseButton is wired to CloseWindow by method-name string, so renaming CloseWindow
		// silently disconnects the button.
		script.m_WindowSize				= new Vector2(920f, 550f);
		script.m_IsBgPlate				= true;
		script.m_ButtonType				= GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		script.m_Text					= string.Empty;

		UIButton	CloseButton;
		CloseButton								= prefab.transform.FindChild("CloseButton").gameObject.GetComponent<UIButton>();
		CloseButton.scriptWithMethodToInvoke	= this;
		CloseButton.methodToInvoke				= "CloseWindow";
		return prefab;
	}

	private GameObject instantiateSkillWindow(Transform parentTransform)
	{
		GameObject prefab = Instantiate(m_SkillWindowPrefab) as GameObject;
		prefab.transform.parent = parentTransform;
		prefab.transform.position = parentTransform.position;
		// Places the skill panel at 272,23 relative to the base window; the card sprite sits at
		// -275,23 on the opposite side, set in setupCardSprite.
		prefab.transform.Translate(272f, 23f, 0f);

		NinePartsWindow script = prefab.GetComponent<NinePartsWindow>();
		script.m_WindowSize = new Vector2(300, 380);

		return prefab;
	}

	/// <summary>
	/// Same as the data part of setupCardSprite but without reparenting, for a sprite that is
	/// already placed.
	/// </summary>
	private void ResetupCardSprite()
	{
		m_CardSpriteData = new CommanderCardSpriteData();

		m_CardSpriteData.Initialize(m_Commander);

		CommanderCardWindowCardSpriteScript script;
		script = m_CardSprite.GetComponent<CommanderCardWindowCardSpriteScript>();
		script.Initialize(m_CardSpriteData);
	}

	private void setupCardSprite(Transform parentTransform)
	{
		m_CardSprite.transform.parent = parentTransform;
		m_CardSprite.transform.position = parentTransform.position;
		m_CardSprite.transform.Translate(-275f, 23f, 0f);

		m_CardSpriteData = new CommanderCardSpriteData();
		m_CardSpriteData.Initialize(m_Commander);

		CommanderCardWindowCardSpriteScript script;
		script = m_CardSprite.GetComponent<CommanderCardWindowCardSpriteScript>();
		script.Initialize(m_CardSpriteData);
	}

	private void destroyChildGameObject(Transform parentTransform)
	{
		int childCount = parentTransform.GetChildCount();
		for(int i = childCount-1; i >= 0; --i) {
			Destroy(parentTransform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Linear search that returns true when pos appears anywhere in the commander's layouts array.
	/// </summary>
	private bool HasLayout(int pos)
	{
		for(int i = 0; i < m_Commander.layouts.Length; ++i) {
			if(m_Commander.layouts[i] == pos) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Positions 0–2 drive the F icons and 3–5 the B icons. Each icon is frozen on frame 0 when the
	/// commander has that position and on frame 1 otherwise; null icons are skipped by SetBlock.
	/// </summary>
	private void	setupFormation()
	{
		SetBlock(m_IconFormationBU, HasLayout(3));
		SetBlock(m_IconFormationBC, HasLayout(4));
		SetBlock(m_IconFormationBD, HasLayout(5));
		SetBlock(m_IconFormationFU, HasLayout(0));
		SetBlock(m_IconFormationFC, HasLayout(1));
		SetBlock(m_IconFormationFD, HasLayout(2));
	}

	private void SetBlock(PackedSprite Sprite, bool flg)
	{
		if(Sprite == null) {
			return;
		}
		Sprite.PlayAnim(0, (flg) ? 0 : 1);
		Sprite.PauseAnim();
	}

	/// <summary>
	/// Maps index 0–9 to the species fields in a fixed order, from insect through unknown. An index
	/// outside 0–9, or a missing commander or character, gives 0. setupSpecies indexes
	/// m_SpeciesChara in the same order.
	/// </summary>
	protected int GetCaracterValue(SIM_Commander commander, int i)
	{
		if(commander == null || commander.character == null) {
			return 0;
		}
		switch(i) {
		case 0: return commander.character.insect;
		case 1: return commander.character.beast;
		case 2: return commander.character.demihuman;
		case 3: return commander.character.undead;
		case 4: return commander.character.spirit;
		case 5: return commander.character.cryptid;
		case 6: return commander.character.giant;
		case 7: return commander.character.devil;
		case 8: return commander.character.dragon;
		case 9: return commander.character.unknown;
		default: return 0;
		}
	}

	private void	setupSpecies()
	{
		// SetSpecies
		for(int idx = 0; idx < m_SpeciesChara.Length; ++idx) {
			int anim = 0;
			// The value picks the frame: 0 gives frame 1, 1 gives frame 0, 2 gives frame 2, and
			// any other value keeps frame 0. For example, a beast value of 2 freezes icon 1 on
			// frame 2.
			switch(this.GetCaracterValue(m_Commander, idx)) {
			case 0: anim = 1; break;
			case 1: anim = 0; break;
			case 2: anim = 2; break;
			}
			m_SpeciesChara[idx].PlayAnim(0, anim);
			m_SpeciesChara[idx].PauseAnim();
		}
	}

	private void setupCommandNames()
	{
		int commandIdx;

		// Only as many names are written as both the commands and the label slots allow; any extra
		// labels keep their previous text.
		int num = Math.Min(m_Commander.commands.Length, m_CommandNames.Length);

		// 司令官カード
		int uniqLv = 1;
		//  1 : レベル1の時はユニック化していないので常に表示状態
		if(m_Commander.uniqData != null) {
			uniqLv = m_Commander.uniqData.level;
		}

		for(commandIdx = 0; commandIdx < num; ++commandIdx) {
			CommanderCommandDataBase.Command paCommand = AppGlobal.GetCommanderCommand( m_Commander.commands[commandIdx].id );
		
			m_CommandNames[commandIdx].Text = paCommand.name;

			// A command is colored yellow (1, 240/255, 0) when its lv is at most the unique level,
			// otherwise white. Without uniqData the level is 1, so a command with lv 2 shows
			// white.
			if(m_Commander.commands[commandIdx].lv <= uniqLv) {
				m_CommandNames[commandIdx].m_TextSprite.SetColor( new Color(1.0f, (240.0f / 255.0f), 0) );
			} else {
				m_CommandNames[commandIdx].m_TextSprite.SetColor( Color.white );
			}
		}
	}

	private void setupExperientialVal()
	{
		// 司令官カードユニック化していない場合は非表示
		if(m_Commander.uniqData == null) {
			
			m_ExpNowText.gameObject.SetActive(false);
			m_ExpNow.gameObject.SetActive(false);
			
			m_ExpNextText.gameObject.SetActive(false);
			m_ExpNext.gameObject.SetActive(false);

			return;
		}

		m_ExpNowText.gameObject.SetActive(true);
		m_ExpNow.gameObject.SetActive(true);
		m_ExpNextText.gameObject.SetActive(true);
		m_ExpNext.gameObject.SetActive(true);

		// The same template string is used for both the current and the next experience values,
		// with its placeholder replaced by the number.
		string result = MLTable.GetString( 3353 );	// [VALUE_01]
		result = result.Replace("[VALUE_01]", m_Commander.uniqData.exp.ToString());
		m_ExpNow.Text = result;

		result = MLTable.GetString( 3353 );	// [VALUE_01]
		result = result.Replace("[VALUE_01]", m_Commander.uniqData.exp_next.ToString());
		m_ExpNext.Text = result;
	}

	/// <summary>
	/// Every item is first reparented to this window and deactivated, which detaches it from the
	/// list. Then one item per command is activated, filled with its command index and appended to
	/// the scroll list in order. Items are picked by command index, so the array needs one entry
	/// per command; surplus items stay hidden.
	/// </summary>
	private void setupCommandList()
	{
		// Clean Up
		for(int idx = 0; idx < m_CommandDetailListItem.Length; ++idx) {
			
			m_CommandDetailListItem[idx].transform.parent = this.transform;
			m_CommandDetailListItem[idx].SetActive(false);
		}

		if(m_Commander.commands == null) {
			return;
		}

		for(int commandIdx = 0; commandIdx < m_Commander.commands.Length; ++commandIdx) {

			GameObject itemPrefab = m_CommandDetailListItem[commandIdx];
			itemPrefab.SetActive(true);
			
			CommanderCardWindowListItemScript item = itemPrefab.GetComponentInChildren<CommanderCardWindowListItemScript>();
			item.Set(m_Commander, commandIdx);

			m_CommandDetailList.AddItem(itemPrefab);
		}
	}
}
