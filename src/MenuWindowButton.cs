/*
 * Builds the grid of menu icon buttons once, when the component starts. Each entry of m_IconObject
 * is addressed by one of the BUTTON_ constants. Start's first pass gives every icon a click sound
 * and a caption from MLTable, adds new-arrival marks and rank numbers where they apply, and hides
 * the icon. A second pass then shows and positions the icons named in m_IconsPlacement. Afterwards
 * some icons are swapped, disabled or hidden again according to language and AppGlobal flags, and
 * the component disables itself.
 */
using UnityEngine;

public class MenuWindowButton : MonoBehaviour
{
	public const int BUTTON_NONE = -1;

	public const int BUTTON_REPORT = 0;

	public const int BUTTON_MAIL = 1;

	public const int BUTTON_SHOP = 2;

	public const int BUTTON_PROFILE = 3;

	public const int BUTTON_RANKING = 4;

	public const int BUTTON_AUCTION = 5;

	public const int BUTTON_PRESENT = 6;

	public const int BUTTON_INVITE = 7;

	public const int BUTTON_TITLE = 8;

	public const int BUTTON_HELP = 9;

	public const int BUTTON_CITY = 10;

	public const int BUTTON_MAP = 11;

	public const int BUTTON_UNIT = 12;

	public const int BUTTON_ALLIANCE = 13;

	public const int BUTTON_DUNGEON = 14;

	public const int BUTTON_CHAT = 15;

	public const int BUTTON_MAGNAPEDIA = 16;

	public const int BUTTON_ARENA = 17;

	public const int BUTTON_HELP_LINKS = 18;

	public const int BUTTON_NEWS = 19;

	public const int BUTTON_MAX = 20;

	public GameObject[] m_IconObject;

	public SpriteText m_RankNum;

	public GameObject m_RankBoardUp;

	public GameObject m_RankBoardKeep;

	public GameObject m_RankBoardDown;

	public SpriteText m_AllianceNum;

	public GameObject m_AllianceBoardUp;

	public GameObject m_AllianceBoardKeep;

	public GameObject m_AllianceBoardDown;

	/// <summary>
	/// Rows run top to bottom and columns left to right, and each cell holds a BUTTON_ value. A -1
	/// cell (BUTTON_NONE) stays empty but still takes up a column's width. An icon listed in no
	/// cell stays hidden unless Start swaps it into another icon's cell.
	/// </summary>
	private readonly int[,] m_IconsPlacement = new int[4, 5]
	{
		{
			10,
			11,
			12,
			14,
			19
		},
		{
			2,
			0,
			13,
			1,
			17
		},
		{
			4,
			5,
			3,
			6,
			15
		},
		{
			-1,
			8,
			9,
			7,
			16
		}
	};

	/// <summary>
	/// Caption ids for MLTable.GetString, indexed by BUTTON_ value. Start reads one entry per
	/// element of m_IconObject, so that array may hold at most these 20 entries.
	/// </summary>
	protected readonly ushort[] m_IconNameSymbol = new ushort[20]
	{
		1187,
		1188,
		1186,
		1190,
		1191,
		1195,
		1193,
		1201,
		1200,
		1197,
		1180,
		1181,
		1182,
		1192,
		1183,
		1194,
		1196,
		1189,
		1198,
		1184
	};

	/// <summary>
	/// Position of the top-left cell. For example, row 1, column 2 lands at (-330 + 2*165, 200 -
	/// 133) = (0, 67).
	/// </summary>
	private static Vector3 m_StartPosition = new Vector3(-330f, 200f, 0f);

	private static Vector3 m_IconsSpace = new Vector3(165f, -133f, 0f);

