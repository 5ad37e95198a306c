/*
 * Requests alliance screen data from Alliance.do and parses the reply into SIM_Alliance. The
 * parameterless callDelegate passes -1, which leaves the form empty, and any id of zero or more is
 * added as "alliance_id". Parse first reads the nested "resource" dictionary through
 * ServerUtility.Parse_SIM_ResourceData. It then copies every scalar field by a key of the same
 * name; all keys are required, so a missing one throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/********************************
* 同盟画面
********************************/
public class SimAlliance
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimAlliance.callDelegate(isTerminator, dlgt, -1);
	}

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
	                                            int alliance_id)
	{
		string url = ServerComWork.stBaseURL + "Alliance.do";

		WWWForm wwwForm = new WWWForm();

		// Zero counts as a real id and is added; only negatives are dropped, e.g. the -1 from the
		// parameterless overload.
		if( alliance_id >= 0 )
			wwwForm.AddField("alliance_id", alliance_id);

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm,ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimAlliance, isTerminator);

		return ret;
	}

}

public class SIM_Alliance
{
	public	SIM_ResourceData resource;	// リソースデータ
	public	string			name;		// 名前
	public	int				alliance_id;	// ID
	public	int				leader_user_id;	// 団長 ID （デバッグ用）
	public	string			leader_name;// 団長名
	public	int				level;		// レベル
	public	int				member_num;	// 現在の人数
	public	int				member_max;	// 人数上限
	public	int				exp_bonus_m100;	// 同盟内クエストで得られるEXPのボーナス（％）
	public	int				material_bonus_m100;	// 同盟内で合成・合金する時、素材が戻ってくる確率（％）
	public	long			 donation_now;	// 現在の寄付進行度(同盟レベルアップしてるので niext - now する必要はない）
	public	long			 donation_next;	// 次のレベルに必要な寄付金
	public	long			 score;			// 総合得点
	public	int				rank;		// 順位
	public	string			comment;	// コメント
	public	int				is_recruit;	// 募集中フラグ
	public	int				is_my_alliance;	// 自分のかどうか
	public	int				master_alliance_id;	// 親の ID (0 or -1なら独立）
	public	string			master_alliance_name;// 親の名前
	/// <summary>
	/// state, state_2 and bbs_state each pair with their own state, button and dialog messages,
	/// read from keys with the same prefix.
	/// </summary>
	public	int	state;					// ボタンとメッセージ
	public	string		state_msg;	// メッセージ
	public	string		button_msg; // ボタン
	public	string		dialog_msg;	// ダイアログメッセージ
	public	int			join_req_alliance_id;	// 加盟希望を出した相手のアライアンスID

	// 親から
	public	int	slave_num;	// 子供の同盟	の数
	public	int	slave_member_num;
	public	int	state_2;					// ボタンとメッセージ
	public	string		state_2_msg;	// メッセージ
	public	string		button_2_msg; // ボタン
	public	string		dialog_2_msg;	// ダイアログメッセージ

	// 同盟の国
	public	int		nation;
	public	string	nation_message;

	// BBS用
	public	int	bbs_state;					// ボタンとメッセージ
	public	string		bbs_state_msg;	// メッセージ
	public	string		bbs_button_msg; // ボタン
	public	string		bbs_dialog_msg;	// ダイアログメッセージ
}

public class SimAllianceResponse : CIResponse
{
	/// <summary>
	/// Replaced with a new SIM_Alliance on every Parse, and null before the first one.
	/// </summary>
	public SIM_Alliance data;
	public SimAllianceResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_Alliance();
		Dictionary<string, object> _d_resource;
		// "resource" must be a nested dictionary; a missing key or another type throws before any
		// other field is set.
		_d_resource = (Dictionary<string, object>) dict["resource"];
		ServerUtility.Parse_SIM_ResourceData(_d_resource, out data.resource);
		// Convert.ToString turns a null reply value into an empty string, so every string field
		// here is non-null after a successful Parse.
		data.name = Convert.ToString(dict["name"]);
		data.alliance_id = Convert.ToInt32(dict["alliance_id"]);
		data.leader_user_id = Convert.ToInt32(dict["leader_user_id"]);
		data.leader_name =Convert.ToString(dict["leader_name"]);
		data.level =Convert.ToInt32(dict["level"]);
		data.member_num =Convert.ToInt32(dict["member_num"]);
		data.member_max =Convert.ToInt32(dict["member_max"]);
		data.exp_bonus_m100 =Convert.ToInt32(dict["exp_bonus_m100"]);
		data.material_bonus_m100 =Convert.ToInt32(dict["material_bonus_m100"]);
		// Donation totals and score are read as Int64 so values past int range fit;
		// Convert.ToInt32 on the other fields throws OverflowException for such values.
		data.donation_now =Convert.ToInt64(dict["donation_now"]);
		data.donation_next =Convert.ToInt64(dict["donation_next"]);
		data.score = Convert.ToInt64(dict["score"]);
		data.rank =Convert.ToInt32(dict["rank"]);
		data.comment =Convert.ToString(dict["comment"]);
		data.is_recruit =Convert.ToInt32(dict["is_recruit"]);
		// is_recruit and is_my_alliance stay as the ints sent, not bools.
		data.is_my_alliance =Convert.ToInt32(dict["is_my_alliance"]);
		data.master_alliance_id =Convert.ToInt32(dict["master_alliance_id"]);
		data.master_alliance_name =Convert.ToString(dict["master_alliance_name"]);
		data.state =Convert.ToInt32(dict["state"]);
		data.state_msg =Convert.ToString(dict["state_msg"]);
		data.button_msg =Convert.ToString(dict["button_msg"]);
		data.dialog_msg =Convert.ToString(dict["dialog_msg"]);
		data.state_2 =Convert.ToInt32(dict["state_2"]);
		data.state_2_msg =Convert.ToString(dict["state_2_msg"]);
		data.button_2_msg =Convert.ToString(dict["button_2_msg"]);
		data.dialog_2_msg =Convert.ToString(dict["dialog_2_msg"]);
		data.join_req_alliance_id = Convert.ToInt32(dict["join_req_alliance_id"]);
		data.slave_num = Convert.ToInt32(dict["slave_num"]);
		data.slave_member_num = Convert.ToInt32(dict["slave_member_num"]);

		// 同盟の国
		data.nation = Convert.ToInt32(dict["nation"]);
		data.nation_message = Convert.ToString(dict["nation_message"]);
	
		// BBS用ステータス
		data.bbs_state =Convert.ToInt32(dict["bbs_state"]);
		// The BBS group is read last, after nation, and each of its three messages pairs with
		// bbs_state.
		data.bbs_state_msg =Convert.ToString(dict["bbs_state_msg"]);
		data.bbs_button_msg =Convert.ToString(dict["bbs_button_msg"]);
		data.bbs_dialog_msg =Convert.ToString(dict["bbs_dialog_msg"]);
	}
}
