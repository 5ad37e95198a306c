/*
 * Group the UI objects for one enemy and for one player into value structs; their reference
 * fields, including the status arrays, stay null until assigned.
 */
using UnityEngine;


/*==========================================================================*/
//	UIの入ったクラス
//*? SpriteUIストックのためだけに使用しています
/*==========================================================================*/
public struct ActUIEnemy
{
	public int job;
	public GaugeBar hp_gauge;
	public SimpleSpriteSystemFont name;
	public SystemText_ActiveScript sprite_name;
	public SimpleSprite sprite;
	public MeshRenderer name_renderer;
	public GameObject[] status;
}

public struct ActUIPlayer
{
	public int pl_no;
	public GaugeBar hp_gauge;
	public GaugeBar sp_gauge;
	public GameObject[] status;
	public GameObject no_place;
	public GameObject hukkatu_btn;
	public GameObject chara_icon;
}
