// SimCommanderEmployList.cs
using System.Collections.Generic;


/// <summary>
/// Result holder for a commander hiring list reply; the constructor starts it at res_code 0 with an
/// empty error.
/// </summary>
public class SimCommanderEmployListResponse : CIResponse
{
    public SIM_CommanderEmployList data;

    public SimCommanderEmployListResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Builds one list entry from a server dictionary. Commander details come from
    /// ServerUtility.Parse_SIM_Commander reading the same dictionary. Each of the five integer
    /// fields falls back to 0 when its key is absent, so a reply without "price" gives price 0
    /// instead of an exception.
    /// </summary>
    public void Parse(Dictionary<string, object> dict, out SIM_CommanderEmploy commander)
    {
        commander = new SIM_CommanderEmploy();
        ServerUtility.Parse_SIM_Commander(dict, out commander.commander);
        commander.n_id = dict.ContainsKey("n_id") ? System.Convert.ToInt32(dict["n_id"]) : 0;
        commander.level = dict.ContainsKey("level") ? System.Convert.ToInt32(dict["level"]) : 0;
        commander.price = dict.ContainsKey("price") ? System.Convert.ToInt32(dict["price"]) : 0;
        commander.is_already_same_commander = dict.ContainsKey("is_already_same_commander") ? System.Convert.ToInt32(dict["is_already_same_commander"]) : 0;
        commander.is_less_commander_point = dict.ContainsKey("is_less_commander_point") ? System.Convert.ToInt32(dict["is_less_commander_point"]) : 0;
    }

    /// <summary>
    /// Replaces data on every call. "resource", "listup_num", "exist_num" and "commanders" must all
    /// be present or the indexer throws. A "resource" value that is not a dictionary is skipped.
    /// </summary>
    public void Parse(Dictionary<string, object> dict)
    {
        data = new SIM_CommanderEmployList();

        Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
        if (resource != null)
        {
            ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);
        }

        data.listup_num = System.Convert.ToInt32(dict["listup_num"]);
        data.exist_num = System.Convert.ToInt32(dict["exist_num"]);
        
        // "commanders" must be a list. The array has exactly its length and keeps its order, so an
        // empty list gives an empty array.
        List<object> commanders = dict["commanders"] as List<object>;
        int list_num = commanders.Count;
        data.commanders = new SIM_CommanderEmploy[list_num];
        for (int i = 0; i < list_num; i++)
        {
            Dictionary<string, object> commander_dict = commanders[i] as Dictionary<string, object>;
            // Each element is expected to be a dictionary and is parsed straight into its array
            // slot.
            Parse(commander_dict, out data.commanders[i]);
        }
    }
}
