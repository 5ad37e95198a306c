/*
 * Shows a result window after an obstacle or facility-related tile action, picking its text by the
 * display type that `Setup` stored. `Setup` must run before Unity calls `Start`, because `Start`
 * reads the stored type, leave id and tile status to build every line. Each line goes to
 * `m_TextManagerObject` through `AddText`, and one `RenderString` call draws them all at the end.
 * While the window is open, the back key is routed to `PushOkButton`, which removes that routing
 * and destroys the window.
 */
using UnityEngine;

public class CityObstaclePresonRewardWindow : MonoBehaviour
{
	public SystemFontRenderManager m_TextManagerObject;
	public SimpleSpriteSystemFontUV m_MainTextObject;
	public GameObject m_TextCenteringPrefab;
	public GameObject m_FortressExtensionPrefab;
	
	/// <summary>
	/// Selects which string is shown in the ADD_FACILITY case; any id not listed in the switch
	/// falls back to the 3060 text.
	/// </summary>
	private int m_LeaveId;
	/// <summary>
	/// Source of the completed-tile list (MAX_FACILITY), the per-tile counts (ADD_FORTRESS) and the
	/// old and new task limits (ADD_SAME_BUILD).
	/// </summary>
	private SIM_CityTileLeave m_LeaveStatus;
	
	private DisplayType m_DisplayType;
	
	public enum DisplayType : int
	{
		NONE=0,
		ADD_FACILITY,
		MAX_FACILITY,
		ADD_FORTRESS,
		ADD_SAME_BUILD,
	}
	
	/// <summary>
	/// One before/after row that `SetContentAdd` writes into the extension prefab's "Name",
	/// "Before" and "After" texts.
	/// </summary>
	private struct IncItem
	{
		public string str;
		public int before;
		public int after;
	}
	
	/// <summary>
	/// Keeps the push and pop on `QuitManager` paired, so repeated register or unregister calls do
	/// nothing.
	/// </summary>
	protected bool m_RegisterdBackKey;
	
	private void RegisterBackKeyDlgt()
	{
		if (m_RegisterdBackKey)
			return;

		m_RegisterdBackKey = true;

		// Opens a new back-delegate level before registering, so `UnregisterBackKeyDlgt` can pop
		// back to whatever handler was active earlier.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(PushOkButton);
	}

	protected void UnregisterBackKeyDlgt()
	{
		if (!m_RegisterdBackKey)
			return;

		m_RegisterdBackKey = false;

		// 残ってしまったデリゲートを除去する
		QuitManager.UnregisterBackDelegate(PushOkButton);

		QuitManager.PopBackDelegate();
	}

	public void Setup(DisplayType type, int leave_id, SIM_CityTileLeave tile_leave)
	{
		m_DisplayType = type;
		m_LeaveId = leave_id;
		m_LeaveStatus = tile_leave;
	}

