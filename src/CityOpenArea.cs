/*
 * Builds the scrollable window that prepares an area expansion, reading all its data from the
 * `CityOpenAreaManager` on the parent object. `Start` fills the list in order: a heading, an
 * optional battle-obstacle line, required items, a separator, rewards, blank padding, and finally
 * the button row. `SetButtonType` then turns the open button into either an attack or an expand
 * action. Every exit path (attack, open, cancel or the back key) first unregisters the back-key
 * handler and then reports to the manager. The open and attack paths also destroy the window.
 */
using UnityEngine;

public class CityOpenArea : MonoBehaviour
{
	/// <summary>
	/// Target count of counted rows; `Start` pads with blank lines up to this number so the button
	/// row ends up at the bottom.
	/// </summary>
	private const int LINE_SIZE = 10;

	public SystemFontRenderManager m_TextManagerObject;
	public UIScrollList m_ScrollListObject;
	public GameObject m_TextCenteringPrefab;
	public GameObject m_TextMiddleLeftPrefab;
	public GameObject m_ConditionItemPrefab;
	public GameObject m_LinePrefab;
	public GameObject m_RewardPrefab;
	public GameObject m_ButtonPrefab;

	private UIButton m_OpenButton;
	/// <summary>
	/// Counts rows added through `AddSystemFontToScrollList`, `DisplayReward1` and the item loop;
	/// the separator line is not counted.
	/// </summary>
	private int m_Lines;
	private bool m_IsStarted;
	/// <summary>
	/// Becomes false when any required item is owned in a smaller amount than needed; only the
	/// expand mode of `SetButtonType` uses it.
	/// </summary>
	private bool m_ItemSuffice = true;

	private CityOpenAreaManager m_OpenAreaManager;

	protected bool m_RegisterdBackKey;

	private void RegisterBackKeyDlgt()
	{
		if (m_RegisterdBackKey)
			return;

		m_RegisterdBackKey = true;

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(PushCancelButton);
	}

	protected void UnregisterBackKeyDlgt()
	{
		if (!m_RegisterdBackKey)
			return;

		m_RegisterdBackKey = false;

		// 残ってしまったデリゲートを除去する
		QuitManager.UnregisterBackDelegate(PushCancelButton);

		QuitManager.PopBackDelegate();
	}

	// Use this for initialization
	void Awake()
	{
		RegisterBackKeyDlgt();
	}

	/// <summary>
	/// Because of the flag, this does nothing if a button handler already unregistered.
	/// </summary>
	void OnDestroy()
	{
		UnregisterBackKeyDlgt();
	}

