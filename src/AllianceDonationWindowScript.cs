/*
 * Lets the user choose amounts of wood, stone and iron to donate, each through a text field and a
 * slider kept in step, and caps each amount at the alliance's current stock. Init shows the
 * donation progress, zeroes the inputs and registers the keyboard and slider delegates. Edits pass
 * through ResourceValidation, commits through ResourceInputed, and every path ends in CalcTotal,
 * which refreshes the total. TapDonation reads the three fields and fills m_NetDonateRequest, then
 * CoDonation shows a confirmation popup and sends the request through the parent app's net access.
 * Init must run before any delegate fires, since they all read m_SimAlliance.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アライアンス寄付画面.
/// </summary>
[AddComponentMenu("")]
public class AllianceDonationWindowScript : AllianceWindowBaseScript
{
	/// <summary>
	/// 寄付進捗.
	/// </summary>
	public SpriteText m_DonationText;
	/// <summary>
	/// 木材用.
	/// </summary>
	public UITextField m_DonationWood;
	/// <summary>
	/// 石材用.
	/// </summary>
	public UITextField m_DonationStone;
	/// <summary>
	/// 鉄用.
	/// </summary>
	public UITextField m_DonationIron;
	/// <summary>
	/// 木材用.
	/// </summary>
	public UISlider m_SliderWood;
	/// <summary>
	/// 石材用.
	/// </summary>
	public UISlider m_SliderStone;
	/// <summary>
	/// 鉄用.
	/// </summary>
	public UISlider m_SliderIron;
	/// <summary>
	/// 資源合計.
	/// </summary>
	public SpriteText m_DonationTotal;
	/// <summary>
	/// アライアンス情報.
	/// </summary>
	public SIM_Alliance m_SimAlliance;
	/// <summary>
	/// ウィンドウを開いている親の寄付画面アプリケーション.
	/// </summary>
	private AllianceTopAppScript m_AppScript;
	/// <summary>
	/// 寄付API アクセスオブジェクト.
	/// </summary>
	protected AllianceNS.CNetDonateRequest m_NetDonateRequest = new AllianceNS.CNetDonateRequest();

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="app">親の寄付画面アプリケーション.</param>
	/// <param name="alliance">このウィンドウを表示しているアライアンス情報.</param>
	public void Init(AllianceTopAppScript app, SIM_Alliance alliance)
	{
		// With a null alliance the method returns before storing anything or registering
		// delegates, so the fields and sliders stay unwired.
		if (alliance == null)
		{
			return;
		}

		// m_AppScript supplies the net access used in CoDonation, and m_SimAlliance supplies the
		// stock cap that every validation and slider handler reads.
		m_AppScript = app;
		m_SimAlliance = alliance;

		// 寄付の進捗を表示
		m_DonationText.Text = alliance.donation_now.ToString()+" / "+alliance.donation_next.ToString();

		// 各リソースのテキストとスライダーを初期化
		m_DonationWood.Text = 0.ToString();
		// Every field starts as "0" so that CalcTotal and TapDonation, which parse these texts,
		// always find an integer string.
		m_DonationStone.Text = 0.ToString();
		m_DonationIron.Text = 0.ToString();
		m_DonationTotal.Text = 0.ToString();

		// Sliders hold a fraction of the stock in the range 0 to 1, so 0 matches the "0" in each
		// field.
		m_SliderWood.Value = 0.0f;
		m_SliderStone.Value = 0.0f;
		m_SliderIron.Value = 0.0f;

		// キーボードを数値を扱うタイプにし、イベントハンドラを追加
		m_DonationWood.type = TouchScreenKeyboardType.NumberPad;
		// Numeric keypads limit what can be typed, and the validation delegates below clamp
		// whatever still gets through.
		m_DonationStone.type = TouchScreenKeyboardType.NumberPad;
		m_DonationIron.type = TouchScreenKeyboardType.NumberPad;
		// Each resource has its own validator so that each clamps against its own stock.
		m_DonationWood.SetValidationDelegate(EZKeyboardValidationDelegate_Wood);
		m_DonationStone.SetValidationDelegate(EZKeyboardValidationDelegate_Stone);
		m_DonationIron.SetValidationDelegate(EZKeyboardValidationDelegate_Iron);
		// Commit delegates run when input is confirmed; they move the matching slider to the
		// entered amount.
		m_DonationWood.SetCommitDelegate(EZKeyboardCommitDelegate_Wood);
		m_DonationStone.SetCommitDelegate(EZKeyboardCommitDelegate_Stone);
		m_DonationIron.SetCommitDelegate(EZKeyboardCommitDelegate_Iron);

		// スライダーイベント
		m_SliderWood.SetValueChangedDelegate(EZValueChangedDelegate);
		// All three sliders share one handler, which tells them apart by comparing the sender's
		// UISlider with these fields.
		m_SliderStone.SetValueChangedDelegate(EZValueChangedDelegate);
		m_SliderIron.SetValueChangedDelegate(EZValueChangedDelegate);
	}
	
	/// <summary>
	/// 寄付値のバリデーション.
	/// </summary>
	/// <param name="own_resource">自前所持数.</param>
	/// <param name="fieldtext">入力フィールドテキスト.</param>
	/// <returns>バリデーションしたフィールドテキスト.</returns>
	private string ResourceValidation(int own_resource, string fieldtext)
	{
		// 入力されてない場合の処理
		if (fieldtext.Length <= 0)
		{
			// An empty field counts as 0, so it is shown as "0" and never as an empty string.
			fieldtext = 0.ToString();
		}

		// バリデーション
		int verify;
		// Text that is not an integer or does not fit in an int, such as "12a", fails TryParse and
		// becomes 0.
		if (!int.TryParse(fieldtext, out verify))
		{	// int.TryParseが失敗した場合,負の値が挿入された場合,入力値が所持数より大きい場合は,入力値が0になる.
			verify = 0;	
		}
		int value = verify;
		// Clamps to the range 0 to own_resource. With a stock of 500, "-3" gives "0", "800" gives
		// "500" and "120" stays "120".
		value = Mathf.Max(value, 0);
		value = Mathf.Min(value, own_resource);
		return value.ToString();
	}

	#region validation delegata登録
	/// <summary>
	/// 木材用.
	/// </summary>
	/// <param name="field">対象フィールド.</param>
	/// <param name="text">テキストフィールドの文字列.</param>
	/// <param name="insertionPoint">変更位置(?).</param>
	/// <returns>バリデーション結果文字列.</returns>
	public string EZKeyboardValidationDelegate_Wood(UITextField field, string text, ref int insertionPoint) {
		// The current wood stock is cast to int and used as the upper bound.
		return ResourceValidation((int)m_SimAlliance.resource.wood.now, text);
	}
	
	/// <summary>
	/// 石材用.
	/// </summary>
	/// <param name="field">対象フィールド.</param>
	/// <param name="text">テキストフィールドの文字列.</param>
	/// <param name="insertionPoint">変更位置(?).</param>
	/// <returns>バリデーション結果文字列.</returns>
	public string EZKeyboardValidationDelegate_Stone(UITextField field, string text, ref int insertionPoint) {
		return ResourceValidation((int)m_SimAlliance.resource.stone.now, text);
	}

	/// <summary>
	/// 鉄用.
	/// </summary>
	/// <param name="field">対象フィールド.</param>
	/// <param name="text">テキストフィールドの文字列.</param>
	/// <param name="insertionPoint">変更位置(?).</param>
	/// <returns>バリデーション結果文字列.</returns>
	public string EZKeyboardValidationDelegate_Iron(UITextField field, string text, ref int insertionPoint) {
		return ResourceValidation((int)m_SimAlliance.resource.iron.now, text);
	}
	#endregion

	#region 入力後登録
	/// <summary>
	/// 入力後の処理.
	/// </summary>
	/// <param name="own_resource">自前所持数.</param>
	/// <param name="textfield">入力フィールド.</param>
	/// <param name="slider">スライダー.</param>
	private void ResourceInputed(int own_resource, UITextField textfield, UISlider slider)
	{
		// バリデーションしたフィールドテキスト
		string fieldtext = ResourceValidation(own_resource, textfield.Text);
		
		// 入力値をスライダーに反映
		int verify;
		// This parses the string that ResourceValidation has already clamped, which is always an
		// integer string, so the fallback to 0 only guards.
		if (!int.TryParse(fieldtext, out verify))
		{	// int.TryParseが失敗した場合,負の値が挿入された場合,入力値が所持数より大きい場合は,入力値が0になる.
			verify = 0;	
		}
		float value = 0.0f;
		// A stock of 0 would divide by zero, so the slider stays at 0 in that case.
		if(own_resource > 0)
		{
			// For example, 120 of a 500 stock gives a slider value of 0.24.
			value = ((float)verify)/(float)own_resource;
		}
		slider.Value = value;

		// 値の補正をフィールドにも反映
		textfield.Text = verify.ToString();
	}
	
	/// <summary>
	/// 木材用.
	/// </summary>
	/// <param name="control">IKeyFocusableクラス.</param>
	public void EZKeyboardCommitDelegate_Wood(IKeyFocusable control)
	{
		// Syncs the field and slider first, then recomputes the total from the corrected text.
		this.ResourceInputed((int)m_SimAlliance.resource.wood.now, m_DonationWood, m_SliderWood);
		CalcTotal();
	}
	
	/// <summary>
	/// 石材用.
	/// </summary>
	/// <param name="control">IKeyFocusableクラス.</param>
	public void EZKeyboardCommitDelegate_Stone(IKeyFocusable control)
	{
		this.ResourceInputed((int)m_SimAlliance.resource.stone.now, m_DonationStone, m_SliderStone);
		CalcTotal();
	}
	
	/// <summary>
	/// 鉄用.
	/// </summary>
	/// <param name="control">IKeyFocusableクラス.</param>
	public void EZKeyboardCommitDelegate_Iron(IKeyFocusable control)
	{
		this.ResourceInputed((int)m_SimAlliance.resource.iron.now, m_DonationIron, m_SliderIron);
		CalcTotal();
	}
	#endregion
	#region スライダーイベント
	/// <summary>
	/// スライダーイベント登録関数.
	/// </summary>
	/// <param name="obj">IUIObject.</param>
	public void EZValueChangedDelegate(IUIObject obj)
	{	// リソース別にスライダー値をセット
		// Looks up the UISlider on the sender's GameObject to find out which resource moved.
		UISlider slider = obj.gameObject.GetComponent<UISlider>();
		if(slider == m_SliderWood)
		{
			// Slider fraction times stock, cut down to an int: 0.24 × 500 gives 120, and 0.333 ×
			// 500 = 166.5 gives 166.
			m_DonationWood.Text = ((int)(m_SimAlliance.resource.wood.now * m_SliderWood.Value)).ToString();
		}
		else if(slider == m_SliderStone)
		{
			m_DonationStone.Text = ((int)(m_SimAlliance.resource.stone.now * m_SliderStone.Value)).ToString();
		}
		else if(slider == m_SliderIron)
		{
			m_DonationIron.Text = ((int)(m_SimAlliance.resource.iron.now * m_SliderIron.Value)).ToString();
		}

		// 合計表示を変更
		CalcTotal();
	}
	#endregion

	/// <summary>
	/// 合計計算.
	/// </summary>
	private void CalcTotal()
	{
		// Sums the three fields as shown. The Init, validation and slider paths above keep each
		// field an integer string.
		int total = 0;
		total += int.Parse(m_DonationWood.Text);
		total += int.Parse(m_DonationStone.Text);
		total += int.Parse(m_DonationIron.Text);
		m_DonationTotal.Text = total.ToString();
	}
	
	/// <summary>
	/// コルーチン版寄付確認.
	/// </summary>
	/// <returns>コールーチンハンドラ.</returns>
	private IEnumerator CoDonation()
	{
		// Loads the confirmation popup from resources and attaches it to the scene root.
		GameObject wnd = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/Window_DonationAffirmation")) as GameObject;
		SceneManager.AppendSceneRoot(wnd);
		
		GenericWindow gwnd = wnd.GetComponentInChildren<GenericWindow>();
		// Message 93 has its [ALLIANCE_01] placeholder replaced with the alliance name.
		string message = MLTable.GetString(93); // 寄付確認メッセージ
		message = message.Replace("[ALLIANCE_01]", m_SimAlliance.name);
		gwnd.m_Text = message;
		
		AllianceWindowBaseScript script = wnd.GetComponent<AllianceWindowBaseScript>();
		// Polls once per frame until the popup's Status leaves NONE.
		while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
		{	// 終了するまで待機
			yield return null;
		}
		// The status is read before Destroy because the script is removed together with its
		// object.
		AllianceWindowBaseScript.STATUS status = script.Status;
		Destroy(wnd);	// ポップアップを削除
		// Any result other than OK cancels, and no donation request is sent.
		if (status != AllianceWindowBaseScript.STATUS.OK)
		{	// 終了
			yield break;
		}

		// 通信をしてセットアップ
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetDonateRequest));

		// 実質結果に違いはないのでOKにしておく
		m_Status = STATUS.OK;
		
		yield break;
	}
	
	#region 寄付ボタン
	/// <summary>
	/// 寄付する.
	/// </summary>
	private void TapDonation()
	{
		// Each field holds an integer string kept there by Init and the delegates.
		int wood = int.Parse(m_DonationWood.Text);
		int stone = int.Parse(m_DonationStone.Text);
		int iron = int.Parse(m_DonationIron.Text);
		
		int total = wood + stone + iron;
		// With all three at "0" the total is 0 and nothing is sent or confirmed.
		if (total <= 0)
		{	// 寄付額が指定されていない場合はなし
			return;
		}

		// 寄付通信
		m_NetDonateRequest.Init(wood, stone, iron);
		// m_NetDonateRequest was filled with these three amounts just before, so the popup and the
		// send both use them.
		StartCoroutine(CoDonation());
	}
	#endregion
}
