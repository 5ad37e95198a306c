/*
 * Holds skill entries with a name and description, plus a levels table pairing an exp value with
 * three max values.
 */
using UnityEngine;

public class MonsterSkillDataBase {
	public class Skill {
		public int id;
		public string name = "none";
		public string desc = "none";
	}
	
	public class Level {
		public int exp;
		public int max;
		public int max_2;
		public int max_3;
	}
	
	public Skill[] skills;
	public Level[] levels;
}
