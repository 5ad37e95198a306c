/*
 * Drives a NetActMng network session for a multiplayer room: entering or creating the room,
 * watching its members, starting the sortie, and exchanging keyword chat. Update pumps
 * NetActMng.Exec every frame and, while chat is active, decodes incoming messages.
 * CoRequestAccessRoom, CoRequestSortie and CoSortie share the single isTimeout flag and stop
 * CoCheckTimeout by name, so running them at the same time would let one reset or cancel the
 * other's timer. CoCheckRoom stores the member, sortie and dismissal callbacks that the later
 * steps invoke, so it must run before a sortie begins.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;

[AddComponentMenu("Scripts/ActUI/UseNetActMng")]
public class ActUIUseNetActMng : MonoBehaviour {

	public delegate void DelegateUpdateRoomMember(int _num_index, string _string_player_name, int _actplay_job_def, int _num_level);
	public delegate void DelegateSortie();
	public delegate void DelegateDismissal(bool _is_error);
	public delegate void DelegateRequestRegulation();
	public delegate void DelegateGetChatMessage(string _string_message);
	public delegate void DelegateAccessRoomSuccess(int _num_stage_id);
	public delegate void DelegateAccessRoomError(bool _is_fatal, string _string_error_message);
	protected delegate bool DelegateCheckAccessRoom();

	/// <summary>
	/// The delay after which CoCheckTimeout sets isTimeout.
	/// </summary>
	public const float SECONDS_TIMEOUT = 30.0f;

	protected bool isTimeout = false;

	/// <summary>
	/// Last user ID seen for each slot. CoCheckRoom resets every slot to -1, so the first
	/// UpdateRoom reports each slot whose ID differs from -1.
	/// </summary>
	protected int[] numUserID = new int[ NetActMng.UserMax ];

	/// <summary>
	/// The chat buffers are allocated by ChatStart and cleared by ChatStop.
	/// </summary>
	protected byte[] buffGetChat;
	protected string[] stringChatKeywordList;
	protected ushort[] numChatTextID;

	protected DelegateUpdateRoomMember delegateUpdateRoomMember;
	protected DelegateSortie delegateSortie;
	protected DelegateDismissal delegateDismissal;
	protected DelegateRequestRegulation delegateRequestRegulation;
	protected DelegateGetChatMessage delegateGetChatMessageID;

	void Update(){
		if( NetActMng.IsBoot() ){
			NetActMng.Exec();

			if( delegateGetChatMessageID != null ){
				// The keyword list holds the index strings built by ChatStart. The received bytes
				// land in buffGetChat, and the byte count is returned.
				int num_length = NetActMng.ReciveChatString( stringChatKeywordList, buffGetChat );
				if( num_length > 0 ){
					System.Text.UTF8Encoding cls_encoding = new System.Text.UTF8Encoding( true );
					string string_chat = cls_encoding.GetString( buffGetChat, 0, num_length );
					string[] aryBuf = string_chat.Split( '\n' );
					// A message is handled only if it splits into exactly three parts: the sender
					// name first and the keyword index second. Any other shape is dropped.
					if( aryBuf.Length == 3 ){
						int num_stringID_index;
						// The index is checked against numChatTextID, so malformed input is
						// ignored. A valid message produces two lines: the name followed by ">",
						// then the localized keyword text.
						if( int.TryParse( aryBuf[1], out num_stringID_index ) &&
							num_stringID_index >= 0 &&
							num_stringID_index < numChatTextID.Length ){
							delegateGetChatMessageID( aryBuf[0] + ">" );
							delegateGetChatMessageID( MLTable.GetString( numChatTextID[ num_stringID_index ] ) );
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Does nothing unless the session is booted; otherwise it waits frame by frame for IsTerm
	/// before calling TermFinish.
	/// </summary>
	public IEnumerator CoServerDeconnect(){
		if( NetActMng.IsBoot() ){
			NetActMng.LeaveRoom();
			NetActMng.TermRequest();
			while( NetActMng.IsTerm() == false ){
				yield return null;
			}
			NetActMng.TermFinish();
		}
	}

	/// <summary>
	/// Only sets the flag; callers poll it and stop this coroutine by name.
	/// </summary>
	private IEnumerator CoCheckTimeout(){
		yield return new WaitForSeconds( SECONDS_TIMEOUT );
		isTimeout = true;
		yield return null;
	}

	// 非同期で部屋に入場
	public IEnumerator CoRequestAccessRoom( NetActMng.InitParam _init_param, DelegateAccessRoomSuccess _callback_success, DelegateAccessRoomError _callback_error  ){

		// ローディングアイコン表示開始
		IndicatorView.Start();

		// タイムアウト処理スタート
		isTimeout = false;
		// Started by its string name so that StopCoroutine("CoCheckTimeout") can stop it.
		this.StartCoroutine( "CoCheckTimeout" );

		// Stays a failure result unless changed. If Init returns nonzero or an abort is already
		// pending, this value reaches the error path. When userID is 0 or less, the result is
		// forced to success without contacting the server.
		NetActMng.SPD_RESULT enum_result = NetActMng.SPD_RESULT.SPD_ROOM_NOT_FOUND;

		// サーバー通信が許可されている場合
		if( ServerComWork.userID > 0 ){
			// リクエストが中断されていない場合
			if( NetActMng.IsAbort() == false ){
				DelegateCheckAccessRoom delegate_check_access_room;
				// 部屋を作る場合
				if( _init_param.m_CreateRoom == NetActMng.SPE_BOOL.TRUE ){
					// 部屋を作った場合の参照関数を登録
					delegate_check_access_room = new DelegateCheckAccessRoom( NetActMng.IsResultCreateCheck );
				}else{
					// 部屋に入った場合の参照関数を登録
					delegate_check_access_room = new DelegateCheckAccessRoom( NetActMng.IsResultJoinCheck );
				}

				// A return of 0 means the request was accepted; anything else leaves the result as
				// SPD_ROOM_NOT_FOUND.
				int num_result = NetActMng.Init( ref _init_param );
				// リクエスト受付完了
				if( num_result == 0 ){

					// 通信が終わるまで待つ
					while( delegate_check_access_room() != true ){
						// 中断指示が来た場合、取得処理中止
						if( NetActMng.IsAbort() == true ){
							// Breaking on abort or timeout makes the check below skip reading the
							// server result.
							break;
						}
						// タイムアウトが発生した場合、取得処理中止
						if( isTimeout == true ){
							break;
						}
						yield return null;
					}

					// 終了判定で正常終了の場合、入場モードをもとに入場判定の結果を取得する
					if( NetActMng.IsAbort() == false &&
						isTimeout == false ){
						// The result is read only when neither an abort nor a timeout occurred.
						enum_result = (NetActMng.SPD_RESULT)NetActMng.GetResultCreateOrJoinCheck();
					}
				}
			}
		// サーバー通信が不許可の場合
		}else{
			// ゲストとして強制開始
			enum_result = NetActMng.SPD_RESULT.SPD_SUCCESS;
		}

		// タイムアウト
		this.StopCoroutine( "CoCheckTimeout" );

		// ローディングアイコンを消す
		IndicatorView.Stop();

		// 成功した場合は成功イベントを呼び出す
		if( enum_result == NetActMng.SPD_RESULT.SPD_SUCCESS ){
			// Success passes on the stage ID from the init parameters.
			_callback_success( _init_param.m_stage_id );
		// 失敗した場合は失敗イベントを呼び出す
		}else{
			string string_error_message = null;
			bool is_fatal;

			// タイムアウトしている場合
			if( isTimeout == true ){
				// Timeout and abort are reported as fatal; a failure result from the server is
				// not.
				is_fatal = true;
				// 中断理由を受取る
				string_error_message = MLTable.GetString( 645 );
				// 中断している場合
			}else if( NetActMng.IsAbort() == true ){
				is_fatal = true;
				string_error_message = MLTable.GetString( 2747 );
				// リクエストに失敗した場合
			}else{
				is_fatal = false;

				// エラーメッセージを取得
				foreach( AppGlobal.ActErrMsg error_message in AppGlobal.m_act_err_msg ){
					// The loop does not break, so if several entries match, the last one's message
					// is used.
					if( error_message.id == ( int )enum_result ){
						string_error_message = error_message.msg;
					}
				}
				// 想定外エラーが発生した場合
				if( string_error_message == null ){
					// Used when the result ID has no entry in the error table.
					string_error_message = MLTable.GetString( 2747 );
				}
			}
			// 失敗イベントを呼び出す
			_callback_error( is_fatal, string_error_message );
		}
	}

	// ローカルで部屋の状態を参照
	public IEnumerator CoCheckRoom( DelegateUpdateRoomMember _callback_update_member, DelegateSortie _callback_sortie, DelegateDismissal _callback_dismissal ){

		// 状態変化用イベント参照
		delegateUpdateRoomMember = _callback_update_member;
		delegateSortie = _callback_sortie;
		delegateDismissal = _callback_dismissal;

		// UserID を全てリセット
		for( int num_loop = NetActMng.UserMax - 1; num_loop >= 0; num_loop-- ){
			numUserID[ num_loop ] = -1;
		}

		// 状態遷移を監視
		this.StartCoroutine( "CoTimerCheckRoom" );
		// Polls every frame. A game start hands over to CoSortie, and dissolution or abort leaves
		// the room. An update notice refreshes at once and restarts the one-second timer, so the
		// periodic refresh starts a fresh interval.
		while( true ){
			// 出撃確定コマンド受信
			if( NetActMng.IsGameStart() == true ){
				// 非同期処理を停止する
				this.StopCoroutine( "CoTimerCheckRoom" );
				// 出撃コルーチン起動
				this.StartCoroutine( CoSortie() );
				break;
			// 部屋が解散された場合
			}else if( NetActMng.IsDissolutionRoom() == true ||
					NetActMng.IsAbort() == true ){
				// 非同期処理を停止する
				this.StopCoroutine( "CoTimerCheckRoom" );
				// 部屋から退出
				LeaveRoom();
				break;
			// 情報更新通知を受け取った場合
			}else if( NetActMng.IsUpdateRoom() == true ){
				this.StopCoroutine( "CoTimerCheckRoom" );
				UpdateRoom();
				this.StartCoroutine( "CoTimerCheckRoom" );
			}

			yield return null;
		}
		yield return null;
	}

	// 定期的に情報を参照するコルーチン
	private IEnumerator CoTimerCheckRoom(){
		while( true ){
			// Periodic poll, independent of update notices.
			yield return new WaitForSeconds( 1.0f );
			UpdateRoom();
		}
	}

	// 部屋の状態更新
	private void UpdateRoom(){
		if( NetActMng.IsBoot() == true ){
			NetActMng.UserData cls_user_data;
			cls_user_data = new NetActMng.UserData();

			// 変化したユーザー情報を通知
			for( int num_loop = NetActMng.UserMax - 1; num_loop >= 0; num_loop-- ){
				NetActMng.GetUserData( ref cls_user_data, num_loop );
				// Only slots whose ID changed are reported, so the member callback fires once per
				// change, not once per poll.
				if( numUserID[ num_loop ] != cls_user_data.m_user_id ){
					numUserID[ num_loop ] = cls_user_data.m_user_id;
					delegateUpdateRoomMember( num_loop, cls_user_data.m_user_name, cls_user_data.m_job_id, cls_user_data.m_level );
				}
			}
		}
	}

	// 出撃を要求
	public void RequestSortie( DelegateRequestRegulation _delegate_request_regulation ){
		delegateRequestRegulation = _delegate_request_regulation;
		this.StartCoroutine( "CoRequestSortie" );
	}

	// 入室のみ
	public void ReserveSortie( DelegateRequestRegulation _delegate_request_regulation ){
		// Only stores the callback; CoSortie invokes it when the game start arrives.
		delegateRequestRegulation = _delegate_request_regulation;
	}

	private IEnumerator CoRequestSortie(){

		// ローディングアイコン表示開始
		IndicatorView.Start();

		// タイムアウト処理スタート
		isTimeout = false;
		this.StartCoroutine( "CoCheckTimeout" );

		// 参加できる人数が居るためゲーム開始指示を発行
		if( NetActMng.GetUserNum( ) > 0 ){
			// The start command is issued only when the room has at least one user, and the loop
			// then waits for the dispatch result or the timeout.
			NetActMng.GameStart();

			while( !NetActMng.IsResultDispatchCheck() && !isTimeout ){
				yield return null;
			}
		}else{
			// ローディングアイコンを消す
			IndicatorView.Stop();
		}

		// タイムアウト
		this.StopCoroutine( "CoCheckTimeout" );

		// ホストからの出撃が失敗している場合
		if( isTimeout == true ){
			// On timeout the dismissal is reported as an error, but only if CoCheckRoom has set
			// the callback.
			if( delegateDismissal != null ){

				// ローディングアイコンを消す
				IndicatorView.Stop();

				delegateDismissal( true );
			}
		}

		yield return null;
	}

	private IEnumerator CoSortie(){

		// ローディングアイコン表示開始
		IndicatorView.Start();

		// タイムアウト処理スタート
		isTimeout = false;
		this.StartCoroutine( "CoCheckTimeout" );

		// ゲストの場合
		if( NetActMng.IsActPlay() == true ){
			// サーバー通信が許可されている場合
			if( ServerComWork.userID > 0 ){
				// The flag is cleared before the regulation callback fires, and the loop waits for
				// it to become true or for the timeout.
				ActDef.act_load_param_set_flag = false;
				// 待機 → ロード に状態遷移イベント発行
				delegateRequestRegulation();
				while( ActDef.act_load_param_set_flag == false &&
					isTimeout == false ){
					yield return null;
				}
			}
		}

		// タイムアウト
		this.StopCoroutine( "CoCheckTimeout" );

		// ゲストでの出撃が失敗している場合
		if( isTimeout == true ){
			if( delegateDismissal != null ){

				// ローディングアイコンを消す
				IndicatorView.Stop();

				delegateDismissal( true );
			}
		// ゲストでの出撃に成功した場合
		}else{
			// Also reached without waiting when IsActPlay is false or userID is 0 or less.
			delegateSortie();
		}

		yield return null;
	}

	public void LeaveRoom(){
		NetActMng.LeaveRoom();
		// 通知先が存在する場合
		if( delegateDismissal != null ){
			// A voluntary leave reports the dismissal with false, meaning no error.
			delegateDismissal( false );
		}
	}

	// チャット開始
	public void ChatStart( DelegateGetChatMessage _delegate_get_chat_message_id, ushort[] chat_keyword_list ){
		// Received chat is read into this fixed 1024-byte buffer.
		buffGetChat = new byte [ 1024 ];
		stringChatKeywordList = new string[ chat_keyword_list.Length ];
		// The caller's array is stored as is and used to map received indexes to text IDs.
		numChatTextID = chat_keyword_list;
		for( int num_loop = chat_keyword_list.Length - 1; num_loop >= 0; num_loop-- ){
			// Each keyword is matched by its index as a string; for example, slot 2 is "2", which
			// Update parses back to read numChatTextID[2].
			stringChatKeywordList[ num_loop ] = num_loop.ToString();
		}
		delegateGetChatMessageID = _delegate_get_chat_message_id;
	}

	// チャット停止
	public void ChatStop(){
		// With the delegate cleared, Update stops reading chat before the buffers are released.
		delegateGetChatMessageID = null;
		stringChatKeywordList = null;
		buffGetChat = null;
	}

	// テキスト入力
	public void ChatInputKeyword( string _string_user_name, int _num_keyword_id ){
		string string_send_message = _string_user_name + "\n";
		// The message carries the user name and a newline; the keyword ID is sent separately.
		NetActMng.SendChatMesNo( string_send_message, _num_keyword_id );
	}

}
