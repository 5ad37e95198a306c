/*
 * Abstract base for menu requests; subclasses expose their parsed member menu through GetMenuData.
 */
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// メンバーメニュー情報取得の基底
	/// </summary>
	public abstract class CNetMemberMenuRequest : Shop.INetAccessRequest
	{
		public abstract SIM_AllianceMemberMenu GetMenuData();
	}
}
