using UnityEngine;
using NoahUnity;

/// <summary>
/// Noahイベントハンドラ
/// </summary>
public class LormeniaNoahHandler : MonoBehaviour, NoahHandlerInterface
{

    private string app_id = "YOUR_APP_ID";
    private string secret_key = "YOUR_SECRET_KEY";
    private string action_id = "YOUR_ACTION_ID";

	// Debug用
	private const bool noahDebug = false;

	private bool isBannerView;
	private bool isTitle;
	private bool isWebView;
	private bool connected;
	private bool openWhenWebViewClosed;

    /// <summary>
    /// LormeniaNoahHandlerのインスタンスを取得する
    /// </summary>
	public static LormeniaNoahHandler GetInstance () {
		// Find matches only active objects named exactly "Noah", so this works only while such an
		// object exists; if none is found, obj is null and the next line throws.
		GameObject obj = GameObject.Find ("Noah");
		// Returns null when the "Noah" object carries no LormeniaNoahHandler component.
		LormeniaNoahHandler noahHandler = obj.GetComponent<LormeniaNoahHandler> ();
		return noahHandler;
	}

    /// <summary>
    /// Awake
    /// </summary>
	public void Awake () {
		// Keeps the "Noah" object alive across scene loads so GetInstance can still find it from
		// later scenes; each copy loaded this way is kept too.
		DontDestroyOnLoad(this.gameObject);
	}

    /// <summary>
    /// Start
    /// </summary>
	public void Start () {
	}

    /// <summary>
    /// 接続状況を取得する
    /// </summary>
    /// <returns>true：接続中</returns>
	public bool isConnected () {
		// Always false, so callers always see the service as not connected.
		return false;
	}

    /// <summary>
    /// 接続完了
    /// </summary>
	private void Connected () {
	}
    /// <summary>
    /// EnableReviewFlagを取得する
    /// </summary>
    /// <returns>true：有効になっている</returns>
	public bool EnableReviewFlag ()
	{
		// Always false, so the review feature is always reported off.
		return false;
	}
    /// <summary>
    /// ShowOfferButtonFlagを取得する
    /// </summary>
    /// <returns>true：有効になっている</returns>
    public bool ShowOfferButtonFlag() {
		// Always false, so the offer button is always reported hidden.
		return false;
	}
	
	/// <summary>
	/// Banner表示
	/// </summary>
	private void BannerView () {
	}
	
	/// <summary>
	/// Offer表示
	/// </summary>
	private void Offer (string uid) {
	}
	
	/// <summary>
	/// Review表示
	/// </summary>
	public void Review () {
	}

	/// <summary>
	/// Offer表示
	/// </summary>
	public void Offer () {
	}

	/// <summary>
	/// Title表示開始
	/// </summary>
	public void OnTitleStart () {
	}

	/// <summary>
	/// Title表示終了
	/// </summary>
	public void OnTitleEnd () {
	}

	/// <summary>
	/// WebView表示
	/// </summary>
	public void OnOpenWebView () {
	}

	/// <summary>
	/// WebView解除
	/// </summary>
	public void OnCloseWebView () {
	}
	
	/// <summary>
	/// Login
	/// </summary>
	private void OnLogin (string uid) {
	}

    /// <summary>
    /// OnLogin
    /// </summary>
	public void OnLogin () {
		Debug.Log ("Noah OnLogin");
		// Passes the player id held in ServerComWork.stKCID to the private overload; the log line
		// above runs first, even if the id is null.
		OnLogin (ServerComWork.stKCID);
	}

    /// <summary>
    /// OnApplicationPause
    /// </summary>
    /// <param name="flag">Flag</param>
	public void OnApplicationPause (bool flag) {
	}

    /// <summary>
    /// OnDestroy
    /// </summary>
	public void OnDestroy () {
		Debug.Log ("Noah OnDestroy.");
	}

    /// <summary>
    /// On15minutes
    /// </summary>
	public void On15minutes () {
		Debug.Log ("Noah On15minutes.");
	}

    /// <summary>
    /// OnCommit
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnCommit (string arg) {
	}

    /// <summary>
    /// OnConnect
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnConnect (string arg) {
	}

    /// <summary>
    /// OnDelete
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnDelete (string arg) {
	}

    /// <summary>
    /// OnGetPoint
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnGetPoint (string arg) {
	}

    /// <summary>
    /// OnGUID
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnGUID (string arg) {
	}

    /// <summary>
    /// OnPurchased
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnPurchased (string arg) {
	}

    /// <summary>
    /// OnUsedPoint
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnUsedPoint (string arg) {
	}
    /// <summary>
    /// OnBannerView
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnBannerView (string arg) {
	}

    /// <summary>
    /// OnReview
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnReview (string arg) {
	}

    /// <summary>
    /// OnRewardView
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnRewardView (string arg) {
	}

    /// <summary>
    /// OnOffer
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnOffer (string arg) {
	}

    /// <summary>
    /// OnShop
    /// </summary>
    /// <param name="arg">Argument</param>
	public void OnShop (string arg) {
	}

    /// <summary>
    /// NoahBannerWallViewControllerDidFnish
    /// </summary>
    /// <param name="arg">Argument</param>
	public void NoahBannerWallViewControllerDidFnish (string arg) {
		Debug.Log ("NoahBannerWallViewControllerDidFnish: " + arg);
	}
}
