/*
 * Builds the quest window's text layout as a list of item objects, one per requested window
 * section. CreateWindowItem is called once per section in the order wanted, then AddTextDataUnit
 * registers every item's text unit with its shared font script. Each item precomputes its text and
 * reports its vertical extent through NextDrawPosition. DrawText overrides lay out text relative
 * to the base position they receive, while separator and button items only reserve space.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエストウィンドウ内の文字描画をテクスチャに描画
/// </summary>
public class QuestWindowItemTextWriterScript : MonoBehaviour {
#region Variable
	// フォントサイズ
	private const float FONT_SIZE = 20.0f;
	/// <summary>
	/// Height reserved by each separator line item.
	/// </summary>
	private const float FONT_SIZE_LINE = 13.0f;
	// フォント間隔
	private const float FONT_SPACE_BETWEEN_LINES = 2.0f;
	/// <summary>
	/// Row pitch in the reward grid is FONT_SIZE plus this, 32 units.
	/// </summary>
	private const float FONT_SPACE_BETWEEN_LINES_REWARD = 12.0f;
	/// <summary>
	/// Content lines advance by FONT_SIZE plus this, 24 units per line.
	/// </summary>
	private const float FONT_SPACE_BETWEEN_LINES_CONTENT = 4.0f;

	private const float WINDOW_WIDTH = 596.0f;
#endregion

	List<QuestWindowItem> m_QuestWindowItemList = new List<QuestWindowItem>();

#region Public
	/// <summary>
	/// Values not matched by a case create no item. Items are stored in call order, which is also
	/// the order in which AddTextDataUnit registers them.
	/// </summary>
	public void CreateWindowItem(QuestCommonDefine.WindowItem windowItem, QuestData questData, SharedSystemFontScript systemFontScript) {
		QuestWindowItem item = null;
		switch(windowItem) {
		case QuestCommonDefine.WindowItem.Title:
			item = new QuestWindowItemTitle(questData, systemFontScript, QuestCommonDefine.WindowItem.Title);
			break;
		case QuestCommonDefine.WindowItem.Progress:
			item = new QuestWindowItemProgress(questData, systemFontScript, QuestCommonDefine.WindowItem.Progress);
			break;
		case QuestCommonDefine.WindowItem.Line0:
			item = new QuestWindowItemLine(questData, systemFontScript, QuestCommonDefine.WindowItem.Line0);
			break;
		case QuestCommonDefine.WindowItem.Reward:
			item = new QuestWindowItemReward(questData, systemFontScript, QuestCommonDefine.WindowItem.Reward);
			break;
		case QuestCommonDefine.WindowItem.Line1:
			item = new QuestWindowItemLine(questData, systemFontScript, QuestCommonDefine.WindowItem.Line1);
			break;
		case QuestCommonDefine.WindowItem.Limit:
			item = new QuestWindowItemLimit(questData, systemFontScript, QuestCommonDefine.WindowItem.Limit);
			break;
		case QuestCommonDefine.WindowItem.Line2:
			item = new QuestWindowItemLine(questData, systemFontScript, QuestCommonDefine.WindowItem.Line2);
			break;
		case QuestCommonDefine.WindowItem.Receive:
			item = new QuestWindowItemButton(questData, systemFontScript, QuestCommonDefine.WindowItem.Receive);
			break;
		case QuestCommonDefine.WindowItem.Special:
			item = new QuestWindowItemButton(questData, systemFontScript, QuestCommonDefine.WindowItem.Special);
			break;
		case QuestCommonDefine.WindowItem.Content:
			item = new QuestWindowItemContent(questData, systemFontScript, QuestCommonDefine.WindowItem.Content);
			break;
		default:
			break;
		}
		if(item != null) {
			m_QuestWindowItemList.Add(item);
		}
	}
	/// <summary>
	/// Registers only the items created so far.
	/// </summary>
	public void AddTextDataUnit() {
		foreach(QuestWindowItem item in m_QuestWindowItemList) {
			item.AddTextDataUnit();
		}
	}
#endregion

#region Class
	/// <summary>
	/// Base for all window sections. Setup must run in each subclass constructor before Quest is
	/// read. The unit it builds binds the virtual DrawText, so calls through the unit reach the
	/// subclass override, while the base DrawText draws nothing.
	/// </summary>
	public class QuestWindowItem {
		/// <summary>
		/// Vertical extent of this section, set by each subclass constructor and returned by
		/// GetNextDrawPosition.
		/// </summary>
		public UnityEngine.Vector2 NextDrawPosition { get; protected set; }
		public QuestData Quest { get; private set; }
		private TextDataUnit Unit { get; set; }
		private SharedSystemFontScript SystemFontScript { get; set; }

		protected void Setup(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Quest			= questData;
			SystemFontScript = systemFontScript;
			// The section's enum value becomes the unit's integer order, and DrawText and
			// GetNextDrawPosition are passed as callbacks.
			Unit = new TextDataUnit((int)itemOrder, DrawText, GetNextDrawPosition);
		}

		public virtual void DrawText(SimpleSpriteSystemFont systemFont, UnityEngine.Vector2 drawBasePosition) {

		}

		public UnityEngine.Vector2 GetNextDrawPosition() { return NextDrawPosition; }

		public void AddTextDataUnit() {
			SystemFontScript.AddTextDataUnit(Unit);
		}
	}

	public class QuestWindowItemTitle : QuestWindowItem {
		private string m_Text = string.Empty;
		/// <summary>
		/// 298 is half of WINDOW_WIDTH (596), and the title is drawn centre-middle aligned on this
		/// point.
		/// </summary>
		private UnityEngine.Vector2 m_Center = new UnityEngine.Vector2(298.0f, 11.0f);

		public QuestWindowItemTitle(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Setup(questData, systemFontScript, itemOrder);
			
			// String 1289 is used for a complete quest and 1288 otherwise; its <NAME_01>
			// placeholder is replaced with the quest title.
			ushort mlIndex = 0;
			// クエスト完了
			if(Quest.IsComplete()) {
				mlIndex = 1289;
			}
			// クエスト開始
			else {
				mlIndex = 1288;
			}
			m_Text = MLTable.GetString(mlIndex).Replace("<NAME_01>", Quest.GetTitleText());
			// Reserves FONT_SIZE + 2 = 22 units.
			NextDrawPosition = new UnityEngine.Vector2(0.0f, QuestWindowItemTextWriterScript.FONT_SIZE + 2); 
		}

		public override void DrawText(SimpleSpriteSystemFont systemFont, UnityEngine.Vector2 drawBasePosition) {
			systemFont.AddText(drawBasePosition + m_Center, m_Text, AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FONT_SIZE);
		}
	}

	public class QuestWindowItemProgress : QuestWindowItem {
		private string[] m_TextArray;
		private UnityEngine.Color32[] m_ColorArray;
		private UnityEngine.Vector2 m_Center = new UnityEngine.Vector2(298.0f, 11.0f);
		private UnityEngine.Vector2 m_LineSize = new UnityEngine.Vector2(0.0f, FONT_SIZE + FONT_SPACE_BETWEEN_LINES);

		public QuestWindowItemProgress(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Setup(questData, systemFontScript, itemOrder);
			
			// Text and colour are resolved once here, so DrawText only replays them.
			int num = Quest.ProgressText.Count;
			m_TextArray		= new string[num];
			m_ColorArray	= new UnityEngine.Color32[num];

			for(int i = 0; i < num; ++i) {
				// A line containing <cgreen> loses that tag and any <cdef> and is drawn green.
				// This test comes first, so a line with both colour tags ends up green. Lines with
				// no colour tag keep their text unchanged and are drawn white.
				if(Quest.ProgressText[i].IndexOf("<cgreen>") >= 0) {
					m_TextArray[i] = Quest.ProgressText[i].Replace("<cgreen>", string.Empty).Replace("<cdef>", string.Empty);
					m_ColorArray[i] = AppDef.COLOR_GREEN;
				}
				else if(Quest.ProgressText[i].IndexOf("<cgray>") >= 0) {
					m_TextArray[i] = Quest.ProgressText[i].Replace("<cgray>", string.Empty).Replace("<cdef>", string.Empty);
					m_ColorArray[i] = AppDef.COLOR_GRAY;
				}
				else {
					m_TextArray[i] = Quest.ProgressText[i];
					m_ColorArray[i] = AppDef.COLOR_WHITE;
				}
			}

			// Each line takes 22 units, so three progress lines reserve 66. With no progress text
			// the section reserves nothing.
			NextDrawPosition = new UnityEngine.Vector2(0.0f, num * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES));	
		}

		public override void DrawText(SimpleSpriteSystemFont systemFont, UnityEngine.Vector2 drawBasePosition) {
			for(int i = 0; i < Quest.ProgressText.Count; ++i) {
				// Line i is drawn i * 22 units below the centre point.
				systemFont.AddText(drawBasePosition + m_Center + m_LineSize * i, m_TextArray[i], m_ColorArray[i], FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FONT_SIZE);
			}
		}
	}

	public class QuestWindowItemReward : QuestWindowItem {
		/// <summary>
		/// Numeric reward slots in a three-column grid at x 190, 326 and 461, with rows 32 units
		/// apart starting at FONT_OFFSET. The seven slots match the at most seven numeric rewards
		/// that QuestData adds.
		/// </summary>
		private readonly UnityEngine.Vector2[] r_PositionArray = new UnityEngine.Vector2[] {
			new UnityEngine.Vector2(190.0f,  0 * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) + FONT_OFFSET),
			new UnityEngine.Vector2(326.0f,  0 * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) + FONT_OFFSET),
			new UnityEngine.Vector2(461.0f,  0 * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) + FONT_OFFSET),
			new UnityEngine.Vector2(190.0f,  1 * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) + FONT_OFFSET),
			new UnityEngine.Vector2(326.0f,  1 * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) + FONT_OFFSET),
			new UnityEngine.Vector2(461.0f,  1 * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) + FONT_OFFSET),
			new UnityEngine.Vector2(190.0f,  2 * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) + FONT_OFFSET),
		};
		private const float FONT_OFFSET = 6.0f;

		/// <summary>
		/// Anchor for the right-aligned heading, placed left of the first reward column.
		/// </summary>
		private UnityEngine.Vector2 m_Offset = new UnityEngine.Vector2(128.0f, FONT_OFFSET);

		public QuestWindowItemReward(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Setup(questData, systemFontScript, itemOrder);

			int prizeNum	= 0;
			int otherNum	= 0;
			foreach(QuestData.PrizeData prize in Quest.PrizeList) {
				if(prize.Prize == QuestCommonDefine.Prize.Others) {
					++otherNum;
				}
				else {
					++prizeNum;
				}
			}
			// Rows are ceil(numeric count / 3) plus one per other reward. For example, 4 numeric
			// and 2 other rewards give (4 + 2) / 3 = 2 plus 2, which is 4 rows or 128 units.
			int num = (prizeNum + (3 - 1)) / 3 + otherNum;
			NextDrawPosition = new UnityEngine.Vector2(0.0f, num * (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD));
		}

		public override void DrawText(SimpleSpriteSystemFont systemFont, UnityEngine.Vector2 drawBasePosition) {
			// 普通のテキスト
			systemFont.AddText(drawBasePosition + m_Offset, MLTable.GetString(1290), AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_RIGHT_TOP, FONT_SIZE);

			var list		= Quest.PrizeList;
			int prizeNum	= 0;
			for(int i = 0; i < list.Count; ++i) {
				var prize = list[i];
				if(prize.Prize == QuestCommonDefine.Prize.Others) {
					continue;
				}
				// Indexing by list position works because QuestData puts every numeric reward
				// ahead of the other rewards, so these entries sit at positions 0 to 6 in order.
				UnityEngine.Vector2 position = drawBasePosition + r_PositionArray[i];
				systemFont.AddText(position, prize.Number, AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_LEFT_TOP, FONT_SIZE);
				++prizeNum;
			}

			// Other rewards start on the first row after the numeric grid and take one row each in
			// the first column. With 4 numeric rewards they begin at row 2, y = 2 * 32 + 6 = 70.
			int num = (prizeNum + (3 - 1)) / 3;
			for(int i = 0; i < list.Count; ++i) {
				var prize = list[i];
				if(prize.Prize != QuestCommonDefine.Prize.Others) {
					continue;
				}
				UnityEngine.Vector2 position = drawBasePosition +
					new UnityEngine.Vector2(r_PositionArray[0].x, r_PositionArray[0].y + (FONT_SIZE + FONT_SPACE_BETWEEN_LINES_REWARD) * num);
				systemFont.AddText(position, prize.Number, AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_LEFT_TOP, FONT_SIZE);
				++num;
			}
		}
	}
	
	public class QuestWindowItemLimit : QuestWindowItem {
		UnityEngine.Vector2 m_Center = new UnityEngine.Vector2(298.0f, 11.0f);

		public QuestWindowItemLimit(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Setup(questData, systemFontScript, itemOrder);
			// Reserves one 22-unit line.
			NextDrawPosition = new UnityEngine.Vector2(0.0f, FONT_SIZE + FONT_SPACE_BETWEEN_LINES);
		}

		/// <summary>
		/// The remaining time is recomputed from the stored deadline on every DrawText call, so the
		/// text reflects the time of drawing, not of construction; string 1291 is placed in front
		/// of it.
		/// </summary>
		public override void DrawText(SimpleSpriteSystemFont systemFont, UnityEngine.Vector2 drawBasePosition) {
			// 普通のテキスト
			string dateString = MLTable.GetString(1291) + " " + ServerWebAccessMain.GetStringFromSecondToDay(ServerWebAccessMain.GetSecondsRemaining(Quest.GetTimeLimit()));
			systemFont.AddText(drawBasePosition + m_Center, dateString, AppDef.COLOR_YELLOW, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FONT_SIZE);
		}
	}

	public class QuestWindowItemContent : QuestWindowItem {
		private string m_Text = string.Empty;

		public QuestWindowItemContent(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Setup(questData, systemFontScript, itemOrder);

			// 文字格納処理
			if(Quest.IsComplete()) {
				// A complete quest shows its clear text; any other shows its description.
				m_Text = Quest.GetClearText();
			}
			else {
				m_Text = Quest.GetContentText();
			}
			// <BR> to \n
			m_Text = m_Text.Replace("<BR>", "\n");

			// Only uppercase <BR> was converted above. The line count is one more than the number
			// of newlines, so text with two breaks gives 3 lines and 3 * 24 = 72 units.
			int line = 1;
			foreach(var ch in m_Text) {
				if(ch == '\n') {
					++line;
				}
			}

			NextDrawPosition = new UnityEngine.Vector2(0.0f, line * (FONT_SIZE + QuestWindowItemTextWriterScript.FONT_SPACE_BETWEEN_LINES_CONTENT));
		}

		public override void DrawText(SimpleSpriteSystemFont systemFont, UnityEngine.Vector2 drawBasePosition) {
			// Drawn left-top aligned at the base position itself, without the centre offset the
			// other sections use.
			systemFont.AddText(drawBasePosition, m_Text, AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_LEFT_TOP, FONT_SIZE);
		}
	}
	
	/// <summary>
	/// Separator section with no DrawText override, so it only reserves FONT_SIZE_LINE (13) units.
	/// </summary>
	public class QuestWindowItemLine : QuestWindowItem {
		public QuestWindowItemLine(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Setup(questData, systemFontScript, itemOrder);
			NextDrawPosition = new UnityEngine.Vector2(0.0f, FONT_SIZE_LINE);
		}
	}
	
	/// <summary>
	/// Used for both Receive and Special; it draws no text and only reserves 60 units.
	/// </summary>
	public class QuestWindowItemButton : QuestWindowItem {
		public QuestWindowItemButton(QuestData questData, SharedSystemFontScript systemFontScript, QuestCommonDefine.WindowItem itemOrder) {
			Setup(questData, systemFontScript, itemOrder);
			NextDrawPosition = new UnityEngine.Vector2(0.0f, 60.0f);
		}
	}
#endregion
}
