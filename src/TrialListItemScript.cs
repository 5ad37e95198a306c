/*
 * Fills one row of a trial list from an exam list entry: Init stores the entry and three
 * callbacks, loads a card frame texture, and sets the name, rank, type and clear-mark display. Tap
 * passes the row to the stored tap callback, while TapIllust opens an enemy info window for the
 * stored entry and then fires the info-open callback. Init must run before either, so that the
 * callbacks and ExamMonster are set.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;
using UnityEngine;

[AddComponentMenu("")]
public class TrialListItemScript : MonoBehaviour
{
	public SimpleSprite m_CardIllust;
	public SystemText_Active2Script m_TextName;
	public SpriteText m_TextType;
	public SpriteText m_TextRank;
	public GameObject m_CPIcon;
	public UIButton m_Button;
	public GameObject m_ImageClear;
	private System.Action<TrialListItemScript> m_Tapped;
	private System.Action m_InfoOpen;
	private System.Action m_TimeOver;
	long m_RemainingSeconds;

	public SIM_ArenaExamList.SIM_ExamMonster ExamMonster { get; set; }

	public bool Init(SIM_ArenaExamList examList, int index, System.Action<TrialListItemScript> dlgtTapped, System.Action dlgtTimeOver, System.Action dlgtInfoOpen)
	{
		SIM_ArenaExamList.SIM_ExamMonster exam = examList.exam_monsters[index];
		ExamMonster = exam;
		m_Tapped = dlgtTapped;
		m_TimeOver = dlgtTimeOver;
		m_InfoOpen = dlgtInfoOpen;

		CommanderDataBase.Commander kzData = AppGlobal.GetCommander(exam.commander_id);

		if (m_CardIllust)
		{
			int titleId = kzData.t_id;
			Texture2D tex = null;
			// The texture is chosen by the commander's t_id. If it is missing, a fixed fallback
			// frame is loaded, and if that also fails the illustration keeps its current texture.
			string textureName = string.Format("Cards/Frame/Textures/c{0}", titleId);
			Texture2D defaultTex = ResourceManager.Load(textureName, typeof(Texture2D)) as Texture2D;
			if (defaultTex == null)
			{
				defaultTex = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D)) as Texture2D;
			}

			if (defaultTex != null)
			{
				tex = defaultTex as Texture2D;
			}

			if (tex)
			{
				m_CardIllust.SetTexture(tex);
			}
		}

		m_TextName.Text = HTMLUtility.ProcessNewLine(exam.exam_name);

		m_TextRank.Text = SIM_ArenaExamList.Rank(exam.level);

		// Type 0 shows message 2112 in white; any other value shows 2113 in red.
		if (exam.type == 0) 
		{
			m_TextType.Text = MLTable.GetString(2112);
			m_TextType.Color = Color.white;
		}
		else
		{
			m_TextType.Text = MLTable.GetString(2113);
			m_TextType.Color = Color.red;
		}

		m_ImageClear.SetActive(exam.result != 0);
		// campaign
		if (examList.remain <= 0 && examList.cp_remain > 0)
		{
		}
		else
		{
			// The CP icon is hidden unless no normal attempts remain and campaign attempts do; in
			// that case it keeps whatever active state it already had.
			m_CPIcon.gameObject.SetActive(false);
		}

		return true;
	}

	void Tap()
	{
		if (m_Tapped != null)
		{
			m_Tapped(this);
		}

	}

	public void SetButtonEnable(bool state)
	{
		m_Button.controlIsEnabled = state;
	}

	void TapIllust()
	{
		GameObject go = Instantiate(ResourceManager.Load("SIM/Arena/TrialList/Prefabs/TrialEnemyInfoWindow")) as GameObject;
		SceneManager.AppendSceneRoot(go);
		TrialEnemyInfoWindowScript infoWindow = go.GetComponentInChildren<TrialEnemyInfoWindowScript>();
		infoWindow.Initialize(ExamMonster);
		if (m_InfoOpen != null)
		{
			m_InfoOpen();
		}
	}
}
