/*
 * Turns the region list reply into a SIM_RegionList of id and name pairs. The public Parse returns
 * early when the list is missing, not a list, or empty, leaving region_list null. Otherwise it
 * fills one item per entry through the private per-item Parse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimRegionListResponse : CIResponse
{
    public SIM_RegionList       data;

    public SimRegionListResponse( )
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Private helper that builds one item from the required "id" and "name" keys, written into the
    /// caller's array slot.
    /// </summary>
    private void Parse( Dictionary<string, object> dict, out SIM_RegionList.SIM_RegionListItem item )
    {
        item    = new SIM_RegionList.SIM_RegionListItem();
        item.id = Convert.ToInt32( dict[ "id" ] );
        item.name = Convert.ToString( dict[ "name" ] );
    }
    
    public void Parse( Dictionary<string, object> dict )
    {
        data    = new SIM_RegionList();
        List<object> arr = dict["region_list"] as List<object>;
        // For a null or empty list, data still exists but region_list stays null, so callers must
        // null-check it rather than rely on an empty array. The "region_list" key itself must be
        // present, or the indexer throws first.
        if ( arr == null || arr.Count <= 0 )
        {
            return;
        }

        data.region_list = new SIM_RegionList.SIM_RegionListItem[arr.Count];
        for ( int i = 0; i < arr.Count; ++i )
        {
            var sub = arr[i] as Dictionary<string, object>;
            Parse( sub, out data.region_list[i] );
        }
    }
}
