// Award定義
public class AwardDef
{
	// シーズン終了時ログイン報酬
	public const int SEASONEND_LOGIN = 10200;
	// 建築カテゴリー達成報酬
	public const int FORTRESS = 10300;
	// 建築カテゴリーMax達成報酬
	public const int FORTRESS_LVMAX = 10400;
	// 生産カテゴリー達成報酬
	public const int PRODUCT = 10500;
	// キャパシティーカテゴリー達成報酬
	public const int CAPACITY = 10600;
	// アライアンス人数カテゴリー達成報酬
	public const int ALLIANCE_MEMBER = 10700;
	// ブログ書込カテゴリー達成報酬
	public const int BBS_WRITE = 10800;
	// アライアンス貢献カテゴリー達成報酬
	public const int ALLIANCE_DONATION = 10900;
	// 友達アクションカテゴリー達成報酬
	public const int FRIEND_PRESENT = 11000;
	// メール受信カテゴリー達成報酬
	public const int MAIL_RECEIVE = 11100;
	// クリスタル獲得合計カテゴリー達成報酬
	public const int TOTAL_CRYSTAL = 11200;
	// オークション入札カテゴリー達成報酬
	public const int AUCTION_BID = 11300;
	// 高レア度品オークションカテゴリー達成報酬
	public const int AUCTION_RARITY = 11400;
	// 都市ランクMax達成報酬
	public const int TOWNTILE_LVMAX = 11500;
	// 都市の奴隷カテゴリー達成報酬
	public const int SLAVE_MEMBER = 11600;
	// 建築計画カテゴリー達成報酬
	public const int BUILDPLAN = 11700;
	// 都市の総合カテゴリー達成報酬
	public const int TOTAL_SCORE = 11800;
	// 土地蜂起カテゴリー達成報酬
	public const int ENEMY_LAND = 11900;
	// 都市蜂起カテゴリー達成報酬
	public const int ENEMY_TOWN = 12000;
	// 奴隷略奪カテゴリー達成報酬
	public const int ROBBER = 12100;
	// PvPカテゴリー達成報酬
	public const int BATTLE_PC = 12200;
	// 增援カテゴリー達成報酬
	public const int REINFORCEMENT = 12300;
	// バトルスキルカテゴリー達成報酬
	public const int BATTLE_SKILL = 12400;
	// 融魂合成カテゴリー達成報酬
	public const int MONSTER_COMBINE = 12500;
	// 融魂錬成カテゴリー達成報酬
	public const int MONSTER_CREATE = 12600;
	// 融魂強化カテゴリー達成報酬
	public const int MONSTER_LEVELUP = 12700;
	// 融魂回収数カテゴリー達成報酬
	public const int UNIT_NUM = 12800;
	// 魂力獲得合計カテゴリー達成報酬
	public const int TOTAL_SOUL = 12900;
	// あたり覇王ポイント
	public const int ATTACK_SCORE = 13000;
	// 防衛覇王ポイント
	public const int DEFENSE_SCORE = 13100;
	// SR融魂ゲットカテゴリー達成報酬
	public const int MONSTER_RARITY_SR = 13200;
	// R融魂ゲットカテゴリー達成報酬
	public const int MONSTER_RARITY_R = 13300;
	// SR装備ゲットカテゴリー達成報酬
	public const int ITEM_RARITY_SR = 13400;
	// R装備ゲットカテゴリー達成報酬
	public const int ITEM_RARITY_R = 13500;
	// 錬成ガチャ召喚カテゴリー達成報酬
	public const int GACHA = 13600;
	// 錬成ガチャ召喚（キャンペーン）カテゴリー達成報酬
	public const int GACHA_CAMPAIGN = 13700;
	// 錬成ガチャ召喚（Gold）カテゴリー達成報酬
	public const int GACHA_GOLD = 13800;
	// 加護上昇カテゴリー達成報酬
	public const int JOB_LVMAX = 13900;
	// アドベンチャークリアカテゴリー達成報酬
	public const int ACTPLAY_CLEAR = 14000;
	// 討伐覇王ポイント
	public const int DEFEAT_SCORE = 14100;
	// リザレクション
	public const int RESURRECTION = 14200;
	// ドロップカテゴリー達成報酬
	public const int DROPITEM = 14300;
	// 宝箱ゲットカテゴリー達成報酬
	public const int TREASURE_BOX = 14400;
	// アライアンスアドベンチャー参加カテゴリー達成報酬
	public const int ACTPLAY_CLEAR_ALLIANCE = 14500;
	// アドベンチャーフレンドヘルプカテゴリー達成報酬
	public const int ACTPLAY_FRIEND_GHOST = 14600;
	// 武装上げカテゴリー達成報酬
	public const int WEAPON_LVMAX = 14700;
	// 連続ログインカテゴリー達成報酬
	public const int LOGIN_CONTINUOUS = 14800;
	// フレンド数カテゴリー達成報酬
	public const int FRIEND_NUM = 14900;
	// 使ったCP合計カテゴリー達成報酬
	public const int TOTAL_USE_CP = 15000;
	// クエストクリアカテゴリー達成報酬
	public const int QUEST_CLEAR = 15100;
	// 役に立った人数カテゴリー達成報酬
	public const int TOTAL_DP = 15200;

	// 赤字はランキング報酬

	// 都市の生存者ランキング報酬
	public const int SURVIVOR = 100000;
	// 都市の後継者ランキング報酬
	public const int SUCCESSOR = 100100;
	// 都市の経験者ランキング報酬
	public const int WITH_SUCCESSOR = 100200;
	// 都市の勝者ランキング報酬
	public const int WINNER = 100300;

	// 都市の統覇者ランキング報酬
	public const int THW_VICTOR = 100400;

	// 都市の英雄ランキング報酬
	public const int HERO = 100500;
}
