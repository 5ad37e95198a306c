using UnityEngine;
using System.Linq; // ToArray使用

/// <summary>
/// 初心者ヘルプ・アライアンス
/// (BBS関連)
/// </summary>
[AddComponentMenu("")]
public static class AllianceJoinBBSContextScript
{
	/// <summary>
	/// This static holds one thread shared across the process.
	/// </summary>
	public static SIM_AllianceJoinBbs.Thread s_Thread;
}
