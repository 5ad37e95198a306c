/*
 * Two card types and two message types, each valued 0 and 1.
 */
namespace MonsterCardWindowCommonDefine {
	public enum CardType {
		MonsterL,
		MonsterS
	}
	public enum MessageType {
		Delete1,
		Delete2
	}
}
