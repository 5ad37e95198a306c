/*
 * Holds held and pressed flags per pad entry plus an analog direction, with calls that reset
 * everything, only the direction inputs or only the buttons.
 */
using UnityEngine;

public class ActPad
{
	public bool[]				now;
	public bool[]				push;
	public bool					pad_rot_flag;
	public float				pad_rot;
	public float				pad_rot_pow;
	
	public ActPad()
	{
		now = new bool[(int)ACT_PAD.NUM];
		push = new bool[(int)ACT_PAD.NUM];
		
		pad_rot_flag = false;
		pad_rot = 0.0f;
		pad_rot_pow = 0.0f;
		
		Init();
	}
	
	public void Init()
	{
		for (int ip = 0; ip < (int)ACT_PAD.NUM; ip++)
		{
			now[ip] = false;
			push[ip] = false;
		}
		
		pad_rot_flag = false;
		pad_rot = 0.0f;
		pad_rot_pow = 0.0f;
	}

	public void ControlClear()
	{
		// Relies on the ACT_PAD order: UP through RIGHT are the directions, and the buttons run
		// from A up to NUM.
		for (int ip = (int)ACT_PAD.UP; ip <= (int)ACT_PAD.RIGHT; ip++)
		{
			now[ip] = false;
			push[ip] = false;
		}
		
		pad_rot_flag = false;
		pad_rot = 0.0f;
		pad_rot_pow = 0.0f;
	}
	
	public void ButtonClear()
	{
		for (int ip2 = (int)ACT_PAD.A; ip2 < (int)ACT_PAD.NUM; ip2++)
		{
			now[ip2] = false;
			push[ip2] = false;
		}
	}
}
