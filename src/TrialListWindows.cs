/*
 * Holds the small windows of the trial and raid lists and the prefetch for the trial list. Two
 * window classes only set their text from the string table before the generic window's Awake runs.
 * TrialEnemyInfoWindowScript fills a scroll list for one exam monster: a composite header row,
 * then sections of spacing, a rule, a title and text lines. CTrialListPrefetch keeps the result of
 * a page-0 list request in a static field, where the trial list screen picks it up when it opens.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

#region 定闘

// レイドガチャ参加不可
[AddComponentMenu("")]
public class RaidListNoEntryWindowScript : PoleGenericWindowScript
{
	public override void Awake ()
	{
		// The text is assigned before base.Awake, so the base class already has it during its own
		// Awake.
		m_InitialText = MLTable.GetString(577);
		base.Awake ();
	}
}

#endregion

#region 体験版

[AddComponentMenu("")]
public class TrialEnemyInfoWindowScript : MonoBehaviour
{
	/*==========================================================================*/
	/* ATTRIBUTE FOR INSPECTOR                                                  */
	/*==========================================================================*/
	public UIScrollList    m_List;
	public ArrowSliderScript m_Slider;
	public GameObject		m_SpacePrefab;
	public GameObject		m_LinePrefab;
	public GameObject		m_CardIllustPrefab;
	public GameObject		m_SpriteTextPrefab;
	public GameObject		m_SystemTextPrefab;
	public GameObject		m_TitlePrefab;
	public GameObject		m_TextLinePrefab;

	/*==========================================================================*/
	/* PRIVATE                                                                  */
	/*==========================================================================*/
	SIM_ArenaExamList.SIM_ExamMonster m_Monster;
	/// <summary>
	/// Set only between BeginLayout and EndLayout. AddLayoutItem needs it, so layout items must be
	/// added inside that pair.
	/// </summary>
	GameObject	m_LayoutContainer;		///< 孫要素の集約用アイテム

	///////////////////////////////////////////////////////////////////////////
	// 汎用項目の選択リスト挿入

	// 空白行の追加
	void InsertSpace()
	{
		GameObject item = (GameObject)Instantiate(m_SpacePrefab);
		m_List.AddItem(item);
	}

	// 罫線の追加
	void InsertLine()
	{
		GameObject item = (GameObject)Instantiate(m_LinePrefab);
		m_List.AddItem(item);
	}

	// 見出しテキスト
	void InsertTitle(ushort symbol)
	{
		GameObject item = (GameObject)Instantiate(m_TitlePrefab);
		SpriteText text = item.GetComponentInChildren<SpriteText>();
		text.Text = MLTable.GetString(symbol);
		m_List.AddItem(item);
	}

	// テキスト行
	void InsertLineText(string text)
	{
		GameObject item = (GameObject)Instantiate(m_TextLinePrefab);
		SystemText_Active2Script stext = item.GetComponentInChildren<SystemText_Active2Script>();
		stext.Text = text;
		m_List.AddItem(item);
	}

	void BeginLayout()
	{
		// A new container object gathers several children into one list row, which EndLayout adds
		// to the list.
		m_LayoutContainer = new GameObject("layoutbase");
		m_LayoutContainer.AddComponent<UIListItemContainer>();
	}

	void AddLayoutItem(GameObject go)
	{
		if(go == null)
			return;
		// The item is parented before its local position is set, so the positions passed to the
		// Add methods are relative to the container.
		go.transform.parent = m_LayoutContainer.transform;
	}

	void EndLayout()
	{
		m_List.AddItem(m_LayoutContainer);
		m_LayoutContainer = null;
	}

	void AddIllust(Vector3 localpos)
	{
		GameObject item = (GameObject)Instantiate(m_CardIllustPrefab);
		// 顔イラスト
		SimpleSprite icon_overwrite = item.GetComponent<SimpleSprite>();
		CommanderDataBase.Commander commander = AppGlobal.GetCommander(m_Monster.commander_id);

		if(icon_overwrite)
		{
			int tid = commander.t_id;

			Texture2D texframe= null;
			string path_frame = string.Format("Cards/Frame/Textures/c{0}", tid);

			// 対応するテクスチャがあるか？ないならc20000100を使う
			UnityEngine.Object frametex = ResourceManager.Load(path_frame, typeof(Texture2D));
			if( frametex == null)
			{
				frametex = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D));
			}

			if( frametex != null)
			{
				texframe = frametex as Texture2D;
			}

			if( texframe )
			{
				icon_overwrite.SetTexture(texframe);
			}
		}

		// デブリフラグ
		GameObject debris = item.transform.GetChild(0).gameObject;
		// The first child of the illustration prefab is the debris mark; it is shown when the
		// monster's result is non-zero.
		if( debris != null)
		{
			debris.SetActive(m_Monster.result != 0);
		}

		AddLayoutItem( item );
		item.transform.localPosition = localpos; 
	}

	void AddSpriteText(Vector3 localpos, string text)
	{
		GameObject item = (GameObject)Instantiate(m_SpriteTextPrefab);
		SpriteText s = item.GetComponent<SpriteText>();
		s.Text = text;

		AddLayoutItem( item );
		item.transform.localPosition = localpos; 
	}

	void AddSystemText(Vector3 localpos, string text)
	{
		GameObject item = (GameObject)Instantiate(m_SystemTextPrefab);
		SystemText_Active2Script sys = item.GetComponent<SystemText_Active2Script>();
		sys.Text = text;

		AddLayoutItem( item );
		item.transform.localPosition = localpos; 
	}

	// 初期化
	public void Initialize(SIM_ArenaExamList.SIM_ExamMonster monster)
	{
		m_Monster = monster;

		// 挑戦者イラスト
		{
			BeginLayout();

			AddIllust(new Vector3(-324,0,0));

			AddSpriteText(new Vector3(-242,32,0),MLTable.GetString(2115));

			string[] separator ={ "\n", "<BR>" , "<br>"};
			// The name is split at newlines and <BR>/<br> with empty parts dropped, and at most
			// two lines are shown, 24 units apart. "A<br>B<br>C" puts A at y 0, B at y -24 and
			// drops C.
			string[] entryname = monster.exam_name.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			int ncount = Math.Min(2, entryname.Length);
			float ypos = 0;
			for (int i = 0; i < ncount; i++)
			{
				AddSystemText(new Vector3(-242, ypos, 0), entryname[i]);
				ypos -= 24;
			}
			
			EndLayout();
		}

		// 報酬
		{
			// Each section uses the same pattern: space, rule, space, title, space, then its text
			// lines.
			InsertSpace();
			InsertLine();
			InsertSpace();
			InsertTitle(2116);
			InsertSpace();
			for (int i = 0; i < monster.prize.Length; i++)
			{
				InsertLineText(monster.prize[i]);
			}
		}

		// 体験版ランク
		{
			InsertSpace();
			InsertLine();
			InsertSpace();
			InsertTitle(2117);
			InsertSpace();
			InsertLineText(SIM_ArenaExamList.Rank(monster.level));
		}

		// クエストの種類
		{
			InsertSpace();
			InsertLine();
			InsertSpace();
			InsertTitle(2118);
			InsertSpace();
			// Type 0 picks one string-table entry; any other value picks the other.
			InsertLineText(MLTable.GetString(monster.type == 0 ? (ushort)2112 : (ushort)2113));
		}

		// 案内
		{
			InsertSpace();
			InsertLine();
			InsertSpace();
			InsertTitle(2119);
			InsertSpace();
			InsertLineText(monster.text);
		}

		// 挑戦者からのアドバイス
		{
			InsertSpace();
			InsertLine();
			InsertSpace();
			InsertTitle(2120);
			InsertSpace();
			// 改行でリストを作る
			string[] separator = { "\n", "<BR>", "<br>"};
			// Advice is split the same way as the name, but every non-empty line is listed.
			string[] advlist = monster.advice.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < advlist.Length; i++)
			{
				InsertLineText(advlist[i]);
			}
		}

		// The slider is fitted once all rows are in the list.
		m_Slider.AdjustSlider();
	}

	/*==========================================================================*/
	/* AFTER Awake()                                                            */
	/*==========================================================================*/
	void Start()
	{

	}
}

[AddComponentMenu("")]
public class TrialInitialInfoWindowScript : PoleGenericWindowScript
{
	public override void Awake()
	{
		m_InitialText = MLTable.GetString(578);
		base.Awake();
	}
}
#endregion

#region prefetch

public static class CTrialListPrefetch
{
	/// <summary>
	/// Set by Parse or Error, and null until one of them runs; the trial list screen takes it once
	/// CommonPrefetch is no longer busy.
	/// </summary>
	public static TrialListApplicationScript.CNetArenaTrialList s_Result = null;
	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		// Always asks for page 0, the page the list screen opens with.
		return SimArenaExamList.callDelegate(true, RecvWebResponseRoot, 0);
	}
	public static CIResponse Parse(Dictionary<string,object> dict)
	{
		s_Result = new TrialListApplicationScript.CNetArenaTrialList();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new TrialListApplicationScript.CNetArenaTrialList();
		// A fatal error is stored as res_code -1 and any other as 1, with a generic message, so a
		// result object exists even when the request failed.
		s_Result.res_code = (isFatal) ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}

#endregion
