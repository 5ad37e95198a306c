/*
 * Reads the translated text from the reply's "body" key into a new SIM_AllianceWorldBbsTranslate;
 * a missing key throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceWorldBbsTranslateResponse : CIResponse
{
    public SIM_AllianceWorldBbsTranslate data;
    public SimAllianceWorldBbsTranslateResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    public void Parse(Dictionary<string, object> dict)
    {
        data = new SIM_AllianceWorldBbsTranslate();
        data.body = Convert.ToString( dict[ "body" ] );
    }
}
