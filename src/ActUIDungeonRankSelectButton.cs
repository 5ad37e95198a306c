/*
 * Fills one rank panel from the dungeon info for a group and a rank, and publishes that rank when
 * its button is tapped. The button caption comes from a fixed table of text IDs, one per rank. The
 * join state decides whether the detail block (boss, recommended level, ticket count) or a single
 * reason text is shown, and only the VALID state enables the button. A null dungeon info disables
 * the button and shows a generic unavailable text.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/ActUI/DungeonRankSelectButton")]
public class ActUIDungeonRankSelectButton : MonoBehaviour {
	public SpriteText textActionPointNum;
	public SpriteText textInvalidInfo;
	public SpriteText textExistBoss;
	public SpriteText textRecommendLevel;
	public SpriteText textNeedTicket;
	public GameObject objectValidBase;
	public UIButton buttonRank;

	protected ActTowerData.DUNGEON_RANK enumDungeonRank;
	public ActUIDungeonRankSelect.DelegateSelectRank delegateSelectRank;
	/// <summary>
	/// Caption text ID per rank; a rank that is not in this table makes the indexer throw
	/// KeyNotFoundException.
	/// </summary>
	private static Dictionary<ActTowerData.DUNGEON_RANK, ushort> dicButtonTextID = new Dictionary<ActTowerData.DUNGEON_RANK, ushort>() {
		{ ActTowerData.DUNGEON_RANK.BEGINNERS,	2311 },
		{ ActTowerData.DUNGEON_RANK.MIDDLE,		2312 },
		{ ActTowerData.DUNGEON_RANK.UPPER,		2313 },
		{ ActTowerData.DUNGEON_RANK.EXTREME,			2314 },
	};

	/// <summary>
	/// The caption is set before the null check, so a rank without info still shows its name.
	/// </summary>
	public void UpdateView( ActUISharedData.DungeonGroupInfo group_info, ActTowerData.DUNGEON_RANK enum_rank ) {
		ActUISharedData.DungeonInfo dungeon_info;
		UIButton button;
		SpriteText text;

		dungeon_info = group_info.GetDungeonInfo( enum_rank );
		// Stored so that TapButton can publish this rank later.
		enumDungeonRank = enum_rank;
		// ボタンを取得
		button = gameObject.GetComponentInChildren<UIButton>();

		// テキストを取得
		text = button.gameObject.GetComponentInChildren<SpriteText>();
		// ボタンに表示するテキスト取得
		text.Text = MLTable.GetString( dicButtonTextID[ enum_rank ] );

		// リストが取得できた場合
		if( dungeon_info != null ){
			// ボタンの有効無効情報を設定
			CommonMenuBase.ChangeValidButton( buttonRank, dungeon_info.enumJoinStateID == ActUISharedData.DungeonInfo.JOIN_STATE.VALID );

			// Each error case shows textInvalidInfo and hides objectValidBase, VALID does the
			// reverse, and the default case hides both.
			switch( dungeon_info.enumJoinStateID ){
			case ActUISharedData.DungeonInfo.JOIN_STATE.VALID:		// 入場可能の場合
				// 入場不可情報を隠す
				textInvalidInfo.gameObject.SetActive( false );
				objectValidBase.SetActive( true );

				// ボスが存在する場合
				if( dungeon_info.isExistBoss ){
					textExistBoss.Text = MLTable.GetString( 2744 );
				// ボスは存在しない場合
				}else{
					textExistBoss.Text = MLTable.GetString( 2743 );
				}
				// The "｛数値｝" placeholder in the localized text is replaced by the number; for
				// example, a recommended level of 25 puts "25" in its place.
				textRecommendLevel.Text = MLTable.GetString( 2721 ).Replace( "｛数値｝", dungeon_info.numRecommendLevel.ToString() );
				textNeedTicket.Text = dungeon_info.numNeedTicket.ToString();
				break;
			case ActUISharedData.DungeonInfo.JOIN_STATE.INVALID_TICKET:	// チケットが足りない場合
				textInvalidInfo.gameObject.SetActive( true );
				textInvalidInfo.Text = MLTable.GetString( 2767 );
				objectValidBase.SetActive( false );
				break;
			case ActUISharedData.DungeonInfo.JOIN_STATE.INVALID_JOB_LEVEL:
				textInvalidInfo.gameObject.SetActive( true );
				textInvalidInfo.Text = MLTable.GetString( 2722 );
				// The same placeholder receives the required job level from numJoinErrorValue.
				textInvalidInfo.Text = textInvalidInfo.Text.Replace( "｛数値｝", dungeon_info.numJoinErrorValue.ToString() );
				objectValidBase.SetActive( false );
				break;
			case ActUISharedData.DungeonInfo.JOIN_STATE.INVALID_TOWER_LEVEL:
				textInvalidInfo.gameObject.SetActive( true );
				// Values up to 6 are written into one text with the number; larger values use
				// another text with no number. For example, 4 shows text 2723 with "4", and 7
				// shows text 2724.
				if( dungeon_info.numJoinErrorValue <= 6 ){
					textInvalidInfo.Text = MLTable.GetString( 2723 );
					textInvalidInfo.Text = textInvalidInfo.Text.Replace( "｛数値｝", dungeon_info.numJoinErrorValue.ToString() );
				}else{
					textInvalidInfo.Text = MLTable.GetString( 2724 );
				}
				objectValidBase.SetActive( false );
				break;
			// Unlisted states show neither block, and the button stays disabled by the earlier
			// ChangeValidButton call.
			default:
				textInvalidInfo.gameObject.SetActive( false );
				objectValidBase.SetActive( false );
				break;
			}
		}else{
			// ボタンを無効にする
			CommonMenuBase.ChangeValidButton( buttonRank, false );
			// 入場不可であることを表示する
			textInvalidInfo.gameObject.SetActive( true );
			textInvalidInfo.Text = MLTable.GetString( 2824 );
			objectValidBase.SetActive( false );
		}

	}

	private void TapButton(){
		// The rank is written to shared data before the callback runs, so the callback's handler
		// can read the chosen rank from enumDungeonRunk.
		ActUISharedData.GetInstance().enumDungeonRunk = enumDungeonRank;
		delegateSelectRank( true );
	}
}
