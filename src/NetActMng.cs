/*
 * Declares private P/Invoke bindings to the native "NetAct" plugin and exposes each one as a
 * public static wrapper. Through these wrappers callers create or join a room, exchange raw data
 * and chat, report floor, item, death and resurrection events, and leave or abort the session. The
 * class holds no session state apart from UserMax, because that state lives in the plugin. It also
 * enforces no call order: running Init, calling Exec repeatedly, polling the Is* checks, and
 * calling TermRequest, then IsTerm, then TermFinish are all left to callers. Most wrappers pass
 * their arguments straight through. The bool wrappers turn any non-zero native int into true,
 * SendData turns true into -1, and ReciveChatString takes both buffer lengths from its arrays.
 */
using System;
using System.Runtime.InteropServices; // DllImportAttributeを使うのに必要

//NetActプラグインを使用し、N-Actのメッセージを送受信する。

public class NetActMng
{
	/// <summary>
	/// A plain public static field, not const or readonly, so any code can change it at run time;
	/// nothing in this class reads it.
	/// </summary>
	static public int UserMax = 4;						//ローカルに保持するユーザー数

	/// <summary>
	/// Sequential layout marshals the fields in declaration order, so the order, count and types
	/// here must match the native struct that NETACT_Init receives by reference. With Ansi, each
	/// string field goes across as a pointer to a single-byte, null-terminated copy rather than
	/// inline characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]	// パラメータを構造体化
	public struct InitParam{
		/// <summary>
		/// SPE_BOOL has an int underlying type, so this field marshals as a 4-byte int and TRUE
		/// arrives natively as -1, not 1.
		/// </summary>
		public SPE_BOOL m_CreateRoom;					// TRUE…部屋を作る FALSE…JOINのみ

		/// <summary>
		/// Same 4-byte SPE_BOOL encoding as m_CreateRoom; m_DebugConsoleFlag below uses it too.
		/// </summary>
		public SPE_BOOL m_UseCryptFlag;					// 暗号化を行うかのフラグ※コンパイルスイッチで動作が違う
		public SPE_BOOL m_DebugConsoleFlag;				// ログ出力を登録するかのフラグ

		public int m_world_id;							// ユーザーのワールド番号
		public int m_userId;							// ユーザーID
		/// <summary>
		/// Marshaled as a pointer to an ANSI string, unlike the fixed inline buffer that UserData
		/// uses for its name, so this field has no length cap on the managed side.
		/// </summary>
		public string m_user_name;						// ユーザー名
		public int m_job_id;							// ユーザーのJOB
		public int m_level;								// ユーザーのレベル

		/// <summary>
		/// The four SPID and Attr fields are UInt32 and marshal as 4-byte unsigned values, so
		/// managed code can hold values above int.MaxValue in them.
		/// </summary>
		public UInt32 m_distributorSPID;				// 配信サーバのSPID
		public UInt32 m_lobbySPID;						// ロビーのSPID
		public UInt32 m_lobbyAttr;						// ロビーのAttr
		public UInt32 m_roomSPID;						// 部屋を作った時のSPID

		/// <summary>
		/// Like the other string fields, this goes across as a pointer. A null string marshals as a
		/// null pointer, and an empty one as a pointer to a lone terminator.
		/// </summary>
		public string m_roomPasswd;						// 部屋のパスワード文字列
		public int m_room_type;							// 部屋タイプ
		public int m_stage_id;							// ステージID

		/// <summary>
		/// Held as text and handed to the plugin as an ANSI string pointer, so any parsing of the
		/// address happens on the native side.
		/// </summary>
		public string m_ServerIP;						// MagicSchoolサーバーIP
		/// <summary>
		/// UInt16 marshals as 2 bytes and covers ports 0 through 65535.
		/// </summary>
		public UInt16 m_ServerPort;						// MagicSchoolサーバーポート番号
	}

	/// <summary>
	/// Filled in place by GetUserData, which passes the struct by reference along with a user
	/// index. The native side writes into this layout, so the field order and sizes must stay in
	/// step with it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]	// パラメータを構造体化
	public struct UserData{
		public int m_world_id;						// ユーザーのワールド番号
		public int	m_user_id;
		/// <summary>
		/// A signed int, whereas the SPID fields in InitParam are UInt32.
		/// </summary>
		public int	m_user_spid;
		public int m_job_id;							// ユーザーのJOB
		public int m_level;							// ユーザーのレベル
		/// <summary>
		/// ByValTStr embeds a 17-character ANSI array inside the struct instead of a pointer. When
		/// read back, the string stops at the first null, so at most 16 visible characters plus the
		/// terminator fit.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string m_user_name;						// ユーザー名
	};

	//! SPE_BOOLのリザルト
	public enum SPE_BOOL{
		FALSE = 0,
		/// <summary>
		/// -1 has every bit set. SendData uses the same -1 for "all users", and the bool wrappers
		/// treat any non-zero result as true, so they never compare against -1 exactly.
		/// </summary>
		TRUE = -1,
	}

