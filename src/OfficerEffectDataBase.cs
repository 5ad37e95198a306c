/*
 * Holds an array of officer effects, each an id with a name and description that default to
 * "none".
 */
using UnityEngine;

public class OfficerEffectDataBase {
	public class OfficerEffect {
		public int id;
		public string name = "none";
		public string desc = "none";
	}

	public OfficerEffect[] officer_effects;
}