	// Use this for initialization
	void Start()
	{
		// With NONE, no case matches, so the window only registers the back key and renders an
		// empty string list.
		RegisterBackKeyDlgt();

		m_TextManagerObject.ClearStringList();

		ushort id;

		// Running vertical texture offset for the extension rows; each text placed by
		// `SetContentAdd` moves it down by its font size plus 4.
		float uv_height = 100;
		float text_y = 64;
		
		SimpleSprite sprite = m_MainTextObject.GetComponent<SimpleSprite>();
		
		switch(m_DisplayType)
		{
		case DisplayType.ADD_FACILITY:
			switch(m_LeaveId)
			{
				default:											/* それ以外もここに来ようがないので、3060で統一する */
				case 3060:
				    id = 69;
				    break;
				    
				case 3070:
				    id = 70;
				    break;
				    
				case 3080:
				    id = 73;
				    break;
				    
				case 3090:
				    id = 72;
				    break;
				    
				case 3100:
				    id = 71;
				    break;
			}
			
			m_MainTextObject.m_Text = MLTable.GetString(id);
			
			m_MainTextObject.transform.localPosition = new Vector3(0, text_y, 0);
			m_TextManagerObject.AddText(m_MainTextObject);
			
			break;
			
		case DisplayType.MAX_FACILITY:
			// Builds one line per completed tile, separated by newlines, each a copy of string 77
			// with its placeholder replaced by the tile name; with zero entries the text is empty.
			int count = m_LeaveStatus.tile_release_complete_list.Length;
			string original = MLTable.GetString((ushort)77);
			string full_text = string.Empty;
			
			for(int i = 0; i < count; i++)
			{
				if(i != 0)
				{
					full_text += "\n";
				}
				
				full_text += original.Replace("[FACILITY_01]"
					,AppGlobal.GetCityTileType(m_LeaveStatus.tile_release_complete_list[i]).name);
			}

			m_MainTextObject.m_Text = full_text;
			
			// Two or more lines raise the text by half the sprite height, e.g. a height of 40
			// gives 64 + 20 = 84; the text is only ever moved up, never down.
			if(2 <= count) text_y += sprite.height * 0.5f;
			
			if(text_y > m_MainTextObject.transform.localPosition.y)
				m_MainTextObject.transform.localPosition = new Vector3(0, text_y, 0);
				
			m_TextManagerObject.AddText(m_MainTextObject);
			
			break;
		case DisplayType.ADD_FORTRESS:
			m_MainTextObject.m_Text = MLTable.GetString((ushort)74);
			m_TextManagerObject.AddText(m_MainTextObject);
			
			// Rows start below the heading: with a heading y of 64 and a sprite height of 40, the
			// first row sits at 64 - 72 = -8, and each later row 28 lower.
			text_y = m_MainTextObject.transform.localPosition.y + -(sprite.height + 32.0f);
			
			foreach(TileTypeCount a in m_LeaveStatus.tile_release_list)
			{
				IncItem info;
				info.str = AppGlobal.GetCityTileType(a.id).name;
				info.before = a.count;
				info.after = a.count_max;
				
				SetContentAdd(info, ref text_y, ref uv_height);
			}
			
			break;
		case DisplayType.ADD_SAME_BUILD:
			m_MainTextObject.m_Text = MLTable.GetString((ushort)75);
			m_TextManagerObject.AddText(m_MainTextObject);
			
			text_y = m_MainTextObject.transform.localPosition.y + -(sprite.height + 32.0f);
			
			IncItem item;
			item.str = MLTable.GetString((ushort)1791);
			item.before = m_LeaveStatus.task_old_limit;
			item.after = m_LeaveStatus.task_new_limit;
			
			SetContentAdd(item, ref text_y, ref uv_height);
			
			break;
		}

		m_TextManagerObject.RenderString();
	}
	
	/// <summary>
	/// Instantiates one extension row, fills its named font children, registers every child with
	/// the text manager, and parents the row to this window at `pos_y`.
	/// </summary>
	void SetContentAdd(IncItem item, ref float pos_y, ref float uv_height)
	{
		GameObject obj 
			= Instantiate(m_FortressExtensionPrefab) as GameObject;
		
		SimpleSpriteSystemFontUV[] uv_fonts = obj.GetComponentsInChildren<SimpleSpriteSystemFontUV>();
		foreach(SimpleSpriteSystemFontUV uv in uv_fonts)
		{
			switch(uv.gameObject.name)
			{
			case "Before":
				uv.Set(item.before.ToString(), uv_height);
				break;
			case "After":
				uv.Set(item.after.ToString(), uv_height);
				break;
			case "Name":
				uv.Set(item.str, uv_height);
				break;
			}
			
			// Advances for every font child, including children whose names match no case and so
			// keep their prefab text.
			uv_height += uv.m_FontSize + 4;
			m_TextManagerObject.AddText(uv);
		}
		
		obj.transform.parent = transform;
		// The z of -0.1 places the row slightly in front of the window's own plane.
		obj.transform.localPosition = new Vector3(0.0f, pos_y, -0.1f);
		pos_y -= 28;
	}

	// Update is called once per frame
	void Update()
	{

	}

	void PushOkButton()
	{
		UnregisterBackKeyDlgt();

		Destroy(gameObject);
	}
}
