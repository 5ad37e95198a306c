/*
 * Shows a countdown to an arrival time, plus a count badge capped at 99 when the count is two or
 * more. SetStatus stores both values, and Start and every Update recompute the remaining seconds
 * through ServerWebAccessMain and rewrite the texts.
 */
using UnityEngine;

public class MarchTime : MonoBehaviour {
	public SpriteText	m_textTime = null;
	public SpriteText	m_textNum = null;
	public GameObject	m_objNum = null;
		
	protected long		m_arriveTime = 0;
	protected int		m_num = 0;
	
	
	public void SetStatus(long arriveTime, int num) {
		this.m_arriveTime = arriveTime;
		this.m_num = num;
	}
	
	protected void updateTime() {
		long second = ServerWebAccessMain.GetSecondsRemaining(this.m_arriveTime);
		this.m_textTime.Text = ServerWebAccessMain.GetStringFromSecond(second);
		// A count of 0 or 1 hides the badge and clears its text; a count of 150 displays "99".
		if(this.m_num >= 2) {
			this.m_objNum.SetActive(true);
			int num = this.m_num;
			if(99 <= num) { num = 99; }
			this.m_textNum.Text = ((int)num).ToString();
		}else {
			this.m_objNum.SetActive(false);
			this.m_textNum.Text = string.Empty;
		}
	}
	
	
	public long GetArriveTime() {
		return(this.m_arriveTime);
	}
	public int GetNum() {
		return(this.m_num);
	}
	/// <summary>
	/// Takes effect at the next Update.
	/// </summary>
	public void SetNum(int num) {
		this.m_num = num;
	}
	
	
	// Use this for initialization
	void Start () {
		this.updateTime();
	}
	
	// Update is called once per frame
	void Update () {
		this.updateTime();
	}
}
