/*
 * Carries the single recruit flag that SimAllianceRecruitResponse's Parse fills.
 */
using UnityEngine;

public class SIM_AllianceRecruit
{
    public int recruit_flg;
}
