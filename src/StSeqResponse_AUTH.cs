using UnityEngine;

/// <summary>
/// The defaults treat the caller as a new user with no id (user_id -1) until the reply overwrites
/// them.
/// </summary>
public class StSeq_AUTH
{
	/// <summary>
	/// 既にユーザ名が登録されているか
    /// </summary>
	public int	exist_user_name;
	
	/// <summary>
    /// SIM＿API用FQDN
	/// </summary>
	public string	sim_fqdn = string.Empty;
	
	/// <summary>
    /// ACT＿API用FQDN
	/// </summary>
	public string	act_fqdn = string.Empty;
	
	/// <summary>
    /// ACT＿API用PORT
	/// </summary>
	public string	act_port = string.Empty;
	
	/// <summary>
    /// 初回遊戯か
	/// </summary>
	public int		is_new_user = 1;
	
	/// <summary>
    /// ユーザID
    /// </summary>
	public int		user_id = -1;
}

public class StSeqResponse_AUTH : CIResponse
{
	public StSeq_AUTH m_data;
	
	public StSeqResponse_AUTH() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		m_data = new StSeq_AUTH();
	}
}
