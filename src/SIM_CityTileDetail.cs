/*
 * Holds a message-enable int and four message strings.
 */
using UnityEngine;

public class SIM_CityTileDetail
{
	public int msg_enable;
	public string msg1a;
	public string msg1b;
	public string msg2a;
	public string msg2b;
}
