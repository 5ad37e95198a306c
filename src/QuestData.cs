/*
 * Wraps one quest record from the server and derives the values the quest screens use. The
 * accessors read its flags, ids and texts. The constructor picks the time limit and skit id by
 * completion state, keeps the non-empty progress lines prg1 to prg4 in order, and builds
 * PrizeList. PrizeList holds the numeric rewards first, in a fixed order, followed by the entries
 * of prize.others. Within this class, only LookSkit changes the record after construction.
 */
using System.Collections.Generic;

/// <summary>
/// クエスト情報データ
/// </summary>
public class QuestData
{
#region Public
	/// <summary>
	/// Clears skit_flg so that IsSkit reports false from then on.
	/// </summary>
	public void LookSkit(){
		m_Quest.skit_flg = 0;
	}

	public bool IsNew() {
		return m_Quest.new_flg != 0;
	}

	public bool IsSkit() {
		return m_Quest.skit_flg != 0;
	}

	/// <summary>
	/// A quest counts as complete only when it is no longer new and its complete flag is set. A new
	/// quest with complete_flg set is still treated as in progress, and that choice decides the
	/// time limit, skit id, title and body text picked elsewhere.
	/// </summary>
	public bool IsComplete() {
		return m_Quest.new_flg == 0 && m_Quest.complete_flg != 0;
	}

	public bool IsTutorial() {
		return m_Quest.is_tutorial != 0;
	}

	public bool IsSpecial() {
		return m_Quest.sp_button != 0;
	}

	public bool IsAutoOpen() {
		return m_Quest.open_flg != 0;
	}

	public int GetQuestId() {
		return m_Quest.quest_id;
	}

	public int GetCategory() {
		return m_Quest.category;
	}

	public int GetListOrderIndex() {
		return m_Quest.list_order_idx;
	}

	/// <summary>
	/// Set in the constructor: the receive deadline for a complete quest, otherwise the quest's own
	/// time limit.
	/// </summary>
	public int GetTimeLimit(){
		return m_TimeLimit;
	}

	public int GetSkitId(){
		return m_SkitId;
	}

	public string GetTitleText() {
		return m_Quest.title;
	}

	public string GetContentText() {
		return m_Quest.desc;
	}
	public string GetClearText() {
		return m_Quest.desc_clear;
	}
	public string GetMessage() {
		return m_Quest.msg;
	}
#endregion

#region Variable
	/// <summary>
	/// One reward entry. Number holds the text to show, either a formatted amount or a name.
	/// IconIndex is -1 unless an icon index was given, and Item is true only when set through the
	/// bool constructor.
	/// </summary>
	public class PrizeData {
		public PrizeData(QuestCommonDefine.Prize prize, int number) {
			Prize = prize;
			// N0 formats with group separators and no decimals, so 12345 becomes 12,345 under a
			// culture that groups with commas.
			Number = number.ToString("N0");
			IconIndex = -1;
			Item = false;
		}

		public PrizeData(QuestCommonDefine.Prize prize, string name) {
			Prize = prize;
			Number = name;
			IconIndex = -1;
			Item = false;
		}

		public PrizeData(QuestCommonDefine.Prize prize, string name, int iconIndex) {
			Prize = prize;
			Number = name;
			IconIndex = iconIndex;
			Item = false;
		}

		public PrizeData(QuestCommonDefine.Prize prize, string name, bool bItem) {
			Prize = prize;
			Number = name;
			IconIndex = -1;
			Item = bItem;
		}

		public QuestCommonDefine.Prize Prize { get; private set; }
		public string Number { get; private set; }
		public int IconIndex { get; private set; }
		public bool Item { get; private set; }
	}

	public List<string> ProgressText { get; private set; }
	public List<PrizeData> PrizeList { get; private set; }
#endregion

#region Constructor
	public QuestData(SIM_QuestData.Quest quest) {
		m_Quest = quest;
		// Must follow the m_Quest assignment because IsComplete reads it. A complete quest uses
		// the receive deadline and clear skit; any other uses the normal limit and start skit.
		if (IsComplete()) {
			m_TimeLimit = m_Quest.tm_receive_limit;
			m_SkitId = m_Quest.skit_clear_id;
		} else {
			m_TimeLimit = m_Quest.tm_limit;
			m_SkitId = m_Quest.skit_start_id;
		}
		ProgressText = new List<string>();
		// Only non-empty progress texts are kept, in prg1 to prg4 order, so the list holds zero to
		// four lines.
		if (m_Quest.prg1 != string.Empty) {
			ProgressText.Add(m_Quest.prg1);
		}		
		if (m_Quest.prg2 != string.Empty) {
			ProgressText.Add(m_Quest.prg2);
		}
		if (m_Quest.prg3 != string.Empty) {
			ProgressText.Add(m_Quest.prg3);
		}
		if (m_Quest.prg4 != string.Empty) {
			ProgressText.Add(m_Quest.prg4);
		}

		// Numeric rewards are added first, in this fixed order, and each is skipped when its
		// amount is zero or below. At most seven entries therefore precede the other rewards, and
		// the reward drawing code relies on that ordering.
		PrizeList = new List<PrizeData>();
		makePrizeString(QuestCommonDefine.Prize.Wood, quest.prize.wood);
		makePrizeString(QuestCommonDefine.Prize.Stone, quest.prize.stone);
		makePrizeString(QuestCommonDefine.Prize.Iron, quest.prize.iron);
		makePrizeString(QuestCommonDefine.Prize.Crystal, quest.prize.crystal);
		makePrizeString(QuestCommonDefine.Prize.Dp, quest.prize.dp);
		makePrizeString(QuestCommonDefine.Prize.Cp, quest.prize.cp);
		makePrizeString(QuestCommonDefine.Prize.Reign, quest.prize.reign);
		if(quest.prize.others != null){
			foreach (SIM_QuestData.Quest.Prize.Others other in quest.prize.others) {
				switch (other.type) {
				case 1500:
					// Maps icon 1001 to index 1, 1002 to index 2 and any other value to 0.
					int icon =  other.icon == 1001 ? 1 : (other.icon == 1002 ? 2 : 0);
					makePrizeString(QuestCommonDefine.Prize.Others, other.name, icon);
					break;
				// Type 200 entries are flagged as items. Every type other than 1500 and 200
				// becomes a plain named entry.
				case 200:
					makePrizeStringForItem(QuestCommonDefine.Prize.Others, other.name);
					break;
				default:
					makePrizeString(QuestCommonDefine.Prize.Others, other.name);
					break;
				}
			}
		}
	}
#endregion

#region Private
	// 数値の処理
	private void makePrizeString(QuestCommonDefine.Prize prize, int num) {
		// An amount of zero or less adds no entry.
		if (num > 0) {
			PrizeList.Add(new PrizeData(prize, num));
		}
	}
	/// <summary>
	/// Named entries are added unconditionally.
	/// </summary>
	private void makePrizeString(QuestCommonDefine.Prize prize, string name) {
			PrizeList.Add(new PrizeData(prize, name));
	}
	// 数値の処理
	private void makePrizeString(QuestCommonDefine.Prize prize, string name, int index) {
		PrizeList.Add(new PrizeData(prize, name, index));
	}
	// 数値の処理(アイテム)
	private void makePrizeStringForItem(QuestCommonDefine.Prize prize, string name) {
		PrizeList.Add(new PrizeData(prize, name, true));
	}

	private SIM_QuestData.Quest m_Quest;
	private int m_TimeLimit;
	private int m_SkitId;
#endregion
}
