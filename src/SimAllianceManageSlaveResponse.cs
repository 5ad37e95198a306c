/*
 * Turns a decoded reply dictionary into one page of SIM_AllianceManageSlave data. The public Parse
 * stores page and page_max, then sizes slaves from the "slaves" list. It fills each slot through
 * the per-entry Parse, which builds a new Slave from ten keys. Every one of those ten keys is
 * required. Each call to the public Parse replaces data entirely.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceManageSlaveResponse : CIResponse
{
    public SIM_AllianceManageSlave data;
    public SimAllianceManageSlaveResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Writes through the out parameter so each array element is set in place; any missing key
    /// throws from the dictionary indexer.
    /// </summary>
    public void Parse( Dictionary<string, object> dict, out SIM_AllianceManageSlave.Slave sub )
    {
        sub = new SIM_AllianceManageSlave.Slave();
        sub.idx = Convert.ToInt32( dict[ "idx" ] );
        sub.alliance_id = Convert.ToInt32( dict[ "alliance_id" ] );
        sub.name = Convert.ToString( dict[ "name" ] );
        sub.level = Convert.ToInt32( dict[ "level" ] );
        sub.member_num = Convert.ToInt32( dict[ "member_num" ] );
        sub.material = Convert.ToInt32( dict[ "material" ] );
        sub.lx = Convert.ToInt32( dict[ "lx" ] );
        sub.ly = Convert.ToInt32( dict[ "ly" ] );
        sub.field_id = Convert.ToInt32( dict[ "field_id" ] );
        sub.nation = Convert.ToInt32( dict[ "nation" ] );
    }
    public void Parse(Dictionary<string, object> dict)
    {
        data = new SIM_AllianceManageSlave();
        data.page = Convert.ToInt32( dict[ "page" ] );
        data.page_max = Convert.ToInt32( dict[ "page_max" ] );

        // If "slaves" is absent, the indexer throws; if it is not a list, the as cast gives null
        // and Count fails. An empty list yields a zero-length slaves array.
        List<object> arr = dict["slaves"] as List<object>;
        int    length = arr.Count;
        data.slaves = new SIM_AllianceManageSlave.Slave[length];
        for( int i = 0; i < length; i ++ )
        {
            var sub = arr[i] as Dictionary<string, object>;
            Parse( sub, out data.slaves[i] );
        }
    }
}
