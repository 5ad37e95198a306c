/*
 * Holds three arrays of id and body-string pairs, each declared as its own nested class.
 */
using UnityEngine;

public class SIM_SkitData 
{
	public SIM_SkitData.Skit[] skits;
	public SIM_SkitData.Name[] names;
	public SIM_SkitData.Message[] messages;

	public class Skit
	{
		public int id;
		public string body;
	}

	public class Name
	{
		public int id;
		public string body;
	}

	public class Message
	{
		public int id;
		public string body;
	}
}
