/*
 * Search window for reports, filtered by player name and by map coordinates. Its properties wrap
 * toggle buttons, whose ON or OFF state is looked up by name, and the text fields. Start registers
 * commit handlers that normalize the coordinate fields, picks the labels according to Mode, and
 * then syncs each section's label and blocking collider. Mode is read in Start, so it must be set
 * before Start runs. The tap handlers re-sync a section, and TapSearch passes control to the base
 * TapOK.
 */
using UnityEngine;
using System.Linq;

[AddComponentMenu("")]
public class ReportSearchWindowScript : PoleGenericWindowScript 
{
    public SpriteText m_TxtPlayerEnable;
    public UIStateToggleBtn m_BtnPlayerEnable;
    public UIStateToggleBtn m_BtnAttack;
    public UIStateToggleBtn m_BtnDefense;
    public SystemTextFieldScript m_PlayerName;  // プレイヤー名フィールド
    /// <summary>
    /// Turned on while name search is off, presumably so it covers the field.
    /// </summary>
    public UIButton m_BtnPlayerCollision;   // プレイヤー名フィールドキャンセルコライダー

    public SpriteText m_TxtLocationEnable;
    public UIStateToggleBtn m_BtnLocationEnable;
    public UITextField m_LocationX;   // 座標フィールドX
    public UITextField m_LocationY;   // 座標フィールドY
    public UIButton m_BtnLocationCollision; // 座標フィールドキャンセルコライダー

    public SpriteText m_TxtTitle; // 検索場所タイトル
    public SpriteText m_TxtAttack;        // 攻撃ラベル
    public SpriteText m_TxtDefense;       // 防衛ラベル

    #region プロパティ

    //検索種類
    public ReportNS.CNetUserListRequest.MODE Mode { get; set; }

    // 「名前で検索ON」ボタンのON/OFF状態プロパティ
    public bool EnablePlayer
    {
        // Counts as ON only when the current state index equals the index of the state named "ON".
        get { return m_BtnPlayerEnable.StateNum == m_BtnPlayerEnable.GetStateIndex("ON"); }
        set { m_BtnPlayerEnable.SetToggleState(value? m_BtnPlayerEnable.GetStateIndex("ON") : m_BtnPlayerEnable.GetStateIndex("OFF")); }
    }

    // 「場所で検索ON」ボタンのON/OFF状態プロパティ
    public bool EnableLocation
    {
        get { return m_BtnLocationEnable.StateNum == m_BtnLocationEnable.GetStateIndex("ON"); }
        set { m_BtnLocationEnable.SetToggleState(value ? m_BtnLocationEnable.GetStateIndex("ON") : m_BtnLocationEnable.GetStateIndex("OFF")); }
    }

    // 攻撃ボタンのON/OFFプロパティ
    public bool Attack
    {
        get { return m_BtnAttack.StateNum == m_BtnAttack.GetStateIndex("ON"); }
        set { m_BtnAttack.SetToggleState(value ? m_BtnAttack.GetStateIndex("ON") : m_BtnAttack.GetStateIndex("OFF")); }
    }

    // 防衛ボタンのON/OFFプロパティ
    public bool Defense
    {
        get { return m_BtnDefense.StateNum == m_BtnDefense.GetStateIndex("ON"); }
        set { m_BtnDefense.SetToggleState(value ? m_BtnDefense.GetStateIndex("ON") : m_BtnDefense.GetStateIndex("OFF")); }
    }

    // 名前テキストフィールドの値プロパティ
    public string PlayerName
    {
        get  { return m_PlayerName.Text; }
        set  { m_PlayerName.Text = value; } 
    }

    // 座標フィールドXの値プロパティ
    public int LocationX
    {
        // Convert.ToInt32 throws on non-numeric text, unlike GetCoord; fields normalized by the
        // commit handlers always hold digits.
        get { return System.Convert.ToInt32(m_LocationX.Text); }
        set { m_LocationX.Text = value.ToString(); }
    }

    // 座標フィールドYの値プロパティ
    public int LocationY
    {
        get { return System.Convert.ToInt32(m_LocationY.Text); }
        set { m_LocationY.Text = value.ToString(); }
    }

    #endregion プロパティ

    #region 座標入力

	private int GetCoord(UITextField textfield)
	{
		string str = textfield.Text;
		int number;
		// Text that is not an integer, including one that overflows int, becomes 0: "abc" gives 0
		// and "9999999999" gives 0, while "123456" gives 99999 and "-200000" gives -99999.
		if (!int.TryParse(str, out number))
		{
			number = 0;
		}
		number = Mathf.Min(99999, number);
		number = Mathf.Max(-99999, number);
		return number;
	}

	private void EZKeyboardCommitDelegateX(IKeyFocusable control)
	{
		int numX = GetCoord(m_LocationX);
		// Writes the clamped value back so the field always shows the number the getters will
		// read.
		m_LocationX.Text = numX.ToString();
	}

	private void EZKeyboardCommitDelegateY(IKeyFocusable control)
	{
		int numX = GetCoord(m_LocationY);
		m_LocationY.Text = numX.ToString();
	}
    #endregion 座標入力

    #region ゲームオブジェクトイベント関数

	void Start () 
    {	
		m_LocationX.SetCommitDelegate(EZKeyboardCommitDelegateX);
		m_LocationY.SetCommitDelegate(EZKeyboardCommitDelegateY);

        // ALLIANCE mode uses one set of title and attack/defense labels; every other mode uses the
        // second set.
        if (Mode == ReportNS.CNetUserListRequest.MODE.ALLIANCE)
        {
            m_TxtTitle.Text = MLTable.GetString((ushort)2168);
            m_TxtAttack.Text = MLTable.GetString((ushort)2171);
            m_TxtDefense.Text = MLTable.GetString((ushort)2170);
        }
        else
        {
            m_TxtTitle.Text = MLTable.GetString((ushort)2169);
            m_TxtAttack.Text = MLTable.GetString((ushort)2173);
            m_TxtDefense.Text = MLTable.GetString((ushort)2172);
        }

        // Runs after the labels are set, so both sections match their initial toggle states.
        UpdatePlayerEnable();
        UpdateLocationEnable();
	}

    // プレイヤー名フィールドのON/OFF性の更新
    void UpdatePlayerEnable() 
    {
        var enable = EnablePlayer;
        m_BtnPlayerCollision.gameObject.SetActive(!enable);
        var textid = enable ? (ushort)1232 : (ushort)1233;
        m_TxtPlayerEnable.Text = MLTable.GetString(textid);
    }

    // 座標フィールドのON/OFF性の更新
    void UpdateLocationEnable()
    {
        var enable = EnableLocation;
        m_BtnLocationCollision.gameObject.SetActive(!enable);
        // Text 1234 is shown when location search is on and 1235 when it is off.
        var textid = enable ? (ushort)1234 : (ushort)1235;
        m_TxtLocationEnable.Text = MLTable.GetString(textid);
    }

    #endregion ゲームオブジェクトイベント関数

    #region 入力イベント

	/// <summary>
	/// Re-reads the toggle and refreshes the label and the collider overlay.
	/// </summary>
	private void TapPlayerEnable()
	{
        UpdatePlayerEnable();
	}

    private void TapLocationEnable()
    {
        UpdateLocationEnable();
    }

    void TapSearch() 
    {
        // Searching is the base window's OK action.
        TapOK(); 
    }
    #endregion
}
