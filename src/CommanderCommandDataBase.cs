/*
 * Holds an array of Command entries, each an id with a name and description that default to
 * "none".
 */
using UnityEngine;

public class CommanderCommandDataBase {
	public class Command {
		public int id;
		public string name = "none";
		public string desc = "none";
	}

	public Command[] commands;
}
