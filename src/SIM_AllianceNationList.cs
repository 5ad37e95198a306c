using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アライアンス国一覧情報.
/// </summary>
public class SIM_AllianceNationList
{
	/// <summary>
	/// アライアンス国情報.
	/// </summary>
	public class SIM_AllianceNationListItem
	{
		/// <summary>
		/// 国ID.
		/// </summary>
		public int id;
		/// <summary>
		/// 国名.
		/// </summary>
		public string name;
	}
	/// <summary>
	/// アライアンス国情報.
	/// </summary>
	public SIM_AllianceNationListItem[] nation_list;
	/// <summary>
	/// 確認メッセージ.
	/// </summary>
	public string confirm_message;
	/// <summary>
	/// 変更可能までの残り日数.
	/// </summary>
	public int remain_day;
}

/// <summary>
/// アライアンス国取得レスポンス.
/// </summary>
public class SimAllianceNationListResponse : CIResponse
{
	/// <summary>
	/// データ.
	/// </summary>
	public SIM_AllianceNationList data;

	/// <summary>
	/// 初期化.
	/// </summary>
	public SimAllianceNationListResponse()
	{
		// Starts with code 0 and an empty error until a response is parsed.
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// パースデータ作成.
	/// </summary>
	/// <param name="dict">パース用中間データ.</param>
	/// <param name="item">データ一個分.</param>
	private void Parse(Dictionary<string, object> dict, out SIM_AllianceNationList.SIM_AllianceNationListItem item)
	{
		// The "id" and "name" keys are required. A missing key throws from the dictionary indexer.
		item = new SIM_AllianceNationList.SIM_AllianceNationListItem();
		item.id = System.Convert.ToInt32(dict["id"]);
		item.name = System.Convert.ToString(dict["name"]);
	}
	
	/// <summary>
	/// パース.
	/// </summary>
	/// <param name="dict">パース用中間データ.</param>
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceNationList();
		List<object> nation_list = dict["nation_list"] as List<object>;
		// With a missing or empty list, nation_list, confirm_message and remain_day keep their
		// defaults of null, null and 0.
		if ((nation_list == null) || (nation_list.Count <= 0))
		{
			return;
		}
		
		data.nation_list = new SIM_AllianceNationList.SIM_AllianceNationListItem[nation_list.Count];
		for(int count = 0; count < nation_list.Count; count++)
		{
			// Each list element is expected to be a dictionary.
			var instance = nation_list[count] as Dictionary<string, object>;
			Parse(instance, out data.nation_list[count]);
		}

		// These are read only when the list is non-empty.
		data.confirm_message = System.Convert.ToString(dict["confirm_message"]);
		data.remain_day = System.Convert.ToInt32(dict["remain_day"]);
	}
}
