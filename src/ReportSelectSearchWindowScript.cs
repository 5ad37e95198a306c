/*
 * Shows the attacker's and defender's player, alliance and location names from one report, and
 * records which of them the user tapped as the search target. SetInitData fills the labels and
 * picks the prompt text by mode. Each tap handler tries to set SelectStatus, but the status only
 * changes while it is still NONE. The first tap after Awake therefore decides the result, and
 * callers read it through SelectStatus.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ReportSelectSearchWindowScript : PoleGenericWindowScript 
{
    public enum SELECT_STATUS 
    {
        NONE = 0,                   // 初期化値
        ATTACK_PLAYER = 1,          // 攻撃者プレイヤー名
        ATTACK_LOCATION = 2,        // 攻撃者座標
        DEFENSE_PLAYER = 3,         // 防衛者プレイヤー名
        DEFENSE_LOCATION = 4,        // 防衛者座標
    }

    /// <summary>
    /// Reset to NONE in Awake; it holds the first tapped choice after that.
    /// </summary>
    protected ReportSelectSearchWindowScript.SELECT_STATUS m_SelectStatus = SELECT_STATUS.NONE;

    public SimpleSpriteSystemFont m_AttackPlayerName;   // 攻撃者プレイヤー名
    public SimpleSpriteSystemFont m_AttackAllianceName; // 攻撃者同盟名
    public SimpleSpriteSystemFont m_AttackLocation;     // 攻撃者場所名（検索場所）
    public SimpleSpriteSystemFont m_DefensePlayerName;  // 防衛者プレイヤー名    
    public SimpleSpriteSystemFont m_DefenseAllianceName; // 防衛者同盟名
    public SimpleSpriteSystemFont m_DefenseLocation;     // 防衛者場所名（検索場所）
    public SpriteText m_Text;

    private SIM_ReportList.SIM_Report m_SimReport = null;   

    // プロパティ
    public SELECT_STATUS SelectStatus { get { return m_SelectStatus; } }
	
    // セレクトステータスの初期化
    public override  void Awake()
    {
        // Reset before base.Awake runs, so a reused window starts with no selection.
        m_SelectStatus = SELECT_STATUS.NONE;
        base.Awake();
    }

    // 初期化　選択用ウインドウのウインドウデータを取得
    public void SetInitData(SIM_ReportList.SIM_Report data  , ReportNS.CNetUserListRequest.MODE mode)
    {
        m_SimReport = data;

        SIM_ReportList.SIM_Report.SIM_Battle battle = m_SimReport.battle;

        m_AttackPlayerName.m_Text = battle.attack.user_name;
        // Assigning m_Text alone does not show it; each label needs SetText to be called
        // afterwards.
        m_AttackPlayerName.SetText();
        m_AttackAllianceName.m_Text = battle.attack.alliance_name;
        m_AttackAllianceName.SetText();
        m_AttackLocation.m_Text = battle.attack.field_name;
        m_AttackLocation.SetText();

        m_DefensePlayerName.m_Text = battle.defense.user_name;
        m_DefensePlayerName.SetText();
        m_DefenseAllianceName.m_Text = battle.defense.alliance_name;
        m_DefenseAllianceName.SetText();
        m_DefenseLocation.m_Text = battle.defense.field_name;
        m_DefenseLocation.SetText();

        //mode が　アライアンス　か パーソナルかで取得文を変更　
        ushort messageid = (mode == ReportNS.CNetUserListRequest.MODE.ALLIANCE) ? (ushort)2166 : (ushort)2167;
        // ALLIANCE mode uses prompt 2166 and every other mode uses 2167.
        m_Text.Text = MLTable.GetString(messageid);

    }

    // ステータスが未処理の時だけ、ステータス更新
    private void SetStatus(ReportSelectSearchWindowScript.SELECT_STATUS status)
    {
        // Only the first tap counts; later taps are ignored until Awake resets the status to NONE.
        if (m_SelectStatus == SELECT_STATUS.NONE) m_SelectStatus = status;
    }

    private void TapAttackPlayer() 
    {
        SetStatus(SELECT_STATUS.ATTACK_PLAYER);
    }

    private void TapAttackLocation()
    {
        SetStatus(SELECT_STATUS.ATTACK_LOCATION);
    }

    private void TapDefensePlayer()
    {
        SetStatus(SELECT_STATUS.DEFENSE_PLAYER);
    }

    private void TapDefenseLocation()
    {
        SetStatus(SELECT_STATUS.DEFENSE_LOCATION);
    }
}
