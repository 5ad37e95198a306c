public enum CHAT : int
{
	/// <summary>
	/// The phrases come in four groups of five in category order, so ID_MAX comes out as 20.
	/// </summary>
	GREETING_01,	// こんにちは
	GREETING_02,	// こんばんは
	GREETING_03,	// はじめよう
	GREETING_04,	// お願いします
	GREETING_05,	// おつかれさまでしたー

	ATTACK_01,		// ガンガンいくよー
	ATTACK_02,		// いくよー
	ATTACK_03,		// しゃがんで避けて！
	ATTACK_04,		// 横に避けて！
	ATTACK_05,		// さっき吸われたよ・・・

	DEFENSE_01,		// 援護して！
	DEFENSE_02,		// お願いしゃーす
	DEFENSE_03,		// ぎゃー
	DEFENSE_04,		// 交代するよー
	DEFENSE_05,		// わたしのStいくよー

	COVER_01,		// すみません
	COVER_02,		// ごめんなさい
	COVER_03,		// ありがとう
	COVER_04,		// よわい
	COVER_05,		// おもしろい

	ID_MAX,
	/// <summary>
	/// CONTINUE_HELP is pinned to 21, one past ID_MAX, so it never counts as a phrase ID. 20 itself
	/// is left unassigned.
	/// </summary>
	CONTINUE_HELP	= 21,	// コンティニューのヘルプ呼出
}

public enum CHAT_CATEGORY : int
{
	/// <summary>
	/// The order matches the phrase groups in CHAT; MAX (4) is the category count.
	/// </summary>
	GREETING = 0,
	ATTACK,
	DEFENSE,
	COVER,

	MAX,
}
