/*
 * Holds a user's stats, elements, resistances and item effects, and derives one element value from
 * the four element fields.
 */
using UnityEngine;

public class SIM_ItemEffect {
	public int id;		//特効タイプ
	public int num;		//特効値
	public int id_str;	//特効の名称
}

public class SIM_UserData
{
	public int user_id;
	public string user_name;
	public int job;
	public int level;
	public long exp;
	public long next_exp;
	public int hp;
	public int sp;
	public int atc;
	public int df;
	public int mdf;
	public int spd;
	public int crt;
	public int fire;
	public int water;
	public int thunder;
	public int wind;
	public int tolerance_giddiness;    //めまい耐性.
	public int tolerance_poison;		//毒耐性
	public int tolerance_flinches;     //怯み耐性.
    public int tolerance_paralysis;    //麻痺耐性.
    public int tolerance_freeze;       //凍結耐性.
    public int tolerance_swoon;        //気絶耐性.
    public int tolerance_sleep;        //睡眠耐性.
    public int tolerance_burn;         //火傷耐性.
	public int tolerance_kb;		//KB耐性.
	public int tolerance_curse;		//呪い耐性

	public SIM_ItemEffect[] item_effect;		// ステータス含む特効等の配列
	/// <summary>
	/// Returns the largest of fire, wind, water and thunder; for example, fire 3, water 7 and the
	/// others 0 gives 7. Which element won is not kept.
	/// </summary>
	public int element {
		get {
			return Mathf.Max(Mathf.Max(fire, wind), Mathf.Max(water, thunder));
		}
	}
}
