/*
 * Fills a history-record window from one SIM_HistoryBookDetail: user name, world and season text,
 * personal, attack, defense and alliance ranks and scores, the alliance role label, job name and
 * level slots, and free text added to a text area.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class ProfileHistoryWindowItemScript : MonoBehaviour
{
	protected SIM_HistoryBookDetail m_History = null;
	
	public SystemText_Active2Script m_UserName;
	
	public SpriteText m_World;
	public SpriteText m_Season;
	public SpriteText m_PersonalRank;
	public SpriteText m_PersonalScore;
	public SpriteText m_AttackRank;
	public SpriteText m_AttackScore;
	public SpriteText m_DefenseRank;
	public SpriteText m_DefenseScore;
	public SpriteText m_Base;
	public SpriteText m_Population;
	
	public SystemText_Active2Script m_AllanceName;
	public SpriteText m_Post;
	public SpriteText m_AllianceRank;
	public SpriteText m_AllianceScore;
	
	public SpriteText[] m_JobNames;
	public SpriteText[] m_JobLevels;
	
	public ReportTextAreaSystemScript m_OtherTexts;
	
	public void Set(SIM_HistoryBookDetail detail)
	{
		// A null detail leaves the window and m_History unchanged.
		if(detail == null) return;
		
		m_History = detail;

		SIM_HistoryBookDetail.HistoryBook history_book = detail.history_book;

		m_UserName.Text = history_book.name;

		m_World.Text = history_book.world;
		m_Season.Text = history_book.season;
		m_PersonalRank.Text = history_book.personal.rank.ToString ();
		m_PersonalScore.Text = history_book.personal.score.ToString ();
		m_AttackRank.Text = history_book.attack.rank.ToString ();
		m_AttackScore.Text = history_book.attack.score.ToString ();
		m_DefenseRank.Text = history_book.defense.rank.ToString ();
		m_DefenseScore.Text = history_book.defense.score.ToString ();
		m_Base.Text = history_book.base_num.ToString ();
		m_Population.Text = history_book.population.ToString ();
		m_AllanceName.Text = history_book.alliance.name;
		// Roles 0, 2 and 1 pick three localized labels; any other value leaves m_Post with its
		// previous text.
		switch(history_book.alliance.alliance_role)
		{
		case 0:
			m_Post.Text = MLTable.GetString(1801);
			break;
		case 2:
			m_Post.Text = MLTable.GetString(1802);
			break;
		case 1:
			m_Post.Text = MLTable.GetString(1803);
			break;
		}
		m_AllianceRank.Text = history_book.alliance.rank.ToString ();
		m_AllianceScore.Text = history_book.alliance.score.ToString ();

		// Every slot is hidden first so slots beyond the qualifying jobs stay hidden.
		for(int iJob = 0; iJob < m_JobNames.Length; iJob++)
		{
			m_JobNames[iJob].gameObject.SetActive(false);
		}
		for(int iLevel = 0; iLevel < m_JobLevels.Length; iLevel++)
		{
			m_JobLevels[iLevel].gameObject.SetActive(false);
		}
		
		ushort[] JobNameMagicIDTable = new ushort[]
		{
			2242
			,2243
			,2244
			,2245
			,2246
		};
		
		int jobActive = 0;
		
		for(int iJob = 0; iJob < history_book.jobs.Length; iJob++)
		{
			SIM_HistoryBookDetail.HistoryBook.Job job = history_book.jobs[iJob];
			
			// Jobs at level 1 or lower get no slot; the others fill slots in order, so the arrays
			// must hold at least as many slots as there are jobs above level 1.
			if (job.level <= 1)
				continue;
			
			SpriteText JobLevel = m_JobLevels[jobActive];
			SpriteText JobName = m_JobNames[jobActive];

			jobActive++;
			
			JobLevel.Text = job.level.ToString ();
			JobLevel.gameObject.SetActive(true);
			
			// Clamps job_id - 1 into the five-entry table: job_id 3 uses index 2, job_id 0 uses
			// index 0, and job_id 9 uses the last, index 4.
			int nameIdx = System.Math.Max(0, job.job_id - 1);
			nameIdx = System.Math.Min (JobNameMagicIDTable.Length-1, nameIdx);
			
			JobName.Text = MLTable.GetString(JobNameMagicIDTable[nameIdx]);
			JobName.gameObject.SetActive(true);
		}

		m_OtherTexts.AddString (history_book.text);
	}
}
