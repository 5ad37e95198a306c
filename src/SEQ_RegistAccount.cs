/*
 * Plain record of server hosts, port, user ID, serial ID and mail address; user_id starts at -1
 * and each string starts empty.
 */
using UnityEngine;

public class SEQ_RegistAccount {
	public string	sim_fqdn = string.Empty;		// サーバ(SIM)のFQDN
	public string	act_fqdn = string.Empty;
	public string	act_port = string.Empty;
	public int		user_id = -1;					// ユーザID
	public string	serial_id = string.Empty;		// シリアルID
	public string	mail_address = string.Empty;	// メールアドレス
}
