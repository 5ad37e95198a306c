using UnityEngine;

/// <summary>
/// アライアンス国の変更レスポンス.
/// </summary>
public class SimAllianceNationRegistResponse : CIResponse
{
	/// <summary>
	/// 初期化.
	/// </summary>
	public SimAllianceNationRegistResponse()
	{
		// Starts with code 0 and an empty error until a response is set.
		res_code = 0;
		error = string.Empty;
	}
}
