/*
 * Abstract base that stores the target member's user id for subclasses to send.
 */
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// メンバーに対する操作要求の基底
	/// </summary>
	public abstract class CNetMemberExeRequest : Shop.INetAccessRequest
	{
		//
		protected int m_user_id;

		public void Init(int user_id)
		{
			m_user_id = user_id;
		}
	}
}
