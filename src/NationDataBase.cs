/*
 * Holds an array of Nation entries, each an id with a name that defaults to "none".
 */
using UnityEngine;

public class NationDataBase {
	public class Nation {
		public int id;
		public string name = "none";
	}

	public Nation[] nation;
}
