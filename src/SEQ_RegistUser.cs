/*
 * Carries a single user ID, which stays -1 until assigned.
 */
using UnityEngine;

public class SEQ_RegistUser {
	public int		user_id = -1;					// ユーザID
}
