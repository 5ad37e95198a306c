/*
 * Models the officer hiring menu and sends the hire and dismiss requests.
 * SimExecutiveEmployListResponse.Parse checks that the reply has resource and officers, then
 * SIM_ExecutiveEmployList.ParseJSON reads the resource data first. Next it builds each
 * SIM_Executive keyed by o_id, using the resource's commander_point to decide canBuy, and each
 * SIM_ExecutiveBase keyed by field_id. A base's Slot list holds o_id values that index into
 * dicExecutive, while an executive's numBaseID indexes into dicBase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SIM_Executive
{
    // 契約可能か
    public bool canBuy;
    // 名前ID
    public	int numNameID;
	// 雇用費率
	public	int numPrice;
	// 現在のいる場所
	public	int numBaseID;
    // このベースでのスロット位置
    public int numSlotID;
	// 能力？
	public	List<int> numEffectID;
	// 契約可能期間
	public	long secondContract;
	public	long secondStandby;
	// 契約期間最大
	public	long secondContractLimit;
	/// <summary>
	/// Read from "now_wait_time", paired with secondContractLimit, which reads "now_period".
	/// </summary>
	public  long secondStandbyLimit;
	// 名前
	public	string textName;

    /// <summary>
    /// Every listed key is required and throws if missing. _num_money is the amount compared
    /// against numPrice.
    /// </summary>
    public SIM_Executive(Dictionary<string, object> _dic, int _num_money)
    {
        this.numNameID = Convert.ToInt32(_dic["n_id"]);
        this.numBaseID = Convert.ToInt32(_dic["field_id"]);
        this.numSlotID = Convert.ToInt32(_dic["slot_idx"]);
        this.numPrice = Convert.ToInt32(_dic["price"]);
        this.textName = Convert.ToString(_dic["name"]);
        this.secondContract = Convert.ToInt64(_dic["period"]);
        this.secondStandby	= Convert.ToInt64(_dic["wait_time"]);
        this.secondContractLimit = Convert.ToInt64(_dic["now_period"]);
        this.secondStandbyLimit = Convert.ToInt64(_dic["now_wait_time"]);

		List<object> effect = _dic["effects"] as List<object>;
        numEffectID	= new List<int>(effect.Count);
		// Each effects entry must be a dictionary with effect_id; numEffectID keeps their order.
		foreach (Dictionary<string, object> entry in effect)
		{
            numEffectID.Add(Convert.ToInt32(entry["effect_id"]));
		}

        // An officer with price 0 or below is always buyable. Otherwise the price must not exceed
        // the money: price 500 with 300 gives false, and price 300 with 300 gives true.
        canBuy = (numPrice <= 0 || (numPrice <= _num_money));
	}

    /// <summary>
    /// Returns o_id, or -1 when absent so the caller can skip the entry.
    /// </summary>
    public static int CreateID(Dictionary<string, object> _dic)
    {
        if (_dic.ContainsKey("o_id"))
        {
            return Convert.ToInt32(_dic["o_id"]);
        }

        return -1;
    }
};

// ベース
public class SIM_ExecutiveBase
{
    // 名前
    public string textBaseName;
    // スロット
    public List<int> Slot;

    /// <summary>
    /// field_name and slot are required. Each slot entry must be a dictionary with o_id, and the
    /// values are stored in slot order.
    /// </summary>
    public SIM_ExecutiveBase(Dictionary<string, object> _dic)
    {
        this.textBaseName = Convert.ToString(_dic["field_name"]);

		List<object> slot = _dic["slot"] as List<object>;
		this.Slot = new List<int>(slot.Count);
		foreach (Dictionary<string, object> entry in slot)
		{
			int oid = Convert.ToInt32(entry["o_id"]);
            this.Slot.Add(oid);
		}
	}

	public static int CreateID(Dictionary<string, object> _dic)
	{
		if (_dic.ContainsKey("field_id"))
		{
			return Convert.ToInt32(_dic["field_id"]);
		}

        return -1;
    }
};


public class SIM_ExecutiveEmployList
{
    public SIM_ResourceData resource;
    public Dictionary<int, SIM_Executive> dicExecutive;
    public Dictionary<int, SIM_ExecutiveBase> dicBase;

    public static bool IsValidJSON(Dictionary<string, object> _dic)
    {
        return
              (_dic.ContainsKey("resource"))
           && (_dic.ContainsKey("officers"));
    }

	/// <summary>
	/// resource must be parsed before officers because each SIM_Executive is given
	/// resource.commander_point.
	/// </summary>
	public void ParseJSON(Dictionary<string, object> _dic)
	{

		if (_dic.ContainsKey("resource"))
		{
			Dictionary<string, object> local_resource = _dic["resource"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_ResourceData(local_resource, out resource);
		}

		if (_dic.ContainsKey("officers"))
		{
			List<object> local_officer = _dic["officers"] as List<object>;

			dicExecutive = new Dictionary<int, SIM_Executive>(local_officer.Count);

			foreach (Dictionary<string, object> entry in local_officer)
			{
				int numIndex = SIM_Executive.CreateID(entry);
				// Entries with no o_id or a negative one are skipped, and a repeated o_id makes
				// Dictionary.Add throw.
				if (numIndex >= 0)
				{
					dicExecutive.Add(numIndex, new SIM_Executive(entry, resource.commander_point));
				}
			}
		}
		else
		{
			// Without officers or towns the dictionaries are still created empty, so readers need
			// not null-check them after a parse.
			dicExecutive = new Dictionary<int, SIM_Executive>(1);
		}

		// towns is optional, unlike resource and officers, which IsValidJSON requires.
		if (_dic.ContainsKey("towns"))
		{
			List<object> local_towns = _dic["towns"] as List<object>;

			dicBase = new Dictionary<int, SIM_ExecutiveBase>(local_towns.Count);

			foreach (Dictionary<string, object> entry in local_towns)
			{
				int numIndex = SIM_ExecutiveBase.CreateID(entry);
				if (numIndex >= 0)
				{
					dicBase.Add(numIndex, new SIM_ExecutiveBase(entry));
				}
			}
		}
		else
		{
			dicBase = new Dictionary<int, SIM_ExecutiveBase>(1);
		}
	}

}


public class SimExecutiveEmployListResponse : CIResponseEX
{
    public SIM_ExecutiveEmployList data;

    /// <summary>
    /// data is always replaced. If the reply fails IsValidJSON, ParseJSON is not run and data's
    /// dictionaries stay null.
    /// </summary>
    public override void Parse(Dictionary<string, object> _dic)
    {
        this.data = new SIM_ExecutiveEmployList();

        if (SIM_ExecutiveEmployList.IsValidJSON(_dic))
        {
            this.data.ParseJSON(_dic);
        }
    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    {
        string url = ServerComWork.stBaseURL + "OfficerAddMenu.do";
        WWWForm form = new WWWForm();
        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimExecutiveEmployList, isTerminator);
        return swre;
    }
}

public class SimExecutiveEmployResponse : CIResponseEX
{
    public override void Parse(Dictionary<string, object> _dic)
    {
    }

    /// <summary>
    /// Hires an officer into a base slot. The parameters arrive as executive, name, base, slot but
    /// are posted as officer_id, field_id, slot_idx, name_id; field_id and slot_idx are the same
    /// keys SIM_Executive reads.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int _num_executive_id, int _num_name_id, int _num_base_id, int _num_slot_id)
    {
        string url = ServerComWork.stBaseURL + "OfficerAddExec.do";
        WWWForm form = new WWWForm();

        form.AddField("officer_id", _num_executive_id);
        form.AddField("field_id", _num_base_id);
        form.AddField("slot_idx", _num_slot_id);
        form.AddField("name_id", _num_name_id);

        ServerWebRequest swre = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimExecutiveEmployAdd, isTerminator);
        return swre;
    }
}

public class SimExecutiveDismissResponse : CIResponseEX
{
    public override void Parse(Dictionary<string, object> _dic)
    {
    }

    /// <summary>
    /// Dismisses an officer, posting only officer_id and name_id to OfficerDelExec.do.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int _num_executive_id, int _num_name_id)
    {
        string url = ServerComWork.stBaseURL + "OfficerDelExec.do";
        WWWForm form = new WWWForm();

        form.AddField("officer_id", _num_executive_id);
        form.AddField("name_id", _num_name_id);

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimExecutiveEmployDel, isTerminator);
        return swre;
    }
}
