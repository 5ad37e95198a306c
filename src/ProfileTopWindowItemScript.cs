/*
 * Fills a profile window from one SIM_UserProfile: Set writes the names, role, rank, job, comment,
 * support counts, location, language and flag into the assigned UI objects and hands the awards to
 * the medal slots. The profile is kept so the award tap handlers can open a detail window for the
 * tapped medal.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ProfileTopWindowItemScript : MonoBehaviour
{
    protected SIM_UserProfile m_Profile;
	public SystemText_Active2Script m_AllanceName;
	public SystemText_Active2Script m_UserName;
	public GameObject m_Post;
	public GameObject m_Language;
	public GameObject m_Rank;
	public GameObject m_Talent;
	public GameObject m_Base;
	public GameObject m_Population;
	public GameObject m_SetItem;
	public GameObject m_ActFigter;
	public GameObject m_ActHeavy;
	public GameObject m_ActWiz;
	public GameObject m_ActPri;
	public GameObject m_ActNinja;
	public SpriteText m_JobName;
	public SpriteText m_ActJob;
	public GameObject m_Comment;
    public GameObject[] m_Awards;
	public GameObject m_Support;
	public GameObject m_ButtonMail;
	public GameObject m_ButtonMap;
    public GameObject m_InputComment;
	public GameObject m_ButtonProfileItem;
	public GameObject m_ButtonProfileSettings;
	public UIButton  m_LocationButton;
	public SpriteText m_LanguageText;
	public NationalFlag m_NationalFlag;
	public SpriteText m_FlagText;

	public void Set(SIM_UserProfile profile)
    {
		// A null profile leaves both the window and the stored profile unchanged.
		if ( profile == null )
		{
			return;
		}
        m_Profile = profile;

		// Optional references go through Unity's object truth test; m_JobName, m_ActJob,
		// m_LocationButton, m_NationalFlag and m_FlagText are used without a check.
		if (m_AllanceName)
		{
			m_AllanceName.Text = m_Profile.alliance_name.ToString();
		}
		if (m_UserName)
		{
			m_UserName.Text = m_Profile.user_name.ToString();
		}
		if (m_Post)
		{
			// Role values other than 0, 1 and 2 leave the text as it was.
			switch (m_Profile.alliance_role)
			{
			case 0:	//会長
				m_Post.GetComponent<SpriteText>().Text = MLTable.GetString((ushort)1801);
				break;
			case 2:	//副会長
				m_Post.GetComponent<SpriteText>().Text = MLTable.GetString((ushort)1802);
				break;
			case 1:	//メンバー
				m_Post.GetComponent<SpriteText>().Text = MLTable.GetString((ushort)1803);
				break;
			}
		}
		if (m_Rank)
		{
			// The rank 999999 is shown as a localized string instead of the number.
			if (m_Profile.rank == 999999)
			{
				m_Rank.GetComponent<SpriteText>().Text = MLTable.GetString((ushort)1804);
			}
			else
			{
				m_Rank.GetComponent<SpriteText>().Text = m_Profile.rank.ToString();
			}
		}
		if (m_Talent)
		{
			m_Talent.GetComponent<SpriteText>().Text = m_Profile.level.ToString();
		}
		if (m_Base)
		{
			m_Base.GetComponent<SpriteText>().Text = m_Profile.town.ToString();
		}
		if (m_Population)
		{
			m_Population.GetComponent<SpriteText>().Text = m_Profile.population.ToString();
		}

		ushort[] jobtable =
		{
			2242,
			2242,
			2243,
			2244,
			2245,
			2246
		};
		// The id is cast to ushort and clamped to the table's last index, so 3 picks entry 3, 9
		// picks entry 5, and -1 wraps to 65535 and also picks entry 5; ids 0 and 1 share a string.
		ushort jobsrc = (ushort)m_Profile.job_id;
		jobsrc = System.Math.Max( (ushort)0, jobsrc );
		jobsrc = System.Math.Min( jobsrc, (ushort)(jobtable.Length - 1) );
		ushort jobid = jobtable[jobsrc];
		
		m_JobName.Text = MLTable.GetString(jobid);
		m_ActJob.Text = m_Profile.level.ToString();

		if (m_Comment)
		{
			m_Comment.GetComponent<SystemTextFieldScript>().Text = HTMLUtility.ProcessNewLine(m_Profile.comment);
			
		}
        SetMedal(m_Profile.awards);
		//support
		if (m_Support)
		{
			if(m_Profile.support == null)
			{
				// A missing support record is replaced in the stored profile with zero counts, so
				// the label shows 0 for each.
				m_Profile.support = new SIM_UserProfile.SIM_Support();
				m_Profile.support.production = 0;
				m_Profile.support.military = 0;
				m_Profile.support.build = 0;
			}
			
			string msg_1= string.Format(MLTable.GetString((ushort)1370));
			string msg_2= string.Format(MLTable.GetString((ushort)1371));
			string msg_3= string.Format(MLTable.GetString((ushort)1372));
			m_Support.GetComponent<SpriteText>().Text = System.Convert.ToString(
					msg_1
					+ m_Profile.support.production.ToString()
					+ "/"
					+ msg_2
					+ m_Profile.support.military.ToString()
					+ "/"
					+ msg_3
					+ m_Profile.support.build.ToString()
			);
					
		}

		// Shows the castle coordinates as (x,y), so 12 and 34 give (12,34).
		m_LocationButton.Text = string.Format("({0},{1})", m_Profile.castle_lx, m_Profile.castle_ly);

		if (m_LanguageText)
		{
			ushort msgid;
			// Language codes 0 to 8 map to their own strings, and any other code falls back to
			// 1933.
			switch(m_Profile.language)
			{
			case 0:
				msgid = (ushort)1924;// 日本語!
				break;
			case 1:
				msgid = (ushort)1925;// English!
				break;
			case 2:
				msgid = (ushort)1930;// Italiano!
				break;
			case 3:
				msgid = (ushort)1931;// Português!
				break;
			case 4:
				msgid = (ushort)1929;// Deutsch!
				break;
			case 5:
				msgid = (ushort)1926;// 한글!
				break;
			case 6:
				msgid = (ushort)1927;// 繁體中文!
				break;
			case 7:
				msgid = (ushort)1928;// 简体中文!
				break;
			case 8:
				msgid = (ushort)1932;// Español!
				break;
			default:
				msgid = (ushort)1933; // English! 
				break;
			}
			m_LanguageText.Text = MLTable.GetString(msgid);
		}

		// 国旗
		m_NationalFlag.Initialize(profile.nation, false);

		// 国名
		m_FlagText.gameObject.SetActive(AppGlobal.IsEnableNvNMode());
	}
	
	protected void SetMedal(SIM_Award[] awards)
	{
		// Slots past the award count are hidden: with two awards and three slots, slots 0 and 1
		// show medals and slot 2 is hidden, and awards past the slot count are not shown.
		int count = awards.Length;
		for (int i=0; i<m_Awards.Length; ++i)
		{
			if (i >= count)
			{
				m_Awards[i].SetActive(false);
			}
			else
			{
				m_Awards[i].SetActive(true);
				ProfileMedalScript medalscrit = m_Awards[i].GetComponent<ProfileMedalScript>();
				if (medalscrit != null)
				{
					medalscrit.Set(awards[i]);
				}
			}
		}
	}
	
	private void TapAward(int index)
	{
		// Indices outside the stored award list do nothing, so tapping a hidden slot opens no
		// window.
		if (index < 0)
		{
			return;
		}
		
		if (index >= m_Profile.awards.Length)
		{
			return;
		}
		
		SIM_Award award = m_Profile.awards[index];
		
		GameObject obj =
			Instantiate(ResourceManager.Load("SIM/Profile/ProfileTopAwardInfoWindow")) as GameObject;
		if (obj == null)
		{
			return;
		}
		
		// The window is attached to the scene root before it receives the award.
		SceneManager.AppendSceneRoot(obj);
		obj.GetComponent<ProfileTopAwardInfoWindowScript>().Set(award);
	}
	
	/// <summary>
	/// Parameterless entry points for the three medal slots, mapping slot 1 to index 0.
	/// </summary>
	private void TapAward1()
	{
		TapAward(0);
	}
	
	private void TapAward2()
	{
		TapAward(1);
	}
	
	private void TapAward3()
	{
		TapAward(2);
	}
}