	private void Start()
	{
		GameObject sEInstance = SEManager.GetSEInstance("SE_00_SELECT");
		AudioSource soundOnClick = null;
		if ((bool)sEInstance)
		{
			soundOnClick = sEInstance.GetComponent<AudioSource>();
		}
		GameObject original = ResourceManager.Load("SIM/UI/IconText") as GameObject;
		GameObject original2 = ResourceManager.Load("SIM/UI/ico_exclamation") as GameObject;
		// Every icon is hidden in this loop; only the placement pass below turns icons back on.
		for (int i = 0; i < m_IconObject.Length; i++)
		{
			GameObject gameObject = m_IconObject[i];
			gameObject.GetComponent<UIButton>().soundOnClick = soundOnClick;
			GameObject gameObject2 = UnityEngine.Object.Instantiate(original) as GameObject;
			gameObject2.transform.parent = gameObject.transform;
			gameObject2.transform.localPosition = new Vector3(0f, 40f, -0.1f);
			gameObject2.GetComponent<SpriteText>().Text = MLTable.GetString(m_IconNameSymbol[i]);
			// Shop, unit and news get a mark when their AppGlobal.NewArrivals count is positive.
			// Ranking and alliance fill in the user's and the alliance's rank boards.
			switch (i)
			{
			case 2:
				if (AppGlobal.NewArrivals.shop > 0)
				{
					attachNewArrivalMark(gameObject, original2);
				}
				break;
			case 12:
				if (AppGlobal.NewArrivals.unit > 0)
				{
					attachNewArrivalMark(gameObject, original2);
				}
				break;
			case 19:
				if (AppGlobal.NewArrivals.news > 0)
				{
					attachNewArrivalMark(gameObject, original2);
				}
				break;
			case 4:
				setRankingNum(AppGlobal.RankUser, m_RankNum, m_RankBoardUp, m_RankBoardKeep, m_RankBoardDown);
				break;
			case 13:
				setRankingNum(AppGlobal.RankAlliance, m_AllianceNum, m_AllianceBoardUp, m_AllianceBoardKeep, m_AllianceBoardDown);
				break;
			}
			SetInvalid(gameObject);
		}
		// pos.x resets at the start of each row and advances for every cell, empty ones included,
		// so the columns line up across rows.
		Vector3 pos = m_StartPosition;
		for (int j = 0; j < m_IconsPlacement.GetLength(0); j++)
		{
			pos.x = m_StartPosition.x;
			for (int k = 0; k < m_IconsPlacement.GetLength(1); k++)
			{
				int num = m_IconsPlacement[j, k];
				if (num < 0)
				{
					pos.x += m_IconsSpace.x;
					continue;
				}
				GameObject gameObject3 = m_IconObject[num];
				// In English the help-links icon takes the help icon's cell. The auction icon
				// stays visible but does not respond while AppGlobal.m_preparation_mode is
				// non-zero.
				if (gameObject3 == m_IconObject[9])
				{
					if (MLTable.GetLanguage() == MLTable.Language.English)
					{
						gameObject3 = m_IconObject[18];
					}
				}
				else if (gameObject3 == m_IconObject[5] && AppGlobal.m_preparation_mode != 0)
				{
					gameObject3.GetComponent<UIButton>().controlIsEnabled = false;
				}
				SetValid(gameObject3, pos);
				pos.x += m_IconsSpace.x;
			}
			pos.y += m_IconsSpace.y;
		}
		// These checks run after placement, so they override SetValid. The arena icon is hidden
		// when the arena is not open, and the invite icon is hidden when there is no invite URL.
		if (AppGlobal.m_is_arena_open == 0)
		{
			SetInvalid(m_IconObject[17]);
		}
		if (AppGlobal.m_invite_url.Length <= 0)
		{
			SetInvalid(m_IconObject[7]);
		}
		// Setup happens only once; disabling the component stops Unity from calling Update.
		base.enabled = false;
	}

	private void SetValid(GameObject go, Vector3 pos)
	{
		go.SetActive(value: true);
		go.transform.localPosition = pos;
	}

	private void SetInvalid(GameObject go)
	{
		go.SetActive(value: false);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Puts a tutorial arrow under the icon with the given BUTTON_ index, at the caption's height
	/// but nearer the front (z -1).
	/// </summary>
	public void SetTutorialArrow(int button)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
		gameObject.transform.parent = m_IconObject[button].transform;
		gameObject.transform.localPosition = new Vector3(0f, 40f, -1f);
	}

	/// <summary>
	/// Creates an empty holder under the icon at a lower-right offset and parents the mark instance
	/// to that holder.
	/// </summary>
	protected void attachNewArrivalMark(GameObject go, GameObject prefab)
	{
		GameObject gameObject = new GameObject();
		gameObject.transform.parent = go.transform;
		gameObject.transform.localPosition = new Vector3(50f, -50f, -0.1f);
		GameObject gameObject2 = UnityEngine.Object.Instantiate(prefab) as GameObject;
		gameObject2.transform.parent = gameObject.transform;
	}

	protected void setRankingNum(SIM_News.Ranking rnk, SpriteText txt, GameObject up, GameObject keep, GameObject down)
	{
		int rank = rnk.rank;
		// Ranks of 999999 or more show "-". Other ranks use digit grouping, so 12345 becomes
		// "12,345" under a culture that groups with commas.
		if (rank >= 999999)
		{
			txt.Text = "-";
		}
		else
		{
			txt.Text = rank.ToString("#,0");
		}
		// Exactly one board is shown: 2 shows up, 1 shows down, and 0 or any other value shows
		// keep.
		switch (rnk.type)
		{
		case 0:
		default:
			up.SetActive(value: false);
			keep.SetActive(value: true);
			down.SetActive(value: false);
			break;
		case 1:
			up.SetActive(value: false);
			keep.SetActive(value: false);
			down.SetActive(value: true);
			break;
		case 2:
			up.SetActive(value: true);
			keep.SetActive(value: false);
			down.SetActive(value: false);
			break;
		}
	}
}