	//------------------------------------------------------------------------------
	//	Start()
	//------------------------------------------------------------------------------
	void Start()
	{
		// `SetButtonType` may call `Start` before Unity does, so this guard keeps Unity's later
		// call from building the list twice.
		if (m_IsStarted)
			return;

		m_OpenAreaManager = transform.parent.gameObject.GetComponent<CityOpenAreaManager>();

		m_Lines = 0;
		m_TextManagerObject.ClearStringList();
		float uv_height = 0;

		string area_string = MLTable.GetString((ushort)1898).Replace("[VALUE_01]", m_OpenAreaManager.AreaStatus.id.ToString());
		string target_string = MLTable.GetString((ushort)1264);
		var name = string.Concat(area_string, "     ", target_string);

		// 拡張する区画から「拡張準備：区画***」　を生成して表示する
		AddSystemFontToScrollList(ref uv_height, m_TextCenteringPrefab, name);

		// Shows only the first facility marked for battle: green while that obstacle's level is 0,
		// gray otherwise.
		if (m_OpenAreaManager.AreaStatus.monster_level != 0)
		{
			foreach (var obstacle in m_OpenAreaManager.FacilityList)
			{
				var tile_type = AppGlobal.GetCityTileType((int)obstacle.m_Id);
				if (tile_type.is_battle == 0)
					continue;

				string settei = MLTable.GetString((ushort)1268).Replace("[shougaibutu]", tile_type.name);
				settei = settei.Replace("[shougai_lv]", m_OpenAreaManager.AreaStatus.monster_level.ToString());

				var system_font = AddSystemFontToScrollList(ref uv_height, m_TextCenteringPrefab, settei);

				var sprite = system_font.gameObject.GetComponent<SimpleSprite>();

				sprite.SetColor(obstacle.m_Level == 0 ? AppDef.COLOR_GREEN : AppDef.COLOR_GRAY);
				break;
			}
		}

		m_ItemSuffice = true;
		// Walks the three item slots and skips any slot that needs nothing.
		for (int i = 0; i < 3; i++)
		{
			if (m_OpenAreaManager.AreaStatus.need_item[i] == 0)
				continue;

			// 各種、必要アイテムを表示する
			GameObject conditon = Instantiate(m_ConditionItemPrefab) as GameObject;
			var use_item_container = conditon.GetComponent<CityOpenAreaUseItemContainer>();

			SIM_TreasureData item_container = AppGlobal.GetTreasureData(SIM_CityArea.USE_ITEM_ID[i]);

			uv_height = use_item_container.Set(m_TextManagerObject, uv_height, item_container
				, m_OpenAreaManager.AreaStatus.need_item[i]
				, AppGlobal.resource.item_area_release[i]
				, AppDef.COLOR_GREEN);

			if (AppGlobal.resource.item_area_release[i] < m_OpenAreaManager.AreaStatus.need_item[i])
				m_ItemSuffice = false;

			m_ScrollListObject.AddItem(use_item_container);
			++m_Lines;
		}

		// アイテムと報酬の間に区切り線を作ります
		m_ScrollListObject.AddItem(Instantiate(m_LinePrefab) as GameObject);

		long[] capacity = new long[3];
		int start_effect_id = 0;

		CityArea.GetCapacity(m_OpenAreaManager.FacilityList, out capacity[0], out capacity[1], out capacity[2], out start_effect_id);

		// 報酬を表示します
		int reward_count = 0;
		for (int i = 0; i < 3; i++)
		{
			if (capacity[i] == 0)
				continue;

			// Picks the reward type by offsetting `RESOURCE_WOOD` by `i`, so the three capacity
			// slots map to it and the two enum members after it.
			DisplayReward1(ref uv_height, ref reward_count, CityOpenAreaRewardContainer.REWARD_TYPE.RESOURCE_WOOD + i
				, MLTable.GetString((ushort)1526).Replace("[RESOURCE_01]", capacity[i].ToString()));
		}

		if (m_OpenAreaManager.AreaStatus.reward_cp > 0)
			DisplayReward1(ref uv_height, ref reward_count
				, CityOpenAreaRewardContainer.REWARD_TYPE.CP
				, m_OpenAreaManager.AreaStatus.reward_cp.ToString());

		if (start_effect_id != 0)
		{
			var effect = AppGlobal.GetCityTileType(start_effect_id);

			DisplayReward1(ref uv_height, ref reward_count
				, CityOpenAreaRewardContainer.REWARD_TYPE.STRING_ONLY
				, effect.name);

			if (effect.annotation != null)
			{
				// The annotation is split on "<BR>", and each piece becomes its own reward row
				// shifted 32 units right.
				string[] temp_str_ary = { "<BR>" };
				string[] annotations = effect.annotation.Split(temp_str_ary, System.StringSplitOptions.None);
				foreach (var annotation in annotations)
				{
					GameObject text = DisplayReward1(ref uv_height, ref reward_count
						, CityOpenAreaRewardContainer.REWARD_TYPE.STRING_ONLY
						, annotation);

					text.transform.localPosition = new Vector3(text.transform.localPosition.x + 32.0f, text.transform.localPosition.y, text.transform.localPosition.z);
				}
			}
		}

		// ライン数が足りない場合は空白行を入れ
		//  ボタンを下端部に固定する
		for (int i = m_Lines; i < LINE_SIZE; ++i)
			AddSystemFontToScrollList(ref uv_height, m_TextCenteringPrefab, string.Empty);

		m_TextManagerObject.RenderString();


		// OK ボタンを生成してScroll list に追加します
		GameObject button = Instantiate(m_ButtonPrefab) as GameObject;
		m_ScrollListObject.AddItem(button);

		CityOpenAreaButtonsContainer container = button.GetComponent<CityOpenAreaButtonsContainer>();
		m_OpenButton = container.m_OpenAreaButtonObject;
		m_OpenButton.scriptWithMethodToInvoke = this;

		// The button starts disabled in preparation mode 1; `SetButtonType` can disable it later
		// but never re-enables it.
		if (AppGlobal.m_preparation_mode == 1)
			m_OpenButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		else
			m_OpenButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);