	//! SPD_RESULTのリザルト
	public enum SPD_RESULT
	{
		SPD_SUCCESS	= 0,			//!< 成功。
		/// <summary>
		/// Has no explicit value, so it takes the previous value plus one and equals 1.
		/// </summary>
		SPD_CLOSED				,	//!< 部屋が締め切られている。
		/// <summary>
		/// The explicit values leave gaps, so 2, 4 and 6 through 15 have no name. An int cast to
		/// this enum can still hold them and match no member.
		/// </summary>
		SPD_MAX_USERS			= 3,//!< 満室。
		SPD_WRONG_PASSWORD		= 5,//!< パスワードが間違っています。
		SPD_ROOM_NOT_FOUND		= 16,//!< 部屋が見つからなかった。
	};

	// ゲーム固有のリザルトコード(戻り値の種類のenum)
	public enum NET_ACT_RESURRECT
	{
		/// <summary>
		/// Every value after NONE is implicit (OK 1, ERROR_ALREADY 2, up to ERROR_ETC 6), so
		/// inserting or reordering a member renumbers all the members after it.
		/// </summary>
		NONE = 0,
		OK,
		ERROR_ALREADY,	// 既に蘇生済み
		ERROR_EXIT,		// 出口に移動済み
		ERROR_NO_WK,	// 蘇生アイテム所持数が０
		ERROR_NO_TGT,	// そんなキーはいねぇよ
		ERROR_ETC,		// そのほかのエラー
	};
	
	// プラグイン名
	const string pluginsName = "NetAct";

