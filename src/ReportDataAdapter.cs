/*
 * Wraps one report and exposes its type, open state, raw timestamp, formatted timestamp text and a
 * priority bit mask.
 */
using UnityEngine;

public class ReportDataAdapter
{
	public SIM_ReportList		m_SimList;
	public SIM_ReportList.SIM_Report		m_SimReport;
	
	//優先度生成
	public int GetPriority()
	{
		// An unopened report sets value 2 and a defense report sets value 1, so an unopened
		// defense report gives 3 and an opened non-defense report gives 0.
		int ret=0;
		if(!GetOpenFlg())
		{
			ret|=(1<<(int)PRIORITY_ORDER.OPENED);
		}
		switch(m_SimReport.type)
		{
			case ((int)ServerDataDefine.REPORT_TYPE.DEFENSE):
				ret|=(1<<(int)PRIORITY_ORDER.TYPE_DEFENSE);
				break;
			default:
				break;
		}
		return ret;
	}
	
	// タイプ取得
	public int GetReportType()
	{
		return m_SimReport.type;
	}
	
	//オープンフラグ取得
	public bool GetOpenFlg()
	{
		return (m_SimReport.open_flg==(int)ServerDataDefine.REPORT_OPEN_TYPE.OPEN);
	}
	
	private string ToTimeStamp(string sim)
	{
		return BundleInfo.GetSystemDateTime0(this.m_SimReport.timestamp, BundleInfo.DateStyle.MEDIUM);
	}
	
	public long Time()
	{
		return m_SimReport.timestamp;
	}
	public string TimeStampText()
	{
		return BundleInfo.GetSystemDateTime0(this.m_SimReport.timestamp, BundleInfo.DateStyle.MEDIUM);
	}

	protected enum PRIORITY_ORDER
	{
		TYPE_DEFENSE 	= (0<<0)  ,
		OPENED		 	= (1<<0),
   	};

}