		container.m_CancelButtonObject.scriptWithMethodToInvoke = this;

		var containers = GetComponentsInChildren<CityOpenAreaUseItemContainer>();

		// Runs after `RenderString`, once all text has been laid out.
		foreach (var c in containers)
			c.UpdateIconPosition();

		m_IsStarted = true;

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Adds a reward row whose index comes from `reward_count`, which is incremented after each
	/// use. It returns the row object so the caller can adjust its position.
	/// </summary>
	GameObject DisplayReward1(ref float uv_height, ref int reward_count, CityOpenAreaRewardContainer.REWARD_TYPE type, string str)
	{
		GameObject reward = Instantiate(m_RewardPrefab) as GameObject;
		var container = reward.GetComponent<CityOpenAreaRewardContainer>();
		uv_height = container.Set(m_TextManagerObject, uv_height, reward_count++, type, str);

		m_ScrollListObject.AddItem(reward);
		++m_Lines;

		return reward;
	}

	/// <summary>
	/// Takes the line's texture offset from `uv_height`, then advances it by the font size plus 4;
	/// `xx` sets only the x position.
	/// </summary>
	SimpleSpriteSystemFontUV AddSystemFontToScrollList(ref float uv_height, GameObject prefab, string str, float xx = 0)
	{
		var system_font = Instantiate(prefab) as GameObject;
		var font = system_font.GetComponent<SimpleSpriteSystemFontUV>();

		font.m_UV = new Vector2(0.0f, uv_height);
		font.m_Text = str;
		uv_height += font.m_FontSize + 4;

		m_ScrollListObject.AddItem(system_font);

		system_font.transform.localPosition = new Vector3(xx, system_font.transform.localPosition.y, system_font.transform.localPosition.z);
		m_TextManagerObject.AddText(font);

		++m_Lines;

		return font;
	}

	public void SetButtonType(bool attack)
	{
		// Forces `Start` to run first, because `m_OpenButton` only exists after it has built the
		// list.
		if (!m_IsStarted)
		{
			Start();
		}

		if (attack)
		{
			// The attack mode ignores `m_ItemSuffice`; only the expand mode disables the button
			// when items are short.
			m_OpenButton.Text = "BUTTON_ATTACK";
			m_OpenButton.methodToInvoke = "PushAttackButton";
		}
		else
		{
			m_OpenButton.Text = "BUTTON_EXPANTION";
			m_OpenButton.methodToInvoke = "PushOpenButton";
			if (!m_ItemSuffice)
				m_OpenButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}

	void PushAttackButton()
	{
		UnregisterBackKeyDlgt();

		if (m_OpenAreaManager != null)
			m_OpenAreaManager.UnitSelectWindow();

		Destroy(gameObject);
	}

	void PushOpenButton()
	{
		UnregisterBackKeyDlgt();

		if (m_OpenAreaManager != null)
			m_OpenAreaManager.OpenExtendAreaConfirmWindow();

		Destroy(gameObject);
	}

	void PushCancelButton()
	{
		// Unlike the other handlers, this one does not destroy the window itself.
		UnregisterBackKeyDlgt();

		if (m_OpenAreaManager != null)
			m_OpenAreaManager.NormalTermination();
	}
}
