using UnityEngine;

//エピローグイベントに使用するSimクラス
public class SIM_EpiloguePlay
{
	//ファイルタイプ.
	public int type;

	//同盟名.
	public string alliance_name = string.Empty;

	//盟主名
	public string leader_name = string.Empty;

	//副盟主名
	public string sub_leader_name = string.Empty;

	//同盟メンバー名一覧.
	public string[] member_names;
}
