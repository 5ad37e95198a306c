/*
 * Shows the player's action points on one sprite text: a localized label, then the value of
 * actplay_free, then a "+" and actplay_cp only when actplay_cp is above zero.
 */
using UnityEngine;

//----------------------------------------------------------
// ActUIActionPointView
//----------------------------------------------------------
#region ActUIActionPointView

/// <summary>
/// ActUIActionPointView
/// </summary>
[AddComponentMenu("Scripts/ActUI/ActionPointView")]
public class ActUIActionPointView : MonoBehaviour
{
    #region Field
    //-----------------------------------------------------------
    /// <summary>
    /// 現在の自分のCP
    /// </summary>
    public SpriteText textMyActionPoint;
    #endregion Field

    #region Event
    //-----------------------------------------------------------
    /// <summary>
    /// UpdateView
    /// </summary>
    public void UpdateView()
    {
        this.textMyActionPoint.Text = MLTable.GetString(2486) + " " + AppGlobal.resource.actplay_free.ToString();
        // With actplay_free 5 and actplay_cp 0 the text ends in "5". With actplay_cp 3 it ends in
        // "5+3".
        if (AppGlobal.resource.actplay_cp > 0)
        {
            this.textMyActionPoint.Text += "+" + AppGlobal.resource.actplay_cp.ToString();
        }
    }
	#endregion Event
}

#endregion ActUIActionPointView
