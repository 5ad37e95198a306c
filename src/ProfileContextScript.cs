/*
 * Static state shared by profile screens: shown user ID (-1 when unset), town visibility, and
 * chosen world and season.
 */
using UnityEngine;

[AddComponentMenu("")]
public static class ProfileContextScript
{
    public static int s_UserID = -1;
    public static bool s_TownShow;
    public static int s_WorldID;
    public static int s_SeasonID;

    public static bool IsShowMyProfile()
    {
        return s_UserID == ServerComWork.userID;
    }
}
