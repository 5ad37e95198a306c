/*
 * A list row for a status 4 ruin. Set stores the ruin and the examination callback, then calls
 * BaseSet; TapExamination passes the stored ruin to that callback. A null ruin leaves the row
 * unchanged.
 */
using UnityEngine;

//! 占領済みのアイテム用.
public class RuinCaptureListItemScript : RuinListItemScript
{
	//! 設定.
	private RuinListItemScript.GetPrizeCallback m_TapExaminationCallback;

	public override void Set(SIM_RuinsList.Ruin ruin, RuinListItemScript.GetPrizeCallback examination_dlgt, RuinListItemScript.Callback coord_dlgt )
	{
		if( ruin == null ){
			return;
		}
		m_Ruin			= ruin;
		m_TapExaminationCallback= examination_dlgt;
		BaseSet();
	}
	//! 査定するボタンをタップした.
	private void TapExamination()
	{
		if(m_TapExaminationCallback != null ){
			m_TapExaminationCallback( m_Ruin );
		}
	}
}
