/*
 * A message string paired with officers listed by id and name.
 */
using UnityEngine;

public class SIM_OfficerMessage
{
	public string msg;
	public Officer[] officer;

	public class Officer
	{
		public int id;
		public string name;
	}
}
