/*
 * Runs the shop's pack-draw screen. It fetches the pack list from the server or takes a prefetched
 * one, builds one scroll item per visible pack, and tracks the selected pack, whose buy buttons
 * start a draw. A normal draw is a coroutine: a confirmation window, a CP purchase detour when a
 * CP slot is unaffordable, the exec request, optional thunder and scene effects, then a result
 * window whose choice refreshes, repeats, sells or goes to the pack's dungeon. Box packs run a
 * separate looping coroutine over their own window, with list reloads and change notices.
 * NetRequestPacks, NetRequestPackExec, CurrentPack, ConfirmIndex and the tutorial step are shared
 * state these flows read and overwrite in turn, and most exits end in Restart, which refetches the
 * list and runs Setup again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An empty menu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class ShopPackAppScript : MonoBehaviour
{
	public ShopApplicationScript ShopAppScript;
	/// <summary>
	/// Pack selected or being drawn from. InitPacks reads it to pick the item to highlight and then
	/// replaces it, and the box flow overwrites it with a pack built from the box list.
	/// </summary>
	protected ShopPackData CurrentPack;
	/// <summary>
	/// Button slot of the draw under way (0 to 2 in the box flow); it is sent with the pack id in
	/// the exec request.
	/// </summary>
	protected int ConfirmIndex;
	/// <summary>
	/// Buy type of that slot, cached at tap time so UpdateResource can hand it to the buy buttons
	/// together with the draw result.
	/// </summary>
	protected int ConfirmType;
	private ShopPackAppScript.EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;
	public ShopPackAppScript.EXEC_MODE Mode{
		get{ return m_Mode; }
		set{ m_Mode = value; }
	}
	public CPPurchaseFlowScript m_CPPurchaseFlow;
	public ShopPackBuyButtonsScript PackBuyButtons;
	public ShopUIScrollList PackScrollList;

	public SpriteText OwnMonster;
	public SpriteText MaxMonster;
	public SimpleSpriteSystemFont m_PackName;
	public GameObject m_PackScrollItem;
	
	protected Shop.CNetPacksRequest NetRequestPacks = new Shop.CNetPacksRequest();
	protected Shop.CNetPackExecRequest NetRequestPackExec = new Shop.CNetPackExecRequest();
	protected Shop.CNetDeleteRequest NetRequestDelete = new Shop.CNetDeleteRequest();
	/// <summary>
	/// Null between box sessions. CoFlowBoxGacha keeps the previous response in a local to compare
	/// with each new one, so setting this to null suppresses the refill and button-change checks on
	/// the next pass.
	/// </summary>
	protected Shop.CNetBoxListRequest NetRequestBoxList = null;
	protected Shop.CNetBoxUpdateListRequest NetRequestBoxUpdateList = new Shop.CNetBoxUpdateListRequest ();
	private CSubSellConfirm SubSellConfirm = new CSubSellConfirm();
	/// <summary>
	/// Monster counts copied from the pack list in Setup and from each draw result in
	/// UpdateResource.
	/// </summary>
	protected int m_MonsterNow;
	protected int m_MonsterMax;

	public UIButton CollectionButton;
	public UIButton PackHistoryButton;
	public GameObject m_TermBG;
	public SystemText_ActiveScript m_TermText;
	public UIButton m_BtnCancel;
	/// <summary>
	/// Set by TapCancel while effects play. The effect coroutines poll it to cut their waits short,
	/// and CancelButtonBegin clears it before each draw.
	/// </summary>
	protected bool m_bCancelEffect = false;
	
	/// <summary>
	/// Seconds the BGM takes to fade to silence when draw effects start.
	/// </summary>
	static float s_BGMFade = 0.1f;

	/// <summary>
	/// Makes campaign windows show once per component lifetime: Awake clears it and the first
	/// InitCampaign sets it, so later Restarts skip the windows.
	/// </summary>
	protected bool		m_bShowCampaign = false;

	public InformationBarScript m_InformationBar;

	public enum EXEC_MODE : byte {
		EM_INITIAL_INIT,
		EM_INIT,
		EM_NORMAL,
		EM_ERROR,
		EM_MAX,
	}

	/// <summary>
	/// Within this class, Init sets PUSH_DRAW_BUTTON, and CoFlowCardDraw advances from
	/// PUSH_CONFIRM_OK through SHOW_MESSAGE, PUSH_CARD_OK and RETURN_TO_CITY to END. A declined
	/// confirmation drops back to PUSH_DRAW_BUTTON.
	/// </summary>
	public enum TUTORIAL_STEP{
		NONE,
		PUSH_DRAW_BUTTON,
		PUSH_CONFIRM_OK,
		SHOW_MESSAGE,
		PUSH_CARD_OK,
		RETURN_TO_CITY,
		END,
	}
	// Tutorial
	TUTORIAL_STEP m_TutorialStep = TUTORIAL_STEP.NONE;
	public TUTORIAL_STEP TutorialStep{
		get{ return m_TutorialStep; }
		set{ m_TutorialStep = value;}
	}

	public CommonButton m_MenuBtn;
	public UIButton m_LineupButton;
	public UIButton m_GoDungeonButton;

	/// <summary>
	/// True only when the fetched pack list reports tutorial mode 7; it reads ResponseData of the
	/// current pack list request.
	/// </summary>
	public bool IsTutorial()
	{
		if(NetRequestPacks != null && NetRequestPacks.ResponseData.data.tutorial_mode == 7)
		{
			return true;
		}
		return false;
	}

	void Awake()
	{
		m_bShowCampaign = false;
	}

	/// <summary>
	/// Clears any earlier cancel request before showing the skip button, so a tap made during a
	/// previous draw can't cut the new effects short.
	/// </summary>
	private void CancelButtonBegin()
	{
		m_bCancelEffect = false;
		CancelButtonActivate(true);
	}
	
	/// <summary>
	/// Switches the skip button's component, its input and its GameObject together.
	/// </summary>
	private void CancelButtonActivate(bool bActive)
	{
		m_BtnCancel.enabled = bActive;
		m_BtnCancel.controlIsEnabled = bActive;
		m_BtnCancel.gameObject.SetActive(bActive);
	}

	/// <summary>
	/// Returns null for a hidden pack, a failed instantiate, a prefab without ShopPackScript, or
	/// when the script's Init rejects the data. In the last two cases the instance is destroyed
	/// first so no stray item stays in the scene; InitPacks skips null results.
	/// </summary>
	private GameObject CreatePack( SIM_ShopPackGacha data,	int index)
	{
		if(data.packs[index].status == SIM_ShopPack.Status.STATUS_HIDE){
			return null;
		}
		GameObject pack = GameObject.Instantiate(m_PackScrollItem) as GameObject;
		if(pack == null){
			return null;
		}

		pack.SetActive(true);

		ShopPackScript script = pack.GetComponent<ShopPackScript>();
		if(script == null){
			GameObject.Destroy(pack);
			return null;
		}

		ShopPackData sdata = new ShopPackData();
		sdata.Init(data.packs[index], ShopAppScript.m_Resource, data.actplay_level);
		
		if(!script.Init(sdata)){
			GameObject.Destroy(pack);
			return null;
		}
		
		return pack;
	}

	/// <summary>
	/// Rebuilds the scroll list and picks the pack that starts selected. The wanted id comes from
	/// AppGlobal.ShopActDungeon if set, else from context data handed over by another screen, else
	/// from the pack selected before the rebuild; each source is cleared once read.
	/// </summary>
	void InitPacks()
	{
		int active_index = -1;
		if(ShopContextScript.data != null)
		{
			CurrentPack = ShopContextScript.data;
			ShopContextScript.data = null;
		}
		
		if(CurrentPack != null)
		{
			active_index = CurrentPack.pack.id;
			CurrentPack = null;
		}
		
		if( AppGlobal.ShopActDungeon >= 0)
		{
			active_index = AppGlobal.ShopActDungeon;
			AppGlobal.ShopActDungeon = -1;
		}
		
		PackScrollList.ClearList(true);

		// Runs after the old items are cleared, so assets they referenced can be released before
		// new items load.
		AppGlobal.UnloadUnusedAssets();

		GameObject packactive = null;
			
		for(int i = 0; i < NetRequestPacks.ResponseData.data.packs.Length; ++i)
		{
			SIM_ShopPack pack = NetRequestPacks.ResponseData.data.packs[i];
			GameObject packview = CreatePack(NetRequestPacks.ResponseData.data, i);

			if(packview == null) continue;
			
			PackScrollList.AddItem(packview);

			// The first visible pack is the default. Later packs replace it only on a match.
			// Example: visible packs with ids 5, 8, 9 and a wanted id of 9 end with the third item
			// selected; with no match the first stays.
			if(packactive == null)
			{
				packactive = packview;
			}
			else
			{
				// In the tutorial's first step the id match is ignored. A pack that reports
				// TutorialPack(0) wins instead, and a throwaway ShopPackData is built just to ask
				// that.
				if(TutorialStep == TUTORIAL_STEP.PUSH_DRAW_BUTTON)
				{
					ShopPackData data = new ShopPackData();
					data.Init(NetRequestPacks.ResponseData.data.packs[i], ShopAppScript.m_Resource, NetRequestPacks.ResponseData.data.actplay_level);

					if(data.TutorialPack(0))
					{
						packactive = packview;
					}
				}
				else if(active_index == pack.id) 
				{
					packactive = packview;
				}
			}
		}

		// Scrolls to and highlights the chosen item, then takes CurrentPack from the item's script
		// so it matches what the item shows.
		if(packactive != null)
		{
			UIListItemContainer container = packactive.GetComponent<UIListItemContainer>();
			PackScrollList.ScrollToItem(container, 0f);
			ShopPackScript script = packactive.GetComponent<ShopPackScript>();
			if(script != null)
			{
				script.SetSelectState(true);
				CurrentPack = script.data;
			}
		}


	}

	/// <summary>
	/// The (bool) casts use Unity's object truth test, so unassigned or destroyed labels are
	/// skipped.
	/// </summary>
	protected void InitOwnTexts()
	{
		if ((bool)OwnMonster) {
			OwnMonster.Text = NetRequestPacks.ResponseData.data.monster_now.ToString();
		}
		if ((bool)MaxMonster) {
			MaxMonster.Text = NetRequestPacks.ResponseData.data.monster_max.ToString();
		}
	}

	/// <summary>
	/// Runs only once (see m_bShowCampaign). Windows open only when the response carries at least
	/// one information entry.
	/// </summary>
	protected void InitCampaign()
	{
		if(m_bShowCampaign) return;
		m_bShowCampaign = true;

		if(NetRequestPacks.ResponseData.data.info != null && NetRequestPacks.ResponseData.data.info.Length > 0)
		{
			bool bWait = false;
			// Only the first entry into the screen asks ShowCampaign to wait before its first
			// window.
			if(Mode == EXEC_MODE.EM_INITIAL_INIT)
			{
				bWait = true;
			}
			StartCoroutine(ShowCampaign(NetRequestPacks.ResponseData.data.info, bWait));
		}

	}

	/// <summary>
	/// Shows the information windows one after another. It waits until the player answers each one
	/// (status leaves NONE), then destroys it and opens the next. With bWait a WaitForSeconds of
	/// zero is yielded first.
	/// </summary>
	IEnumerator ShowCampaign(SIM_ShopInformation[] infos, bool bWait)
	{
		if(bWait)
		{
			float wait = 0f;
			yield return new WaitForSeconds(wait);
		}

		PoleGenericWindowScript wnd;

		for(int i = 0; i < infos.Length; ++i)
		{

			wnd = ShopAppScript.CallSPInfoWindow(infos[i]);
			
			while( wnd.Status == PoleGenericWindowScript.STATUS.NONE)
			{
				yield return null;
			}

			Destroy(wnd.gameObject);
		}
	}

	/// <summary>
	/// The tutorial step is set before InitPacks, which looks for the tutorial pack only in
	/// PUSH_DRAW_BUTTON. Clearing CurrentSub makes leftover sub-window callbacks do nothing.
	/// </summary>
	void Init()
	{
		CancelButtonActivate(false);
		
		CurrentSub = null;

		if(TutorialStep == TUTORIAL_STEP.NONE && IsTutorial())
		{
			TutorialStep = TUTORIAL_STEP.PUSH_DRAW_BUTTON;
		}

		InitPacks();
		
		InitOwnTexts ();

		InitCampaign();
	}

	/// <summary>
	/// Completion callback for the pack list request. On error it leaves the shop via Exit.
	/// Otherwise it copies resources and monster counts and rebuilds the screen. Mode becomes
	/// NORMAL last, so during Init it still reads INIT or INITIAL_INIT, which InitCampaign checks.
	/// </summary>
	void Setup()
	{
		if(NetRequestPacks.IsError())
		{
			ShopAppScript.Exit();
			return;
		}
		
		ShopAppScript.m_Resource.Resource = NetRequestPacks.ResponseData.data.resource;
		m_MonsterNow = (int) NetRequestPacks.ResponseData.data.monster_now;
		m_MonsterMax = (int) NetRequestPacks.ResponseData.data.monster_max;
		
		Init();
		
		Mode = EXEC_MODE.EM_NORMAL;
	}
	
	/// <summary>
	/// Polls every frame until the shared prefetcher stops being BUSY. It then adopts the
	/// prefetched pack list in place of this component's own request object and resets the
	/// prefetcher before Setup reads the response.
	/// </summary>
	private IEnumerator WaitPrefetch()
	{
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}
		
		NetRequestPacks = CShopPrefetch.s_NetRequestPacks;
		
		CommonPrefetch.Reset();
		
		Setup();
	}
	
	/// <summary>
	/// First entry. When the prefetcher is not IDLE, its result is awaited and used instead of a
	/// new request. Otherwise the list is fetched here, and Setup runs on completion.
	/// </summary>
	public void InitialStart()
	{
		Mode = EXEC_MODE.EM_INITIAL_INIT;

		if(CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			StartCoroutine(WaitPrefetch());
			return;
		}
		
		ShopAppScript.m_NetAccess.ProcessNetAccess(NetRequestPacks, new Shop.Done(Setup));
	}

	/// <summary>
	/// Re-fetches the pack list with the same request object and rebuilds through Setup.
	/// </summary>
	public void Restart()
	{
		Mode = EXEC_MODE.EM_INIT;
		ShopAppScript.m_NetAccess.ProcessNetAccess(NetRequestPacks, new Shop.Done(Setup));
	}
	
	// CCallSubWindow
	class CCallSubWindow
	{
		/// <summary>
		/// Base for handlers of confirm and message windows. The master's OnOK, OnCancel and
		/// OnClose forward to whichever handler is in CurrentSub, and these default bodies do
		/// nothing.
		/// </summary>
		public virtual void OnOK(ShopPackAppScript master)
		{
		}
		public virtual void OnCancel(ShopPackAppScript master)
		{
		}
		public virtual void OnClose(ShopPackAppScript master)
		{
		}
	}
	
	// CCallConfirmWnd
	class CCallConfirmWnd : CCallSubWindow
	{
		/// <summary>
		/// Opens a confirmation window and routes its three buttons to the master's forwarding
		/// methods rather than to this object, so a press reaches whatever CurrentSub holds at that
		/// moment.
		/// </summary>
		public virtual void Call(ShopPackAppScript master, string WndMessage)
		{
			ShopGenericWindowScript wnd = master.ShopAppScript.CallConfirmWindow(WndMessage);
			if(wnd)
			{
				wnd.DlgtOnOK = new ShopGenericWindowScript.Callback(master.OnOK);
				wnd.DlgtOnCancel = new ShopGenericWindowScript.Callback(master.OnCancel);
				wnd.DlgtOnClose = new ShopGenericWindowScript.Callback(master.OnClose);
			}
		}
	}
	
	/// <summary>
	/// Confirming the sale sends the delete request; declining or closing only refreshes the
	/// screen.
	/// </summary>
	class CSubSellConfirm : CCallConfirmWnd
	{
		public override void OnOK(ShopPackAppScript master)
		{
			master.SellCard();
		}
		public override void OnCancel(ShopPackAppScript master)
		{
			master.Restart();
		}
		public override void OnClose(ShopPackAppScript master)
		{
			master.Restart();
		}	
	}
	
	// CCallMessageWnd
	class CCallMessageWnd : CCallSubWindow
	{
		/// <summary>
		/// Same wiring as CCallConfirmWnd, but opens a message window.
		/// </summary>
		public virtual void Call(ShopPackAppScript master, string WndMessage)
		{
			ShopGenericWindowScript wnd = master.ShopAppScript.CallMessageWindow(WndMessage);
			if(wnd)
			{
				wnd.DlgtOnOK = new ShopGenericWindowScript.Callback(master.OnOK);
				wnd.DlgtOnCancel = new ShopGenericWindowScript.Callback(master.OnCancel);
				wnd.DlgtOnClose = new ShopGenericWindowScript.Callback(master.OnClose);
			}
		}
	}
	
	/// <summary>
	/// Every button of the message window leads to Restart.
	/// </summary>
	class CSubSellMessage : CCallMessageWnd
	{
		public override void OnOK(ShopPackAppScript master)
		{
				master.Restart();
		}
		public override void OnCancel(ShopPackAppScript master)
		{
			master.Restart();
		}
		public override void OnClose(ShopPackAppScript master)
		{
			master.Restart();
		}	
	}
	
	/// <summary>
	/// Handler for the open confirm or message window. While it is null, as Init leaves it, OnOK,
	/// OnCancel and OnClose do nothing.
	/// </summary>
	private CCallSubWindow CurrentSub = null;
	
	public void OnOK()
	{
		if(CurrentSub != null)
		{
			CurrentSub.OnOK(this);
		}
	}
	
	public void OnCancel()
	{
		if(CurrentSub != null)
		{
			CurrentSub.OnCancel(this);
		}
	}
	
	public void OnClose()
	{
		if(CurrentSub != null)
		{
			CurrentSub.OnClose(this);
		}
	}
	
	/// <summary>
	/// Updates the name label, buy buttons, lineup button, term text and dungeon button for a newly
	/// selected pack. A null pack clears CurrentPack and returns before any UI change, so the
	/// previous pack's UI stays visible.
	/// </summary>
	public void OnSelectPack(ShopPackData shoppack)
	{
		CurrentPack = shoppack;
		
		if(CurrentPack == null) return;
		
		if(m_PackName)
		{
			m_PackName.m_Text = CurrentPack.Name;
			m_PackName.SetText();
		}
		
		if(PackBuyButtons)
		{
			PackBuyButtons.SetPack(shoppack);
		}

		// The lineup button is shown only for packs whose is_box is 0.
		m_LineupButton.gameObject.SetActive(CurrentPack.pack.is_box == 0);
		
		// The term background is hidden by scaling it to zero rather than by deactivating it, and
		// its text is emptied with it.
		if(shoppack.TermMessage.Length > 0)
		{
			if(m_TermBG != null)
				m_TermBG.transform.localScale = Vector3.one;
			m_TermText.Text = HTMLUtility.ProcessNewLine(shoppack.TermMessage);
		}
		else
		{
			if(m_TermBG != null)
				m_TermBG.transform.localScale = Vector3.zero;
			m_TermText.Text = string.Empty;
		}

		if(m_GoDungeonButton != null)
		{
			m_GoDungeonButton.gameObject.SetActive(CurrentPack.IsDungeonPack());
		}
	}
	
	/// <summary>
	/// Entry point for a buy button on a normal pack. It records the pack, slot and buy type that
	/// the rest of the draw flow reads, then opens the CP purchase or confirmation step.
	/// </summary>
	public void OnTapped(ShopPackData pack, int index)
	{
		CurrentPack = pack;
		ConfirmIndex = index;
		ConfirmType = CurrentPack.GetType(index);
		
		CallPackWindow();
	}
	
	/// <summary>
	/// A CP-priced slot that can't be drawn yet opens the CP purchase flow first. DoneCPPurchase
	/// then calls this method again, and the check passes if the purchase was enough. Otherwise the
	/// confirmation text is filled in and the draw coroutine starts.
	/// </summary>
	void CallPackWindow()
	{
		if(CurrentPack.GetType(ConfirmIndex) == (int)SIM_ShopPack.BuyType.BUYTYPE_CP
		     && !(CurrentPack.Drawable(ConfirmIndex)))
		{
			m_CPPurchaseFlow.Begin(ShopAppScript.m_Resource.Resource.cp, new CPPurchaseFlowScript.Done(DoneCPPurchase));
		}
		else
		{

			int use_point = CurrentPack.GetPoint(ConfirmIndex);
			int card_num = CurrentPack.GetDrawCount(ConfirmIndex);
			// Shown cost is the point cost times the card count. Example: 3 points and 10 cards
			// put 30 in [VALUE_01] and 10 in [VALUE_02].
			int use_point_all = card_num * use_point;
			
			string ConfirmWindowMessage = MLTable.GetString(360); // ガチャに [TICKET_01] [VALUE_01]個を使って [VALUE_02]枚引きますか？
			ConfirmWindowMessage = ConfirmWindowMessage.Replace("[TICKET_01]", CurrentPack.GetTicketName(ConfirmIndex));
			ConfirmWindowMessage = ConfirmWindowMessage.Replace("[VALUE_01]", use_point_all.ToString());
			ConfirmWindowMessage = ConfirmWindowMessage.Replace("[VALUE_02]", card_num.ToString());
			
			CallCardFlow(ConfirmWindowMessage);
		}
	}
	
	/// <summary>
	/// Only a completed purchase updates CP and retries; any other result drops the draw without a
	/// message.
	/// </summary>
	public void DoneCPPurchase(CPPurchaseFlowScript.RESULT result, int cp)
	{
		if(result == CPPurchaseFlowScript.RESULT.DONE)
		{
			ShopAppScript.m_Resource.SetCP(cp);
			CallPackWindow();
		}
	}
	
	/// <summary>
	/// Lerps the volume linearly from StartVol to EndVol over fadetime seconds. Elapsed time is
	/// clamped so the last step lands exactly on EndVol. Example: from 1 to 0 over 0.1 s with 0.05
	/// s frames gives 0.5, then 0. With a fadetime of 0 the loop never runs and the volume stays at
	/// StartVol.
	/// </summary>
	IEnumerator BGMVolumeFade(float StartVol, float EndVol, float fadetime)
	{
		float elapsedTime = 0.0f;
		BGMManager.SetVolume(StartVol);
		while (elapsedTime < fadetime)
		{
			elapsedTime += Time.deltaTime;
			elapsedTime = Math.Min(elapsedTime,fadetime);
			float vol = Mathf.Lerp(StartVol, EndVol, elapsedTime/fadetime);
			BGMManager.SetVolume(vol);
			yield return null;
		}
	}
	
	/// <summary>
	/// Plays the thunder effect over the confirm window when the best rarity among the results
	/// reaches RARE, and waits until its particles die before destroying it. Nothing happens when
	/// draw animations are off in user prefs.
	/// </summary>
	IEnumerator WindowThunder()
	{
		if (!ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag())
			yield break;
		SIM_ShopPackGachaExec GachaData = this.NetRequestPackExec.ResponseData.data;
		// 結果表示・演出再生
		int rarity = 0;
		// Several results use the highest rarity among them; a single result uses element[0]
		// directly.
		if (GachaData.element.Length > 1) {
			for(int i = 0; i < GachaData.element.Length; i++) {
				MonsterDataBase.Monster mns = AppGlobal.GetMonster(GachaData.element[i].monster.m_id);
				rarity = System.Math.Max(rarity,mns.rarity);
			}
		} else {
			MonsterDataBase.Monster mns = AppGlobal.GetMonster(GachaData.element[0].monster.m_id);
			rarity = mns.rarity;
		}
		if (rarity >= (int)MonsterDataBase.Monster.Rarity.RARE) {
			// レア以上なので雷
			GameObject effect = GameObject.Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/Effects/eff_shp_dr_packthunder")) as GameObject;
			Vector3 lpos = Vector3.zero;
			lpos.z = -0.1f;
			effect.transform.localPosition = lpos;
			SceneManager.AppendSceneRoot(effect);
			
			ShopEffectLoopParticleScript particleEff = effect.GetComponent<ShopEffectLoopParticleScript>();
			// One frame passes before IsAlive is first polled.
			yield return null;
			
			while(particleEff.IsAlive()) yield return null;
			Destroy(effect);
		}
	}

	/// <summary>
	/// Loads one of five effect scenes at random, additively. It hides the box window and shop
	/// cameras, gives the scene the card's rarity, and waits for the longest animation to start and
	/// then finish. After a hold of 1.5 s for SRARE and above, or 0.2 s otherwise, it fades to
	/// black and sets m_bInWhite so the result window fades back in.
	/// </summary>
	IEnumerator GachaEffectSingle() {
		SIM_ShopPackGachaExec GachaData = this.NetRequestPackExec.ResponseData.data;
		
		// 単発演出ロード
		string[] Scenes = {"GachaElectric01", "GachaIce01", "GachaStone01", "GachaFire01", "GachaTornado01"};
		// Integer Range excludes the upper bound, so index runs from 0 to 4.
		int index = UnityEngine.Random.Range(0, Scenes.Length); 
		string EffectSecneName = Scenes[ index ];
		
		Application.LoadLevelAdditive(EffectSecneName);
		while(Application.isLoadingLevel){
			yield return null;
		}
		
		yield return null;

		// カード選択用の画面の非表示
		if(m_BoxGachaWindowObj)	{
			m_BoxGachaWindowObj.gameObject.SetActive(false);
		}

		if(ShopAppScript) { ShopAppScript.DisableCameras (); }

		// 演出再生
		GameObject effectsceneroot = GameObject.Find("/_EffectRoot");
		// When /_EffectRoot is not found, the rarity hand-off, waits, fade and m_bInWhite are all
		// skipped.
		if(effectsceneroot != null) {
			GachaScenePrefabLoad rootscript = effectsceneroot.GetComponent<GachaScenePrefabLoad>();
			GachaSceneDef.CardDesc carddesc = new GachaSceneDef.CardDesc();
			int monster_id = GachaData.element[0].monster.m_id;
			MonsterDataBase.Monster mns = AppGlobal.GetMonster(monster_id);
			carddesc.m_Rarity = mns.rarity;
			rootscript.Set(carddesc);
			
			Camera main = effectsceneroot.GetComponentInChildren<Camera>();
			if(main != null) {
				// Depth 6 draws the effect camera over cameras with lower depth.
				main.depth = 6;
			}
			
			
			// The longest clip marks the end of the effect. Components without a clip are skipped,
			// and the true argument also includes inactive children.
			Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation>(true); 
			Animation MostLongestAnim = null;
			for(int i = 0; i < anim.Length; i++) {
				if (anim[i].clip == null) {
					continue;
				}
				if (MostLongestAnim == null) {
					MostLongestAnim = anim[i];
				} else {
					if (MostLongestAnim.clip.length < anim[i].clip.length) {
						MostLongestAnim = anim[i];
					}
				}
			}

			while(!MostLongestAnim.isPlaying) yield return null;
			// A skip tap breaks this wait and the hold below, but the fade-out and cleanup still
			// run.
			while(MostLongestAnim.isPlaying) {
				if (m_bCancelEffect) break;
				yield return null;
			}
			float time = 0;
			float WaitTime = 0.2f;
			if (carddesc.m_Rarity >= (int)MonsterDataBase.Monster.Rarity.SRARE) {
				WaitTime = 1.5f;
			}
			// Time is added after each yield, so the hold lasts at least WaitTime seconds of frame
			// time.
			while(time <= WaitTime)
			{
				if (m_bCancelEffect) break;
				yield return null;
				
				time += Time.deltaTime;
			}

			// The coroutine waits out the full black-out before destroying the scene, so the
			// removal happens behind the fade.
			FadeManager.BlackOut(s_WhiteFade);
			yield return new WaitForSeconds(s_WhiteFade);
			m_bInWhite = true;

			Destroy(effectsceneroot);
			effectsceneroot = null;
		}
	}
	/// <summary>
	/// Multi-card counterpart. It instantiates the multiple-card prefab with a random element and
	/// one CardDesc per drawn card, then follows the same wait, skip, fixed 1.05 s hold and fade as
	/// the single effect.
	/// </summary>
	IEnumerator GachaEffectMutiple() {
		SIM_ShopPackGachaExec GachaData = this.NetRequestPackExec.ResponseData.data;
		
		// 複数演出ロード
		GachaSceneDef.Element[] Scenes = {GachaSceneDef.Element.Electric,GachaSceneDef.Element.Fire,GachaSceneDef.Element.Ice,GachaSceneDef.Element.Stone,GachaSceneDef.Element.Whirlwind};
		int index = UnityEngine.Random.Range(0, Scenes.Length); 
		GachaSceneDef.Element EffectSecneElem = Scenes[ index ];
		
		UnityEngine.Object gachamulti = ResourceManager.Load("GachaEffect/Prefabs/GachaMultiple");
		GameObject effectsceneroot = GameObject.Instantiate(gachamulti) as GameObject;
		SceneManager.AppendSceneRoot(effectsceneroot);

		// そのあとで、プロパティを渡す準備をする。
		int numCard = GachaData.element.Length;
		// One descriptor per result, in response order; 10 results give 10 descriptors carrying
		// their rarities.
		GachaSceneDef.CardDesc[] Cards = new GachaSceneDef.CardDesc[numCard];
		for(int i = 0; i < numCard; i++) {
			Cards[i] = new GachaSceneDef.CardDesc();
			int monster_id = GachaData.element[i].monster.m_id;
			MonsterDataBase.Monster mns = AppGlobal.GetMonster(monster_id);
			Cards[i].m_Rarity = mns.rarity;
		}

		GachaMultipleCard scriptScene = effectsceneroot.GetComponent<GachaMultipleCard>();
		scriptScene.Init(EffectSecneElem,Cards);

		yield return null;

		// カード選択用の画面の非表示
		if(m_BoxGachaWindowObj)	{
			m_BoxGachaWindowObj.gameObject.SetActive(false);
		}
		if(ShopAppScript) ShopAppScript.DisableCameras ();

		
		if(effectsceneroot != null) {
			Camera main = effectsceneroot.GetComponentInChildren<Camera>();
			if(main != null) {
				main.depth = 6;
			}
			
			
			Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation>(true); 
			Animation MostLongestAnim = null;
			for(int i = 0; i < anim.Length; i++) {
				if (anim[i].clip == null) {
					continue;
				}
				if (MostLongestAnim == null) {
					MostLongestAnim = anim[i];
				} else {
					if (MostLongestAnim.clip.length < anim[i].clip.length) {
						MostLongestAnim = anim[i];
					}
				}
			}

			while(!MostLongestAnim.isPlaying) yield return null;
			while(MostLongestAnim.isPlaying) {
				if (m_bCancelEffect) break;
				yield return null;
			}
			float time = 0;
			float WaitTime = 1.05f;
			while(time <= WaitTime)
			{
				if (m_bCancelEffect) break;
				yield return null;
				
				time += Time.deltaTime;
			}
			
			FadeManager.BlackOut(s_WhiteFade);
			yield return new WaitForSeconds(s_WhiteFade);
			m_bInWhite = true;
			
			Destroy(effectsceneroot);
			effectsceneroot = null;
		}
	}
	
	/// <summary>
	/// Opens the tutorial explanation at world x and y 0, with z 3 less than the result window's,
	/// so it is layered over that window.
	/// </summary>
	GameObject TutorialMessageWindow(GameObject windowObj)
	{
		string body = MLTable.GetString(387); // 今回ドローした魔物は、プリズムルームのテーマを購入した際に使用できる魔物です。
		GameObject tutorialWnd = ShopAppScript.CallPoleMessageWindow(body); 
		Vector3 pos = new Vector3(0, 0, windowObj.transform.position.z - 3);
		tutorialWnd.transform.position = pos;
		
		return tutorialWnd;
	}
	
	/// <summary>
	/// Seconds for both the black-out that ends an effect and the fade back in under the result
	/// window.
	/// </summary>
	static float s_WhiteFade = 0.35f;
	/// <summary>
	/// Set once an effect has faded the screen out. The result code clears it and fades back in, so
	/// a draw without effects skips the fade-in.
	/// </summary>
	private bool m_bInWhite = false;
	
	/// <summary>
	/// Queues each telop line on the information bar for 1.5 s after its newlines are converted. A
	/// null or empty array does nothing.
	/// </summary>
	void ShowTelop(string[] telop)
	{
		if(telop == null || telop.Length <= 0)
		{
			return;
		}
		
		for(int i = 0; i < telop.Length; ++i)
		{
			string message = HTMLUtility.ProcessNewLine(telop[i]);
			m_InformationBar.PushMessage(message, 1.5f);
		}

	}

	/// <summary>
	/// Copies post-draw resources and monster counts from the exec response into the shop state and
	/// labels. It then gives the buy buttons the result for the slot type cached in ConfirmType.
	/// </summary>
	void UpdateResource(SIM_ShopPackGachaExec GachaData)
	{
		// リソースの数値を更新
		ShopAppScript.m_Resource.Resource = GachaData.resource;
		m_MonsterNow = GachaData.monster_now;
		m_MonsterMax = GachaData.monster_max;
		if ((bool)OwnMonster) {
			OwnMonster.Text = m_MonsterNow.ToString();
		}
		if ((bool)MaxMonster) {
			MaxMonster.Text = m_MonsterMax.ToString();
		}
		
		PackBuyButtons.SetGachaResponse(ConfirmType, GachaData);
	}

	/// <summary>
	/// One normal-pack draw session: a confirmation, then a loop whose passes send the exec
	/// request, play effects, show the result and read the player's choice. Only REPEAT loops, and
	/// it re-sends the request for the same pack and slot without a new confirmation.
	/// </summary>
	IEnumerator CoFlowCardDraw(string WndMessage) {
		GameObject WindowRootObj = ShopAppScript.CallPoleConfirmWindow(WndMessage);
		// ガイド
		if(TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK){
			GenericWindow wnd = WindowRootObj.GetComponentInChildren<GenericWindow>();
			wnd.SetTutorialArrow(GenericWindow.SE_KIND.BUTTON_DECIDE);
		}
		
		PoleGenericWindowScript window = WindowRootObj.GetComponent<PoleGenericWindowScript>();
		while(window.Status == PoleGenericWindowScript.STATUS.NONE){
			yield return null;
		}
		
		PoleGenericWindowScript.STATUS ret = window.Status;

		// Any status other than OK counts as a refusal. During the tutorial it rewinds to
		// PUSH_DRAW_BUTTON and shows the arrow on the buy buttons again.
		if( ret != PoleGenericWindowScript.STATUS.OK){
			// ガイド
			if(TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK 
			|| TutorialStep == TUTORIAL_STEP.PUSH_DRAW_BUTTON)
			{
				TutorialStep = TUTORIAL_STEP.PUSH_DRAW_BUTTON;
				PackBuyButtons.ShowTutorialArrow();
			}

			Destroy(WindowRootObj);
			yield break;
		}
		
		// ガイド
		if(TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK)
		{
			TutorialStep = TUTORIAL_STEP.SHOW_MESSAGE;
		}

		bool repeat = true;
		while(repeat)
		{
			// Init runs again on every pass, so a repeated draw uses the same pack id and slot as
			// the first.
			NetRequestPackExec.Init (CurrentPack.pack.id, ConfirmIndex);
		
			yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestPackExec));
			// A failed request closes the confirm window if it is still open and refreshes the
			// whole screen.
			if(NetRequestPackExec.IsError())
			{
				if(WindowRootObj != null)
				{
					Destroy(WindowRootObj);
					WindowRootObj = null;
				}
				Restart();
				yield break;
			}

			SIM_ShopPackGachaExec GachaData = NetRequestPackExec.ResponseData.data;

			CancelButtonBegin();

			// The confirm window exists only on the first pass; later passes skip the thunder
			// because it was nulled here.
			if(WindowRootObj != null)
			{
				yield return StartCoroutine(WindowThunder());
				
				Destroy(WindowRootObj);
				WindowRootObj = null;
			}
			
			if (ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag()) {
				// The fade is started without waiting, so it runs alongside the effect coroutine.
				StartCoroutine(BGMVolumeFade(1.0f, 0.0f, s_BGMFade));
				// 演出再生
				if (GachaData.element.Length <= 1) {
					yield return StartCoroutine(GachaEffectSingle());
				} else {
					yield return StartCoroutine(GachaEffectMutiple());
				}

				// 復帰処理

				if(ShopAppScript) ShopAppScript.RestoreCameras ();

				BGMManager.Stop();
				BGMManager.Play(BGMManager.RequestID.BGM_010);
			} else {
				// Without animations only one frame passes before the results are applied.
				yield return null;
			}

			// リソースの数値を更新
			UpdateResource(GachaData);
			
			// Non-monster prizes get no result window: the skip button is hidden and the screen
			// refreshes.
			if(GachaData.element[0].prize_type != (short)SimShopPackGachaExecResponse.PRIZE_TYPE.PRIZE_TYPE_MONSTER)
			{
				CancelButtonActivate(false);
				Restart();
				yield break;
			}
			
			ShopPackCardWindowScript.ButtonState Repeatable;
			// A repeat is offered only when the response reports a next_multi_num of 1 or more.
			if(GachaData.next_multi_num >= 1)
			{
				// 連打可能
				Repeatable = ShopPackCardWindowScript.ButtonState.NORMAL;
			}
			else
			{
				// 連打不可能
				Repeatable = ShopPackCardWindowScript.ButtonState.DISABLE;
			}

			ShopPackCardWindowScript.ButtonState ToDungeon;
			if(CurrentPack.IsDungeonPack())
			{
				// ダンジョン遷移可能
				ToDungeon = ShopPackCardWindowScript.ButtonState.NORMAL;
			}
			else
			{
				// ダンジョン遷移不可能
				ToDungeon = ShopPackCardWindowScript.ButtonState.HIDE;
			}

			if(GachaData.element.Length <= 1)
			{
				// 単発
				
				SIM_ShopPackGachaExec.Element element = GachaData.element[0];
				

				ShopPackCardWindowScript.ButtonState Sellable;
				// Selling needs the id of the new unit; 0 means no unit was added, so the sell
				// button is disabled.
				if( element.add_u_id != 0)
				{
					Sellable = ShopPackCardWindowScript.ButtonState.NORMAL;
				}
				else
				{
					Sellable = ShopPackCardWindowScript.ButtonState.DISABLE;
				}
				
				
				GameObject windowObj = ShopAppScript.CallCardWindow( );
				
				ShopPackCardWindowScript windowScript = windowObj.GetComponent<ShopPackCardWindowScript>();
				windowScript.SetInitData(element.monster, Repeatable, Sellable, ToDungeon );


				// Input stays locked through the fade-in and the review wait, so the result window
				// can't be answered before they finish.
				if(UIManager.instance != null){
					UIManager.instance.LockInput();
				}

				yield return null;
				
				if(m_bInWhite){
					m_bInWhite = false;
					FadeManager.BlackIn(s_WhiteFade);
					yield return new WaitForSeconds(s_WhiteFade);
				}
				
				//ターゲットデータ
				if (LormeniaNoahHandler.GetInstance().EnableReviewFlag())
				{
					MonsterDataBase.Monster mns = AppGlobal.GetMonster(element.monster.m_id);
					switch (mns.rarity)
					{
					case (int)MonsterDataBase.Monster.Rarity.SRARE:
					case (int)MonsterDataBase.Monster.Rarity.LEGEND:
						yield return new WaitForSeconds (3.8f);
						
						LormeniaNoahHandler.GetInstance().Review();

						yield return new WaitForSeconds (1.0f);
						break;
					}
				}

				if(UIManager.instance != null){
					UIManager.instance.UnlockInput();
				}

				CancelButtonActivate(false);

				// ガイド
				if(TutorialStep == TUTORIAL_STEP.SHOW_MESSAGE)
				{
					yield return new WaitForSeconds(1f);
					
					GameObject tutorialWnd = TutorialMessageWindow(windowObj);
					
					PoleGenericWindowScript tutorialWindow = tutorialWnd.GetComponent<PoleGenericWindowScript>();
					while(tutorialWindow.Status == PoleGenericWindowScript.STATUS.NONE){
						yield return null;
					}
					Destroy(tutorialWnd);
					TutorialStep = TUTORIAL_STEP.PUSH_CARD_OK;
				}

				if(TutorialStep == TUTORIAL_STEP.PUSH_CARD_OK)
				{
					windowScript.SetTutorialArrow();
					TutorialStep = TUTORIAL_STEP.RETURN_TO_CITY;
				}

				ShowTelop(GachaData.telop);

				while(windowScript.Status == ShopPackCardWindowScript.STATUS.NONE){
					yield return null;
				}

				ShopPackCardWindowScript.STATUS retcard = windowScript.Status;

				// A 0.25 s pause follows the choice before the window is closed and destroyed.
				yield return new WaitForSeconds(0.25f);
				windowScript.Close();
				
				GameObject.DestroyObject(windowObj);
				
				// OK and unknown statuses refresh the screen. REPEAT runs another pass, SELL opens
				// the sale confirmation, and DUNGEON leaves for the pack's dungeon.
				switch(retcard)
				{
				case ShopPackCardWindowScript.STATUS.OK:
					repeat = false;
					Restart();
					break;
				case ShopPackCardWindowScript.STATUS.REPEAT:
					repeat = true;
					break;
				case ShopPackCardWindowScript.STATUS.SELL:
					repeat = false;
					ToCardSell();
					break;
				case ShopPackCardWindowScript.STATUS.DUNGEON:
					repeat = false;
					ToAction();
					break;
				default:
					repeat = false;
					Restart();
					break;
				}
			}
			else
			{
				// 複数
				
				GameObject windowObj = ShopAppScript.CallMultiCardWindow( );
									
				ShopPackMultipleCardWindowScript windowScript = windowObj.GetComponentInChildren<ShopPackMultipleCardWindowScript>();
				// The multi-card window takes booleans derived from the same button states as the
				// single window.
				windowScript.SetInitData(CurrentPack.pack.name, GachaData, Repeatable == ShopPackCardWindowScript.ButtonState.NORMAL, ToDungeon == ShopPackCardWindowScript.ButtonState.NORMAL );

				yield return null;
				if(m_bInWhite){
					m_bInWhite = false;
					FadeManager.BlackIn(s_WhiteFade);
					yield return new WaitForSeconds(s_WhiteFade);
				}
				
				CancelButtonActivate(false);

				// ガイド
				if(TutorialStep == TUTORIAL_STEP.SHOW_MESSAGE)
				{
					yield return new WaitForSeconds(1f);
					
					GameObject tutorialWnd = TutorialMessageWindow(windowObj);
					
					PoleGenericWindowScript tutorialWindow = tutorialWnd.GetComponent<PoleGenericWindowScript>();
					while(tutorialWindow.Status == PoleGenericWindowScript.STATUS.NONE){
						yield return null;
					}
					Destroy(tutorialWnd);
					TutorialStep = TUTORIAL_STEP.PUSH_CARD_OK;
				}

				if(TutorialStep == TUTORIAL_STEP.PUSH_CARD_OK)
				{
					windowScript.SetTutorialArrow();
					TutorialStep = TUTORIAL_STEP.RETURN_TO_CITY;
				}

				ShowTelop(GachaData.telop);

				while(windowScript.Status == ShopPackMultipleCardWindowScript.STATUS.NONE){
					yield return null;
				}
				
				ShopPackMultipleCardWindowScript.STATUS retcard = windowScript.Status;
				

				yield return new WaitForSeconds(0.25f);
				
				GameObject.DestroyObject(windowObj);
				
				// The multi-card window has no SELL case; any status other than REPEAT or DUNGEON
				// refreshes the screen.
				switch(retcard)
				{
				case ShopPackMultipleCardWindowScript.STATUS.OK:
					repeat = false;
					Restart();
					break;
				case ShopPackMultipleCardWindowScript.STATUS.REPEAT:
					repeat = true;
					break;
				case ShopPackMultipleCardWindowScript.STATUS.DUNGEON:
					repeat = false;
					ToAction();
					break;
				default:
					repeat = false;
					Restart();
					break;
				}
			}
		}

		// ガイド
		if(TutorialStep == TUTORIAL_STEP.RETURN_TO_CITY)
		{
			m_MenuBtn.SetTutorialArrow();
			TutorialStep = TUTORIAL_STEP.END;
		}

		CancelButtonActivate(false);
	}

	/// <summary>
	/// Set while a draw session runs, so a second tap can't start a parallel one.
	/// </summary>
	bool m_CardDrawStarted = false;
	/// <summary>
	/// Returns at once if a draw is already running. The flag is cleared only after CoFlowCardDraw
	/// ends, which includes its early exits, since those are yield breaks inside the nested
	/// coroutine.
	/// </summary>
	IEnumerator CoFlowCardDrawMng(string WndMessage) {

		if(m_CardDrawStarted){
			yield break;
		}
		m_CardDrawStarted = true;

		// カードを引く		
		yield return StartCoroutine(CoFlowCardDraw(WndMessage));
		m_CardDrawStarted = false;

		yield break;
	}

	void CallCardFlow(string WndMessage)
	{
		StartCoroutine(CoFlowCardDrawMng(WndMessage));
	}
	
	/// <summary>
	/// Makes the sell handler current so the confirm window's buttons reach it. The message names
	/// the first result's monster and puts a fixed 10 in [VALUE_01].
	/// </summary>
	public void ToCardSell()
	{
		CurrentSub = SubSellConfirm;
		
		string MonsName = Report.GetMonsterName (NetRequestPackExec.ResponseData.data.element[0].monster);
		
		string message = MLTable.GetString(160); // [MONSTER_01]を[VALUE_01]GPでスクラップにしますか？
		message = message.Replace("[MONSTER_01]", MonsName);
		message = message.Replace("[VALUE_01]", 10.ToString());
		
		SubSellConfirm.Call(this, message);
	}

	/// <summary>
	/// Deletes the unit added by the last draw, using its add_u_id, only when the first result is a
	/// monster; otherwise it just refreshes.
	/// </summary>
	void SellCard()
	{
		if(NetRequestPackExec.ResponseData.data.element[0].prize_type == (short)SimShopPackGachaExecResponse.PRIZE_TYPE.PRIZE_TYPE_MONSTER){
			NetRequestDelete.Init(NetRequestPackExec.ResponseData.data.element[0].add_u_id);
			ShopAppScript.m_NetAccess.ProcessNetAccess(NetRequestDelete, new Shop.Done(DoneSellCard));
		}else{
			Restart();
		}
	}

	/// <summary>
	/// On success, reports the sale on the information bar; either way the screen refreshes.
	/// </summary>
	void DoneSellCard()
	{
		if(NetRequestDelete.IsError())
		{
			Restart();
		}
		else
		{
			string MonsName = Report.GetMonsterName (NetRequestPackExec.ResponseData.data.element[0].monster);
			string message = MLTable.GetString(369); // [MONSTER_01]を[VALUE_01]GPでスクラップにしました。
			message = message.Replace("[MONSTER_01]", MonsName);
			message = message.Replace("[VALUE_01]", 10.ToString());
			m_InformationBar.PushMessage(message, 1.5f);
			Restart();
		}
	}

	/// <summary>
	/// Stores the pack id in AppGlobal.ShopActDungeon before leaving. InitPacks later reads it to
	/// reselect this pack.
	/// </summary>
	void ToAction()
	{
		AppGlobal.ShopActDungeon = CurrentPack.pack.id;
		ShopAppScript.ToAction();
	}
	
	void TapCollection()
	{
		ShopAppScript.ToCollection();
	}

    void TapPackHistory()
    {
		ShopAppScript.CallHistoryWindow();
    }

	/// <summary>
	/// Shows or hides the collection and history buttons. Activating also refetches the list and
	/// hides the skip button; deactivating leaves everything else as it is.
	/// </summary>
	public void Activate(bool bActive)
	{
		CollectionButton.gameObject.SetActive(bActive);
		PackHistoryButton.gameObject.SetActive(bActive);

		if(bActive)
		{
			Restart();
			m_BtnCancel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only raises the flag; the effect coroutines stop at their next poll.
	/// </summary>
	void TapCancel()
	{
		m_bCancelEffect = true;
	}

	#region Box Gacha 
	/// <summary>
	/// Opens the lineup only when the shop script is present and a pack is selected.
	/// </summary>
	void TapLineup()
	{
		if(ShopAppScript && CurrentPack != null)
		{
			ShopAppScript.CallLineupWindow(CurrentPack);
		}
	}
	/// <summary>
	/// Set while a box session runs, so a second tap on a box pack is ignored.
	/// </summary>
	bool m_BoxStarted = false;
	/// <summary>
	/// Ends the outer loop in CoFlowBoxGachaMng. It is set on request errors, when the box window
	/// is closed, and after non-monster prizes.
	/// </summary>
	bool m_FlowCancel = false;
	/// <summary>
	/// Set once an exec request has been sent, so the end of the box session refreshes the main
	/// pack list.
	/// </summary>
	bool m_NeedRestart = false;
	/// <summary>
	/// Box window components, valid only during a box session. The effect coroutines hide this
	/// window, and the box flow shows it again.
	/// </summary>
	private PoleGenericWindowScript m_BoxGachaWindowObj = null;
	private ShopPackBoxGachaWindowScript m_BoxGachaWindow = null;
	#region Button Refresh
	/// <summary>
	/// True when any of the three slots differs in type, card count or button name between two pack
	/// snapshots.
	/// </summary>
	private bool ShowButtonChanged(SIM_ShopPack before, SIM_ShopPack next) {
		if (before.g1_type != next.g1_type) { return true; }
		if (before.g2_type != next.g2_type) { return true; }
		if (before.g3_type != next.g3_type) { return true; }
		if (before.g1_card_num != next.g1_card_num) { return true; }
		if (before.g2_card_num != next.g2_card_num) { return true; }
		if (before.g3_card_num != next.g3_card_num) { return true; }
		if (before.g1_button_name != next.g1_button_name) { return true; }
		if (before.g2_button_name != next.g2_button_name) { return true; }
		if (before.g3_button_name != next.g3_button_name) { return true; }
		return false;
	}
	/// <summary>
	/// Compares only the first pack of each box list. It returns false when either side is null, as
	/// on a session's first pass and after a refill or refresh.
	/// </summary>
	private bool ShowButtonChanged(Shop.CNetBoxListRequest before, Shop.CNetBoxListRequest next) {
		if (before == null || next == null) { return false; }
		return ShowButtonChanged(before.ResponseData.data.packs[0],next.ResponseData.data.packs[0]);
	}
	/// <summary>
	/// Builds the change notice: a header and three line breaks, then one line per slot. When both
	/// old and new types are non-zero it shows the old count and name, a separator string, then the
	/// new ones. A slot going from type 0 to non-zero uses a second template with the new count and
	/// name. Slots that become 0 or stay 0 add nothing.
	/// </summary>
	private string ButtonChangeMessage(SIM_ShopPack before, SIM_ShopPack next) {
		string message = MLTable.GetString(2102); // 告知文「更新によりボタンが変わりました」
		message += "\n\n\n";
		for (int i = 0; i < 3; i++) {
			int bt = GetButtonType(before,i);
			int at = GetButtonType(next,i);
			if ((bt != 0) && (at != 0)) {
				// 両方とも単発以外
				message += ButtonNumAndName(before,i) + " " + MLTable.GetString(1254) + " " + ButtonNumAndName(next,i) + "\n";
			} else if ((bt == 0) && (at != 0)) {
				string rottxt = MLTable.GetString(2122);
				rottxt = rottxt.Replace("[VALUE_01]", GetDrawCardNum(next,i));
				rottxt = rottxt.Replace("[VALUE_02]", GetButtonName(next,i));
				message += rottxt;
			}
		}
		return message;
	}
	private string ButtonChangeMessage(Shop.CNetBoxListRequest before, Shop.CNetBoxListRequest next) {
		if (before == null || next == null) { return string.Empty; }
		return ButtonChangeMessage(before.ResponseData.data.packs[0],next.ResponseData.data.packs[0]);
	}
	/// <summary>
	/// Maps slots 0 to 2 onto the g1 to g3 fields; any other index falls back to slot 0, as in the
	/// two getters below.
	/// </summary>
	private int GetButtonType(SIM_ShopPack pack,int index) {
		switch(index) {
		case 0:
			return pack.g1_type;
		case 1:
			return pack.g2_type;
		case 2:
			return pack.g3_type;
		default:
			break;
		}
		return pack.g1_type;
	}
	private string GetDrawCardNum(SIM_ShopPack pack,int index) {
		switch(index) {
		case 0:
			return pack.g1_card_num.ToString();
		case 1:
			return pack.g2_card_num.ToString();
		case 2:
			return pack.g3_card_num.ToString();
		default:
			break;
		}
		return pack.g1_card_num.ToString();
	}
	private string GetButtonName(SIM_ShopPack pack,int index) {
		switch(index) {
		case 0:
			return pack.g1_button_name;
		case 1:
			return pack.g2_button_name;
		case 2:
			return pack.g3_button_name;
		default:
			break;
		}
		return pack.g1_button_name;
	}
	/// <summary>
	/// Fills the count into [VALUE_01] of the template, then appends a space and the button name.
	/// </summary>
	private string ButtonNumAndName(SIM_ShopPack pack,int index) {
		string num = GetDrawCardNum(pack,index);
		string name = GetButtonName(pack,index);
		string basetxt = MLTable.GetString(2100); // [VALUE_01]回
		basetxt = basetxt.Replace("[VALUE_01]",num);
		basetxt += " ";
		basetxt += name;
		return basetxt;
	}
	/// <summary>
	/// Shifts local z by offsetz; the box window is moved by +1.
	/// </summary>
	private void WindowOffsetZ(GameObject obj,float offsetz = -1.0f) {
		Vector3 pos = obj.transform.localPosition;
		pos.z += offsetz;
		obj.transform.localPosition = pos;
	}
	#endregion

	#region CoFlowBoxGachaMng
	public void OnTappedBox(ShopPackData pack) {
		StartCoroutine(CoFlowBoxGachaMng(pack));
	}

	/// <summary>
	/// Owns one box session. It creates the box window and runs CoFlowBoxGacha until a pass sets
	/// m_FlowCancel. It then destroys the window, clears the list so the next session starts with
	/// no previous snapshot, and refreshes the main list if a draw was sent.
	/// </summary>
	IEnumerator CoFlowBoxGachaMng(ShopPackData pack) {
		if(m_BoxStarted){
			yield break;
		}
		m_BoxStarted = true;
        m_FlowCancel = false;
        m_NeedRestart = false;
        NetRequestBoxList = null; // 初期化したら更新がかかるには必要だった
		GameObject windowObj =  GameObject.Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopBoxGachaWindow")) as GameObject;
        SceneManager.AppendSceneRoot(windowObj);
        WindowOffsetZ(windowObj, 1.0f);
		m_BoxGachaWindowObj = windowObj.GetComponent<PoleGenericWindowScript>();
        m_BoxGachaWindow = windowObj.GetComponentInChildren<ShopPackBoxGachaWindowScript>();

        while(!m_FlowCancel) {
			yield return StartCoroutine(CoFlowBoxGacha(pack));
        }
		Destroy(m_BoxGachaWindowObj.gameObject);
        m_BoxGachaWindowObj = null;
        m_BoxGachaWindow = null;
        NetRequestBoxList = null;
        if(m_NeedRestart) { 
			Restart();
		}
        m_BoxStarted = false;
	}
	#endregion

	/// <summary>
	/// Completion callback for a CP purchase in the box flow. CoFlowBoxGacha reads the outcome
	/// itself through GetResult, so this only updates CP in the shop and the box window.
	/// </summary>
	private void DoneBoxPurchase(CPPurchaseFlowScript.RESULT result, int cp) {
        if (result == CPPurchaseFlowScript.RESULT.DONE) {
            ShopAppScript.m_Resource.SetCP(cp);
            if (m_BoxGachaWindow != null) {
                m_BoxGachaWindow.SetCP(cp);
            }
        }
    }
    /// <summary>
    /// One pass of a box session. It reloads the box list, announces a refill or button change
    /// against the previous snapshot, and waits for a slot or refresh choice. Then it confirms
    /// (buying CP if needed), executes the draw, plays effects and shows results. Returning without
    /// m_FlowCancel makes the manager run another pass, which reloads the list.
    /// </summary>
    IEnumerator CoFlowBoxGacha(ShopPackData pack) {

		// The previous response is kept locally to compare remaining count and buttons with the
		// new one.
		var beforeNetRequestBoxList = NetRequestBoxList;
		NetRequestBoxList = new Shop.CNetBoxListRequest();
		NetRequestBoxList.id = pack.pack.id;
		yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestBoxList));
		// A failed list load ends the session without a refresh, unless an earlier pass already
		// set m_NeedRestart.
		if (NetRequestBoxList.IsError()) {
			NetRequestBoxList = null;
			m_FlowCancel = true;
			yield break;
		}
		ShopAppScript.m_Resource.Resource = NetRequestBoxList.ResponseData.data.resource;
        // A rise in all_remain means the box was refilled. Example: 3 left before and 50 now shows
        // the notice and drops the old snapshot, so the window and the button check treat the new
        // list as fresh.
        if ((beforeNetRequestBoxList != null)
            && (beforeNetRequestBoxList.ResponseData.data.all_remain < NetRequestBoxList.ResponseData.data.all_remain)
        ) {
            // 再更新が有効だった場合にメッセージを出して切り替える
            string message = MLTable.GetString(576);
            m_InformationBar.PushMessage(message, 1.5f);
            beforeNetRequestBoxList = null;
        }
        var beforeList = (beforeNetRequestBoxList != null) ? beforeNetRequestBoxList.ResponseData.data : null;
        m_BoxGachaWindow.SetInitData(NetRequestBoxList.ResponseData.data,beforeList);
        // 押した直後に画面遷移すると画面遷移中に表示発動するので、ターゲット変更の件を告知するメッセージウィンドウは、ここで表示する
        if (ShowButtonChanged(beforeNetRequestBoxList,NetRequestBoxList)) {
            string message = ButtonChangeMessage(beforeNetRequestBoxList,NetRequestBoxList);
            GameObject windowObj = ShopAppScript.CallPoleTextAreaWindow(message);
            PoleGenericWindowScript window = windowObj.GetComponent<PoleGenericWindowScript>();
            while(window.Status == PoleGenericWindowScript.STATUS.NONE) {
                yield return null;
            }
            Destroy(windowObj);
        }

        // ここからはパックガチャと完全に同じ
        ShopPackData packdata = null;
        GameObject WindowRootObj = null;
        // Loops until a slot is confirmed. Declining a refresh, a CP purchase or the confirmation
        // clears packdata and returns to waiting for a button.
        do {
            // Result is reset before waiting, so the choice made on the previous pass can't fire
            // again.
            m_BoxGachaWindow.Result = ShopPackBoxGachaWindowScript.SELECT.NONE;
            while ((m_BoxGachaWindowObj.Status == PoleGenericWindowScript.STATUS.NONE) && (m_BoxGachaWindow.Result == ShopPackBoxGachaWindowScript.SELECT.NONE)) {
                yield return null;
            }
            // A box window status other than NONE means the player closed it, which ends the
            // session.
            if (m_BoxGachaWindowObj.Status != PoleGenericWindowScript.STATUS.NONE) {
                m_FlowCancel = true;
                yield break;
            }
            int resultIndex = 0; //0 BT1 1 BT2 2 BT3
            switch (m_BoxGachaWindow.Result) {
            case ShopPackBoxGachaWindowScript.SELECT.BUTTON_1:
                resultIndex = 0;
                break;
            case ShopPackBoxGachaWindowScript.SELECT.BUTTON_2:
                resultIndex = 1;
                break;
            case ShopPackBoxGachaWindowScript.SELECT.BUTTON_3:
                resultIndex = 2;
                break;
            case ShopPackBoxGachaWindowScript.SELECT.REFRESH:
                {
                    // 更新してもいいよね
                    string message = MLTable.GetString(574);
                    GameObject ConfirmWindowObj = ShopAppScript.CallPoleConfirmWindow(message);
                    PoleGenericWindowScript window = ConfirmWindowObj.GetComponent<PoleGenericWindowScript>();
                    while(window.Status == PoleGenericWindowScript.STATUS.NONE){
							yield return null;
					}
                    PoleGenericWindowScript.STATUS doreset = window.Status;
                    Destroy(ConfirmWindowObj);
                    if (doreset != PoleGenericWindowScript.STATUS.OK) {
                        packdata = null;
                        continue;
                    }
                    NetRequestBoxList = null; //リザルトチェックでNetRequestBoxListを使って何かをしていたので消します
                    NetRequestBoxUpdateList.id = pack.pack.id;
                    yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestBoxUpdateList));
                    if (NetRequestBoxUpdateList.IsError()) {
                        m_FlowCancel = true;
                        yield break; // ここの場合リクエスト抜けてる可能性があるので最上位更新
                    }
                    string info = MLTable.GetString(575); // 再更新が完了したことを告知する
                    m_InformationBar.PushMessage(info, 1.5f);
                    // After a successful refresh the pass ends. The next pass reloads the list
                    // with no previous snapshot, so no refill or change notice appears.
                    yield break;
                }
            default:
                m_FlowCancel = true; // 設定上はもう呼ばれる事のない想定
                yield break;
            }
            // ここでスロットボタンは切り替えられます。
            packdata = new ShopPackData();
			// The pack is rebuilt from the freshly loaded box list, so the slot data reflects the
			// current box contents.
			packdata.Init(NetRequestBoxList.ResponseData.data.packs[0], ShopAppScript.m_Resource, NetRequestBoxList.ResponseData.data.actplay_level);
            CurrentPack = packdata;
            ConfirmIndex = resultIndex;
	        ConfirmType = CurrentPack.GetType(resultIndex);

            bool CPCanceled = false;
            // Repeats the CP purchase while the slot still can't be drawn; any result other than
            // DONE goes back to slot selection.
            while (CurrentPack.GetType(ConfirmIndex) == (int)SIM_ShopPack.BuyType.BUYTYPE_CP && !CurrentPack.Drawable(ConfirmIndex)) {
                m_CPPurchaseFlow.Begin(ShopAppScript.m_Resource.Resource.cp, new CPPurchaseFlowScript.Done(DoneBoxPurchase));
                while(m_CPPurchaseFlow.GetResult() == CPPurchaseFlowScript.RESULT.NONE) {
                    yield return null;
                }
                if (m_CPPurchaseFlow.GetResult() != CPPurchaseFlowScript.RESULT.DONE) {
                    CPCanceled = true;
                    break;
                }
            }
            if (!CPCanceled) {
                int use_point = CurrentPack.GetPoint(ConfirmIndex);
                // Unlike the normal flow, the shown cost is the slot's point value as is, and the
                // count comes from GetCardNum.
                int card_num = CurrentPack.GetCardNum(ConfirmIndex);

                string message = MLTable.GetString(360);
                message = message.Replace("[TICKET_01]", CurrentPack.GetTicketName(ConfirmIndex));
                message = message.Replace("[VALUE_01]", use_point.ToString());
                message = message.Replace("[VALUE_02]", card_num.ToString());

                WindowRootObj = ShopAppScript.CallPoleConfirmWindow(message);
                PoleGenericWindowScript window = WindowRootObj.GetComponent<PoleGenericWindowScript>();
                while (window.Status == PoleGenericWindowScript.STATUS.NONE) {
                    yield return null;
                }
                PoleGenericWindowScript.STATUS ret = window.Status;
                if (ret != PoleGenericWindowScript.STATUS.OK) {
                    Destroy(WindowRootObj);
                    WindowRootObj = null;
                    packdata = null;
                }
            } else {
                packdata = null;
            }
        } while (packdata == null);

        NetRequestPackExec.Init(CurrentPack.pack.id, ConfirmIndex);

        yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestPackExec));
        // An exec error still sets m_NeedRestart, so the main list is refetched when the session
        // closes.
        if (NetRequestPackExec.IsError()) {
            if (WindowRootObj != null) {
                Destroy(WindowRootObj);
                WindowRootObj = null;
            }
            // ここの場合リクエスト抜けてる可能性があるので最上位更新
            m_NeedRestart = true;
            m_FlowCancel = true;
            yield break;
        }
        // Past this point the server has processed the draw, so the main list is refreshed when
        // the session ends.
        m_NeedRestart = true;

        SIM_ShopPackGachaExec GachaData = this.NetRequestPackExec.ResponseData.data;

        CancelButtonBegin();

        if (WindowRootObj != null) {
            yield return StartCoroutine(WindowThunder());

            Destroy(WindowRootObj);
            WindowRootObj = null;
        }

        if(ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag()) {
            StartCoroutine(BGMVolumeFade(1.0f, 0.0f, s_BGMFade));
            // 演出再生
            if(GachaData.element.Length <= 1) {
                yield return StartCoroutine(GachaEffectSingle());
            } else {
                yield return StartCoroutine(GachaEffectMutiple());
            }

            // 復帰処理
            // カード選択用の画面の表示
            if (m_BoxGachaWindowObj)	{
                // The effect coroutines hid the box window, so it is shown again here; without
                // animations it was never hidden.
                m_BoxGachaWindowObj.gameObject.SetActive(true);
            }

            if(ShopAppScript) { ShopAppScript.RestoreCameras(); }

            BGMManager.Stop();
            BGMManager.Play(BGMManager.RequestID.BGM_010);
        } else {
            yield return null;
        }

        // リソースの数値を更新
        UpdateResource(GachaData);

        // A non-monster prize ends the whole box session instead of only this pass.
        if (GachaData.element[0].prize_type != (short)SimShopPackGachaExecResponse.PRIZE_TYPE.PRIZE_TYPE_MONSTER) {
            CancelButtonActivate(false);
            m_NeedRestart = true;
            m_FlowCancel = true;
            yield break;
        }

        // ボックスではリピートアボートを入れない
        ShopPackCardWindowScript.ButtonState Repeatable = ShopPackCardWindowScript.ButtonState.HIDE;
		// ボックスではダンジョン遷移不可能
        ShopPackCardWindowScript.ButtonState ToDungeon = ShopPackCardWindowScript.ButtonState.HIDE;

        if (GachaData.element.Length <= 1) {
            // 単発
            SIM_ShopPackGachaExec.Element element = GachaData.element[0];

            ShopPackCardWindowScript.ButtonState Sellable;
            if (element.add_u_id != 0) {
                Sellable = ShopPackCardWindowScript.ButtonState.NORMAL;
            } else {
                Sellable = ShopPackCardWindowScript.ButtonState.DISABLE;
            }
            // 結果行き
            GameObject windowObj = ShopAppScript.CallCardWindow();

            ShopPackCardWindowScript windowScript = windowObj.GetComponent<ShopPackCardWindowScript>();
            windowScript.SetInitData(element.monster, Repeatable, Sellable, ToDungeon);


            if (UIManager.instance != null) {
                UIManager.instance.LockInput();
            }

            yield return null;

            if (m_bInWhite) {
                m_bInWhite = false;
                FadeManager.BlackIn(s_WhiteFade);
                yield return new WaitForSeconds(s_WhiteFade);
            }

            //ターゲットデータ
			if (LormeniaNoahHandler.GetInstance().EnableReviewFlag())
			{
				MonsterDataBase.Monster mns = AppGlobal.GetMonster(element.monster.m_id);
				switch (mns.rarity)
				{
				case (int)MonsterDataBase.Monster.Rarity.SRARE:
				case (int)MonsterDataBase.Monster.Rarity.LEGEND:
					yield return new WaitForSeconds (3.8f);
					
					LormeniaNoahHandler.GetInstance().Review();
					
					yield return new WaitForSeconds (1.0f);
					break;
				}
			}
			
			if (UIManager.instance != null) {
                UIManager.instance.UnlockInput();
            }

            CancelButtonActivate(false);

            ShowTelop(GachaData.telop);

            while (windowScript.Status == ShopPackCardWindowScript.STATUS.NONE) {
                yield return null;
            }
            ShopPackCardWindowScript.STATUS retcard = windowScript.Status;
            // 閉じ処理
            yield return new WaitForSeconds(0.25f);
            windowScript.Close();
            GameObject.DestroyObject(windowObj);
            // Only SELL does more work. Every choice then ends this pass, and the manager reloads
            // the list for the next one.
            switch (retcard) {
            case ShopPackCardWindowScript.STATUS.SELL:
				yield return StartCoroutine (BoxSellFlow());
                break;
            default:
                // 何れにしても抜けます
                break;
            }
        } else {
            // 複数
            GameObject windowObj = ShopAppScript.CallMultiCardWindow();

            ShopPackMultipleCardWindowScript windowScript = windowObj.GetComponentInChildren<ShopPackMultipleCardWindowScript>();
            windowScript.SetInitData(CurrentPack.pack.name, GachaData, Repeatable == ShopPackCardWindowScript.ButtonState.NORMAL, ToDungeon == ShopPackCardWindowScript.ButtonState.NORMAL);

            yield return null;
            if (m_bInWhite) {
                m_bInWhite = false;
                FadeManager.BlackIn(s_WhiteFade);
                yield return new WaitForSeconds(s_WhiteFade);
            }

            CancelButtonActivate(false);

            ShowTelop(GachaData.telop);

            while (windowScript.Status == ShopPackMultipleCardWindowScript.STATUS.NONE) {
                yield return null;
            }

            ShopPackMultipleCardWindowScript.STATUS retcard = windowScript.Status;


            yield return new WaitForSeconds(0.25f);

            // The multi-card choice is read but not acted on; the pass ends after the window is
            // destroyed.
            GameObject.DestroyObject(windowObj);

            // 結果画面から戻ることはないだろう
            // 何れにしても抜けます
        }

        CancelButtonActivate(false);
    }

	/// <summary>
	/// Box-session version of the sale: confirm, delete the unit added by the draw, and report it
	/// on the information bar. Refusal or a request error returns quietly. m_NeedRestart is already
	/// set, so the main list is refreshed when the session ends.
	/// </summary>
	IEnumerator BoxSellFlow()
	{
		string MonsName = Report.GetMonsterName (NetRequestPackExec.ResponseData.data.element[0].monster);

		string message = MLTable.GetString(160); // [MONSTER_01]を[VALUE_01]GPでスクラップにしますか？
		message = message.Replace("[MONSTER_01]", MonsName);
		message = message.Replace("[VALUE_01]", 10.ToString());

		GameObject WindowRootObj = ShopAppScript.CallPoleConfirmWindow(message);
		PoleGenericWindowScript window = WindowRootObj.GetComponent<PoleGenericWindowScript>();
		while(window.Status == PoleGenericWindowScript.STATUS.NONE){
			yield return null;
		}
		PoleGenericWindowScript.STATUS ret = window.Status;
		Destroy(WindowRootObj);
		if(ret != PoleGenericWindowScript.STATUS.OK){
			yield break;
		}

		// The unit id comes from the last exec response, which this pass has just filled.
		NetRequestDelete.Init(NetRequestPackExec.ResponseData.data.element[0].add_u_id);
		yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestDelete));
		if(NetRequestDelete.IsError()){
			yield break;
		}

		string SoldName = Report.GetMonsterName (NetRequestPackExec.ResponseData.data.element[0].monster);
		string report = MLTable.GetString(369); // [MONSTER_01]を[VALUE_01]GPでスクラップにしました。
		report = report.Replace("[MONSTER_01]", SoldName);
		report = report.Replace("[VALUE_01]", 10.ToString());
		m_InformationBar.PushMessage(report, 1.5f);
	}
	#endregion
}
