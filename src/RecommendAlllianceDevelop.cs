/*
 * On Start, builds five placeholder recommended alliances with the same level, member count, names
 * and an empty comment. It passes them to the attached app component's SetData.
 */
using UnityEngine;

using ServerDataDefine;

[AddComponentMenu("")]
public class RecommendAlllianceDevelop : MonoBehaviour
{
	public RecommendAllianceApp m_App;

	// Use this for initialization
	void Start ()
	{
		SIM_RecommendAlliance[] rs = new SIM_RecommendAlliance[5];
	
		for (int i=0;i< rs.Length; ++i )
		{
			rs[i] = new SIM_RecommendAlliance();
			rs[i].alliance_id = 0;
			rs[i].level = 10;
			rs[i].alliance_name = "名無しマギカ";
			rs[i].member = 10;
			rs[i].user_name = "名無しまどか";
			rs[i].comment = string.Empty;
		}

		m_App.SetData(rs);
	}
}
