using UnityEngine;

/// <summary>
/// Terms-display state. policy is created in the constructor, so it is never null before it is
/// filled.
/// </summary>
public class StSeq_SHOW_POLICY
{
	/// <summary>
	/// 規約に関する表示を制御するためのフラグ
    /// </summary>
	public int	show_flg;
	
	/// <summary>
    /// チュートリアル中の利用規約確認をスキップし、title へ遷移させているかを示すフラグ
	/// </summary>
	public int	is_starting;

    public class Policy
    {
        /// <summary>
        /// 規約のバージョン
        /// </summary>
	    public string ver = string.Empty;

        /// <summary>
        /// 規約のアップデート日時
        /// </summary>
	    public string last_update_str = string.Empty;

        /// <summary>
        /// 規約の本文
        /// </summary>
	    public string content = string.Empty;
    }

    public Policy	policy;

	/// <summary>
	/// スキップ可能な処理でスキップ時に表示する通知
    /// </summary>
	public string	message = string.Empty;

	/// <summary>
	/// 招待URL
	/// </summary>
	public string	invite_url = string.Empty;

    public StSeq_SHOW_POLICY()
	{
		policy = new Policy();
	}
}

/// <summary>
/// The constructor presets success and an empty StSeq_SHOW_POLICY, so readers never see a null
/// m_data.
/// </summary>
public class StSeqResponse_SHOW_POLICY : CIResponse
{
	public StSeq_SHOW_POLICY m_data;
		
	public StSeqResponse_SHOW_POLICY() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		m_data = new StSeq_SHOW_POLICY();
	}
}
