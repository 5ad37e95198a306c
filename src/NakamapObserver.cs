using UnityEngine;

/// <summary>
/// ナカマップの登録と未読数の監視
/// SDKの応答はゲームオブジェクト名とメソッド名で返ってくるので、消えないオブジェクトで受ける
/// </summary>
public class NakamapObserver : MonoBehaviour
{
	public delegate void UnreadCheckDelegate( int num );

	private static NakamapObserver s_instance;
	private UnreadCheckDelegate m_unreadCheck;

	public static bool IsReady()
	{
		return NakamapUnity.NakamapIsReady();
	}

	/// <summary>
	/// 受け手のオブジェクトを作り、サーバーから受けたナカマップ情報で登録する
	/// </summary>
	public static void Initialize()
	{
		// Repeated calls reuse the one receiver but send the signup again each time.
		if( s_instance == null ) {
			GameObject obj = new GameObject( "NakamapObserver" );
			// The SDK answers by object name, so this object must survive scene loads and keep its
			// name.
			DontDestroyOnLoad( obj );
			s_instance = obj.AddComponent<NakamapObserver>();
		}
		SIM_Nakamap nakamap = AppGlobal.Nakamap;
		// Without server-sent info no signup is made, but the receiver still exists.
		if( nakamap != null ) {
			NakamapUnity.NakamapSignupWithEncryptedExternalId( s_instance.name, "OnSignup", nakamap.user_ex_id, nakamap.user_name, nakamap.encrypted_ex_id, nakamap.iv );
		}
	}

	/// <summary>
	/// チャット画面を開く。招待URLがあれば先に設定する
	/// </summary>
	public static void StartChatView( string url )
	{
		if( !string.IsNullOrEmpty( url ) ) {
			NakamapUnity.NakamapSetInvitationURL( url );
		}
		NakamapUnity.NakamapChatView();
	}

	/// <summary>
	/// 未読グループ数を問い合わせ、返ってきたらdlgtに渡す
	/// </summary>
	public static void StartUnreadObserve( UnreadCheckDelegate dlgt )
	{
		if( s_instance == null ) {
			return;
		}
		// A later call replaces the delegate, so only the latest one receives the count.
		s_instance.m_unreadCheck = dlgt;
		// AppGlobal.Nakamap must already be set here, because it is read without a null check.
		NakamapUnity.NakamapGetUnreadGroupCount( s_instance.name, "OnUnreadGroupCount", AppGlobal.Nakamap.user_ex_id );
	}

	private void OnSignup( string result )
	{
	}

	private void OnUnreadGroupCount( string result )
	{
		int num;
		// A reply that does not parse as an integer is dropped, and the delegate is not called.
		if( m_unreadCheck != null && int.TryParse( result, out num ) ) {
			m_unreadCheck( num );
		}
	}
}
