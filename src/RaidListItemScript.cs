/*
 * Shows one raid boss entry in the raid selection list. Init copies the chosen element of the raid
 * list into the sprites and texts, and from then on Update recomputes the seconds left to the
 * entry's time limit on every frame. The last count is kept in m_RemainingSeconds, so the time
 * label, its colour and the button state change only when the second count changes. The button is
 * switched on or off as that count crosses zero. The tapped callback receives this item, so the
 * owner can read RaidMonster from it.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// @class RaidListItemScript
/// 
/// レイドボスモンスター選択リスト中の個別表現用のスクリプトです。
/// レイドバトルを主催したプレイヤーや、自分が参加したレイドバトルなどの
/// 状況を、レイドボスリストに表現します。
/// </summary>
[AddComponentMenu("")]
public class RaidListItemScript : MonoBehaviour
{
	/*==========================================================================*/
	/* ATTRIBUTE FOR INSPECTOR                                                  */
	/*==========================================================================*/
	public PackedSprite  m_ImageDebris;			///< 壊れたカードであるかどうかを示すスプライト
	public SpriteText    m_Level;				///< レイドバトルの難易度を示すテキスト
	public SimpleSprite  m_CardIllust;			///< このレイドで登場したレイドボスのイラスト
	public SystemText_Active2Script m_TextName;				///< このレイドで登場したレイドボスの名称 
	public SpriteText	 m_TextHP;				///< レイドバトルの現在のHP
	public SpriteText	 m_TextHPTotal;			///< レイドバトルの最大HP
	public StatusExpGaugeScript	m_GaugeHP;		///< レイドバトルのHP表示ゲージ
	public SpriteText	 m_TextType;			///< レイドガチャのタイプに関する文言
	public SpriteText    m_TextTime;			///< レイドバトルの残り時間
	public SpriteText	 m_TextParticipation;	///< 参加者数
	public GameObject    m_CPIcon;				///< このレイドが、CP報酬のかかったレイドであることを示すアイコン
	public UIButton      m_Button;				///< このアイテムに割り当てられたボタン

	/*==========================================================================*/
	/* PRIVATE                                                                  */
	/*==========================================================================*/
	/**
	 * レイドバトルが選択された時に呼び出されるコールバック関数
	 */
	private Action<RaidListItemScript> m_Tapped;

	/**
	 * レイドバトルの時間切れが発生した際に呼び出されるコールバック関数
	 */
	private Action m_TimeOver;

	/**
	 * レイドバトルの参加受付終了時間までの残り秒数
	 */
	private long m_RemainingSeconds;

	/*==========================================================================*/
	/* PUBLIC PROPERTIES                                                        */
	/*==========================================================================*/
	public SIM_ArenaRaidList.SIM_RaidMonster RaidMonster { get; set; }		///< 対応付けられたレイドボスリストの要素情報

	/*==========================================================================*/
	/* AFTER Awake()                                                            */
	/*==========================================================================*/
	/**
	 * @brief		このレイドボス選択リスト表現の初期化処理
	 * @param	[in] SIM_ArenaRaidList	対応付けられたレイドバトル受付リストの情報
	 * @param	[in] (int)				このリストの要素を示すインデックス値
	 * @param	[in] (Action<RaidListItemScript>)レイドすと表現が選択されたイベント
	 * @param	[in] (Action)時間切れが発生した際に呼び出される処理
	 */
	public bool Init(SIM_ArenaRaidList raidList, int index, Action<RaidListItemScript> dlgtTapped, Action dlgtTimeOver)
	{
		// index has to be a valid position in raid_monsters. The element is kept in RaidMonster,
		// which UpdateTimeLimit reads on every frame, so Init has to run before the first Update.
		SIM_ArenaRaidList.SIM_RaidMonster raidMonster = raidList.raid_monsters[index];

		RaidMonster = raidMonster;
		m_Tapped = dlgtTapped;
		m_TimeOver = dlgtTimeOver;

		CommanderDataBase.Commander commander = AppGlobal.GetCommander(raidMonster.boss_id);

		// カットインテクスチャセット
		if( m_CardIllust )
		{
			int tid = commander.t_id;

			Texture2D texframe = null;
			string path_frame = string.Format("Cards/Frame/Textures/c{0}", tid);

			// 対応するテクスチャがあるか？ないならc20000100を使う
			UnityEngine.Object frametex = ResourceManager.Load(path_frame, typeof(Texture2D));
			// When no frame texture exists for the commander's t_id, the fixed c20000100 texture
			// is loaded in its place. If that also fails, the illustration keeps its current
			// texture.
			if (frametex == null)
			{
				frametex = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D));
			}

			if (frametex != null)
			{
				texframe = frametex as Texture2D;
			}

			if( texframe )
			{
				m_CardIllust.SetTexture(texframe);
			}
		}

		// カードが壊れているかどうか
		m_ImageDebris.gameObject.SetActive(raidMonster.is_debris != 0);

		// レベルセット
		string strLevel = MLTable.GetString(1239);
		// The string-table entry carries an [Lv_01] placeholder that is replaced with the level;
		// for level 12 it becomes "12".
		m_Level.Text = strLevel.Replace( "[Lv_01]", raidMonster.level.ToString() );

		// カード名セット
		m_TextName.Text = raidMonster.boss_name;

		// 現在HPセット
		m_TextHP.Text = raidMonster.monster_num.ToString();

		// 最大HPセット
		string strHpTotal = MLTable.GetString(2074);
		// [VALUE_01] is blanked with a single space and [VALUE_02] gets the maximum HP, so this
		// label shows only the total beside the current HP in m_TextHP.
		strHpTotal = strHpTotal.Replace( "[VALUE_01]", " " );
		strHpTotal = strHpTotal.Replace( "[VALUE_02]", raidMonster.monster_total.ToString() );
		m_TextHPTotal.Text = strHpTotal;

		// ゲージセット
		m_GaugeHP.SetGauge( raidMonster.monster_total, raidMonster.monster_num );

		// レイドのタイプ
		m_TextType.Text = MLTable.GetString( (raidMonster.type == 0) ? (ushort)2076 : (ushort)2075 );

		// 制限時間
		m_RemainingSeconds = -1;
		// Setting the stored count to -1 first makes the equality check in UpdateTimeLimit fail,
		// so the label is drawn at once, and lets a positive remaining time switch the button on.
		UpdateTimeLimit();

		// CP付きかどうか管理
		if (raidList.remain <= 0 && raidList.cp_remain > 0)
		{
			//CPレイドガチャ可能
		}
		else
		{
			//何らかの理由で開催中レイドガチャが参加不可
			m_CPIcon.gameObject.SetActive(false);
		}
        //他参加者有無チェック
        m_TextParticipation.gameObject.SetActive(raidMonster.atk_num > 0);

		return true;
	}

	/**
	 * このレイドボス選択リスト要素が選択された
	 */
	private void Tap()
	{
		if (m_Tapped != null)
		{
			// Passes this item, so the listener knows which entry and RaidMonster were tapped.
			m_Tapped(this);
		}
	}

	/**
	 * ボタンの有効化処理
	 */
	public void SetButtonEnable(bool state)
	{
		m_Button.controlIsEnabled = state;
	}

	/**
	 * レイドバトルの制限時間を更新する。
	 */
	void Update()
	{
		UpdateTimeLimit();
	}

	/**
	 * 制限時間と関連するタイマー表現や表示色を更新する
	 */
	private void UpdateTimeLimit()
	{
		// The count goes through ServerWebAccessMain. Below 1800 seconds the label turns red; from
		// 1800 up it stays white.
		long seconds = ServerWebAccessMain.GetSecondsRemaining(RaidMonster.time_limit);
		if (m_RemainingSeconds == seconds) { return; }				// 前回の確認時点から変化が無いならば、代わり映えしないので何もしない

		// スプライトテキストの色変更
		m_TextTime.Color = (seconds >= 1800) ? Color.white : Color.red;

		// 残り時間の文字列化
		m_TextTime.Text = ServerWebAccessMain.GetStringFromSecond(seconds);

		// もし、リストを開いている間に時間切れになっていた場合は
		// このアイテムに対するタップ動作を無効化する
		if (m_RemainingSeconds + 1 <= 0 && seconds > 0) { SetButtonEnable(true); }
		// Together with the line above, the button is enabled when the stored count was -1 or
		// lower (as after Init) and the new count is positive. It is disabled when the stored
		// count was zero or more and the new count is zero or less, for example going from 1 to 0.
		if (seconds <= 0 && m_RemainingSeconds + 1 > 0) { SetButtonEnable(false); }
		m_RemainingSeconds = seconds;
	}

	/**
	 * レイドガチャのレイドボスイラストがタップされた際に、
	 * レイドボスの説明ウィンドウを開く処理
	 */
	private void TapIllust()
	{
		// Each tap builds a new info window from the prefab and adds it to the scene root; it is
		// filled from the RaidMonster set by Init.
		GameObject raidInfo = Instantiate(ResourceManager.Load("SIM/Arena/RaidList/Prefabs/RaidEnemyInfoWindow")) as GameObject;
		SceneManager.AppendSceneRoot(raidInfo);
		RaidEnemyInfoWindowScript infoWindow = raidInfo.GetComponentInChildren<RaidEnemyInfoWindowScript>();
		infoWindow.Initialize(RaidMonster);
	}
}
