/// <summary>
/// ユーザー情報
/// </summary>
public class ActUserGlobal
{
	/// <summary>
	/// 試着モデルのパラメータ
	/// </summary>
	public class TrialModelParam
	{
	}
}
