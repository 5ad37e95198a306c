/*
 * Reads the one recruit_flg value from the reply into a new SIM_AllianceRecruit; a missing
 * "recruit_flg" key throws from the indexer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceRecruitResponse : CIResponse
{
    public SIM_AllianceRecruit data;
    public SimAllianceRecruitResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    public void Parse(Dictionary<string, object> dict)
    {
        data                = new SIM_AllianceRecruit();
        data.recruit_flg    = Convert.ToInt32( dict["recruit_flg"] );
    }
}