	//NetAct初期化。
	[DllImport(pluginsName, EntryPoint = "NETACT_Init",CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_Init(ref InitParam param );

	//NetActの実行。所在MAX4ユーザー分行います
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_Exec();

	//N-Actの起動に成功したらTRUE。
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsBoot();

	//自分をルームから抜けさせるよう要求します。切断する場合は④を使ってください
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_TermReq();

	//切断要求が完了したらTRUE
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsTerm();

	//切断を完了させます。
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_TermFinish();
	
	//! 送信データ用バッファをセットする
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_SendData(byte[] data, ushort size, int sendAllUser);

	//! 受信をする
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_RecvData(ref ushort uOutSize, byte[] data, ushort size);
	
	//! 在室人数を取得する
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_GetUserNum();

	//! 自分の番号を取得する
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_GetPlayerNo();

	//! ナックプレイ中か
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsActPlay();

	//! ゲームを開始させる
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_GameStart();

	//! ゲーム開始しているか
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsGameStart();
	
	//! ログ文字列の取得
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void Debug_GetLogString(byte[] mes, int size);

	//! プレイヤーが抜けたかどうか
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsPlayerLeave(int iNo);

	//! ping 投げる
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_Ping();

	//! Abort 要求
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_Abort();

	//! Abort したか
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsAbort();

	//! 全階層クリア
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_AllClear();

	//! 階層クリア
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_SetFloorClear(int floorNo);

	//! 階層出口
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_SetFloorExit();

	//! 持ってるユーザーデータを取得する
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_GetUserData(ref UserData data, int iNo);

	//! 部屋から自分を退出させる
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_LeaveRoom();
	
	//! 部屋解散したか
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsDissolutionRoom();

	//! setup コールバック登録
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate string ChatMesNoCallBack( int iMsgNo ) ;
	
	//! 作成結果
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsResultCreateCheck();
	
	//! 部屋に入れたか
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsResultJoinCheck();
	
	//! 配信先に入れたか
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsResultDispatchCheck();

	//! 作成参加の結果を取得
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_GetResultCreateOrJoinCheck();


	//! 作成参加の名前更新
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_IsUpdateRoom();

	//! 作成参加の名前更新
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_ClearUpdateRoom();

	//! 宝箱を開けてアイテムゲット
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_GetTreasureBox(int treasureId, int floorNo, int floorIdx);

	//! 蘇生チェック
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_SetResurrection(int target_world_id, int target_user_id, int method);
	
	//! 蘇生やりとり受け取り
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_RecvResurrection();

	//! 死んだよメッセージ
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_SetPlayerDead();

	//! アイテム使用
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_UsetItem(int item_id);
	
	//！ 文字列チャット送信
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_SendChatString(string mes);
	
	//！ 文章番号チャット送信
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static void NETACT_SendChatMsgNo(string name, int iNo);
	
	//！ 文字列チャット受信
	[DllImport(pluginsName, CallingConvention = CallingConvention.Cdecl)]
	extern static int NETACT_ReciveChatString(string[] chatMsg, int ChatMsgSize, byte[] mes, int size);
	
	//! 部屋情報が更新された
	public static bool IsUpdateRoom(){	return NETACT_IsUpdateRoom()!=0?true:false;}
	//! 部屋情報を変数に取り込む
	public static void ClearUpdateRoom(){	NETACT_ClearUpdateRoom();	}

	//! 宝箱を開けてアイテムゲットリクエスト
	public static void GetTreasureBox(int treasureId, int floorNo, int floorIdx){ NETACT_GetTreasureBox(treasureId, floorNo, floorIdx); }

	//! 変数に取り込んだ結果を取得する
	public static int GetResultCreateOrJoinCheck(){ return NETACT_GetResultCreateOrJoinCheck(); }

	//! 作成結果
	public static bool IsResultCreateCheck(){ return NETACT_IsResultCreateCheck()!=0?true:false;}
	//! 部屋参加結果
	public static bool IsResultJoinCheck(){ return NETACT_IsResultJoinCheck()!=0?true:false;}
	//! 配信先参加結果
	public static bool IsResultDispatchCheck(){ return NETACT_IsResultDispatchCheck()!=0?true:false;}
	
	//! ユーザーデータの取得
	public static void GetUserData( ref UserData data, int iNo ){NETACT_GetUserData( ref data, iNo );}
	//! N-Actの初期化
	public static int Init(ref InitParam param ){ return NETACT_Init( ref param ); }

	//! N-Actの実行。所在MAX4ユーザー分行います
	public static void Exec(){	NETACT_Exec();}

	//! N-Actの起動に成功したかどうか
	public static bool IsBoot(){return NETACT_IsBoot()!=0?true:false;}

	//! 自分をルームから抜けさせるよう要求します。切断する場合は④を使ってください
	public static void TermRequest(){	NETACT_TermReq();	}

	//! 切断要求が完了したかどうか
	public static bool IsTerm(){	return NETACT_IsTerm()!=0?true:false;	}

	//! 切断を完了させます。
	public static void TermFinish(){	NETACT_TermFinish();	}

	//! ナックプレイ中か
	public static bool IsActPlay(){ return NETACT_IsActPlay()!=0?true:false;}

	//! データを送る
	public static void SendData( byte[] data, ushort size, bool sendAllUser ){ NETACT_SendData(data,size,sendAllUser==true?-1:0);}

	//! データを受け取る
	public static int RecvData( ref ushort uOutSize, byte[] data, ushort size ){ return NETACT_RecvData(ref uOutSize, data,size);}

	//! 在室数を取得する
	public static int GetUserNum(){ return NETACT_GetUserNum();}

	//! 自分の番号を取得する
	public static int GetPlayerNo(){
		// Asks the plugin whether it has booted before asking for the player number.
		if( IsBoot() == false ){
			// Before boot this returns 0 without calling the plugin, which is the same value a
			// booted session reports for player number 0.
			return 0;
		}
		// Once booted, the plugin's number is returned unchanged.
		return NETACT_GetPlayerNo();
	}

	//! ゲームを開始させる
	public static void GameStart(){	NETACT_GameStart();}
	
	//! ゲーム開始しているか
	public static bool IsGameStart(){	return NETACT_IsGameStart()!=0?true:false;}

	//! ログ文字列の取得
	public static void GetLogString(byte[] mes, int size){ Debug_GetLogString(mes,size);}
	//! プレイヤーが抜けたかどうか
	public static bool IsPlayerLeave(int iNo){ return NETACT_IsPlayerLeave(iNo)!=0?true:false;}
	//! ping 投げて
	public static void Ping(){ NETACT_Ping(); }
	//! Abort 要求
	public static void Abort(){ NETACT_Abort(); }
	//! Abortしたか
	public static bool IsAbort(){ return NETACT_IsAbort()!=0?true:false;}

	//! 全階層クリアメッセージ
	public static void AllClear(){ NETACT_AllClear(); }

	//! 階層クリアメッセージ
	public static void SetFloorClear(int floorNo){ NETACT_SetFloorClear(floorNo); }

	//! 階層出口到達
	public static void SetFloorExit(){ NETACT_SetFloorExit(); }

	//! 部屋から退出させる
	public static void LeaveRoom(){ NETACT_LeaveRoom(); }


	//! 死んだよメッセージ
	public static void SetPlayerDead(){ NETACT_SetPlayerDead(); }

	//! 部屋解散したか
	public static bool IsDissolutionRoom(){ return NETACT_IsDissolutionRoom()!=0?true:false;}

	//! 蘇生メッセージ
	public static void SetResurrection(int target_world_id, int target_user_id, int method){ NETACT_SetResurrection(target_world_id,target_user_id,method); }

	//! 蘇生やりとり受け取り
	public static int RecvResurrection() { return NETACT_RecvResurrection(); }

	//! アイテム使用
	public static void UsetItem(int item_id){ NETACT_UsetItem(item_id); }
	
	//! 文字列チャット送信
	public static void SendChatString(string mes){NETACT_SendChatString(mes);}
	
	//! 文章番号チャット送信
	public static void SendChatMesNo(string name, int iNo){NETACT_SendChatMsgNo(name,iNo);}
	
	//! 文字列チャット受信
	public static int ReciveChatString(string[] chatMsg, byte[] mes){return NETACT_ReciveChatString(chatMsg, chatMsg.Length, mes, mes.Length);}
}
