/*
 * Builds and drives the rows of the arena point shop list. Each row is an APS_ListItem that keeps
 * the id passed back to ArenaPointShopApplication on tap, with a child view placed beneath it.
 * APS_ListItemD serves goods paid with a counted item (key_num against need_key_num), and
 * APS_ListItemN serves goods bought with points. APS_ListItemN further delegates to a GoodsDetail
 * chosen by goods type. The GoodsInfo classes read one goods entry from a JSON dictionary, create
 * the row objects in MakeObject and open the detail or exchange dialogs. Their CreateSortValue
 * methods compute ordering keys that push unavailable goods later.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("Scripts/Arena/PointShop/ListItem")]
public class APS_ListItem : ActUIDragBase
{
	/// <summary>
	/// Called with true when input starts on the row and with false when it leaves.
	/// </summary>
	public delegate void delegateActiveDetail(bool _is_active);


#region 連携変数
	public ArenaPointShopApplication scriptApplication;
	public SystemText_Active2Script[] textInfo;
#endregion
#region ローカル変数
	/// <summary>
	/// Holds the _num_id given to MakeObject. The tap handlers pass it back to the application to
	/// identify the goods.
	/// </summary>
	protected	int						numSortValue;
	protected	delegateActiveDetail	methodActiveDetail;
#endregion



	public int GetNumSortValue()
	{
		return this.numSortValue;
	}

	public void SetNumSortValue(int _num_id)
	{
		this.numSortValue = _num_id;
	}

	public void SetDelegateDetailButton(delegateActiveDetail _method_active_detail)
	{
		this.methodActiveDetail = _method_active_detail;
	}

	public void UpdateView_textInfo(int _index, string _string_text)
	{
		// Indices at or past the length of textInfo are ignored, so a row with fewer slots drops
		// the extra texts.
		if(_index < this.textInfo.Length) {
			this.textInfo[_index].Text = _string_text;
		}
	}

	public override void OnInputStart()
	{
		if(this.methodActiveDetail != null) {
			this.methodActiveDetail(true);
		}
	}
	public override void OnInputExit()
	{
		if(this.methodActiveDetail != null) {
			this.methodActiveDetail(false);
		}
	}

	/// <summary>
	/// A tap on the row opens the detail dialog. The exchange dialog is reached through TapTryBuy
	/// from the child view.
	/// </summary>
	public override void OnButtonTap()
	{
		this.scriptApplication.OpenDetailDialog(this.numSortValue);
	}

	public void TapTryBuy()
	{
		this.scriptApplication.OpenTryBuyDialog(this.numSortValue);
	}
}

[AddComponentMenu("Scripts/Arena/PointShop/ListItem")]
public abstract class APS_ListItemC : ActUIDragBase
{
	/// <summary>
	/// Values run from -1 for NONE to 10 for MAX, and ReadJSON accepts only the values strictly
	/// between these two.
	/// </summary>
	public enum GOODS_TYPE
	{
		NONE = -1,
		COMMANDER = 0,
		UNIT,
		UP_UNIT_COST,
		ADD_CITY_BASE,
		DUMMY_4,
		DUMMY_5,
		DUMMY_6,
		DUMMY_7,
		DUMMY_8,
		TICKET,
		MAX,
	}


#region アイテム情報
	[System.Serializable]
	public abstract class GoodsInfo
	{
		public GOODS_TYPE		enumGoodsType;
		public int				numGoodsID;
		public string			stringTitle;
		public string			stringContent;


		public abstract GameObject MakeObject(ArenaPointShopApplication _application, int _num_id);
		public abstract void OpenDetailDialog(ArenaPointShopApplication _application, int _num_id);
		public abstract void OpenTryBuyDialog(ArenaPointShopApplication _application, int _num_id);

		/// <summary>
		/// Reads the shared fields, and a missing key throws from the dictionary indexer. A
		/// goods_type of 10 or -3 maps to NONE, while 9 maps to TICKET.
		/// </summary>
		public virtual void ReadJSON(Dictionary<string, object> _dic_goods)
		{
			this.numGoodsID     = System.Convert.ToInt32(_dic_goods["goods_id"]);
			this.stringTitle    = System.Convert.ToString (_dic_goods["goods_title"]);
			this.stringContent  = System.Convert.ToString (_dic_goods["goods_content"]);
			int num_type        = System.Convert.ToInt32(_dic_goods["goods_type"]);
			if((int)APS_ListItemC.GOODS_TYPE.NONE < num_type && num_type < (int)APS_ListItemC.GOODS_TYPE.MAX) {
				this.enumGoodsType = (APS_ListItemC.GOODS_TYPE)num_type;
			}
			else {
				this.enumGoodsType = APS_ListItemC.GOODS_TYPE.NONE;
			}
		}
	}
#endregion
#region ローカル変数
	/// <summary>
	/// Set by UpdateView. Until then the forwarding methods below do nothing.
	/// </summary>
	protected	APS_ListItem	scriptParent;
#endregion



	public void UpdateView(APS_ListItem _script_parent)
	{
		// Reparents this view under the row and zeroes its local position so it sits at the row's
		// origin.
		this.scriptParent = _script_parent;
		this.transform.parent = _script_parent.transform;
		this.transform.localPosition = Vector3.zero;
	}


	public void UpdateView_textInfo(int _index, string _string_text)
	{
		if(this.scriptParent) {
			this.scriptParent.UpdateView_textInfo(_index, _string_text);
		}
	}

	public void SetDelegateDetailButton(APS_ListItem.delegateActiveDetail _method_active_detail)
	{
		if(this.scriptParent) {
			this.scriptParent.SetDelegateDetailButton(_method_active_detail);
		}
	}

	/// <summary>
	/// On the child view, a tap goes to the exchange dialog through the parent row.
	/// </summary>
	public override void OnButtonTap()
	{
		if(this.scriptParent) {
			this.scriptParent.TapTryBuy();
		}
	}
}

//////////////////////////////////////////////////////////////////////////////////////////////////
[AddComponentMenu("Scripts/Arena/PointShop/ListItemD")]
public class APS_ListItemD : APS_ListItemC
{
#region アイテム情報
	[System.Serializable]
	public new class GoodsInfo : APS_ListItemC.GoodsInfo
	{
		/// <summary>
		/// numItemSize is the held count from key_num, and numNeedItemSize is the count required to
		/// exchange.
		/// </summary>
		public int					numItemSize;
		public int					numNeedItemSize;
		public bool					isFirstLock;
		public string				stringNeedItemName;
		public string				stringLockMessage;
		public APS_ListItemN_Unit.GoodsDetail		goodsDetail;


		public override void ReadJSON(Dictionary<string, object> _dic_goods)
		{
			base.ReadJSON(_dic_goods);
			this.numItemSize       = System.Convert.ToInt32(_dic_goods["key_num"]);
			// The required count falls back to the held count, or to 1 when the held count is zero
			// or less. Without need_key_num, key_num 3 gives 3 and key_num 0 gives 1.
			if(_dic_goods.ContainsKey("need_key_num")) {
				this.numNeedItemSize = System.Convert.ToInt32(_dic_goods["need_key_num"]);
			}
			else if(this.numItemSize > 0) {
				this.numNeedItemSize = this.numItemSize;
			}
			else {
				this.numNeedItemSize = 1;
			}
			// Any nonzero is_lock marks a first exchange, which uses its own dialog and also
			// requires points.
			this.isFirstLock       = (System.Convert.ToInt32(_dic_goods["is_lock"])   == 0) ? false : true;
			this.stringNeedItemName = System.Convert.ToString (_dic_goods["key_name"]);
			this.stringLockMessage    = System.Convert.ToString (_dic_goods["lock_msg"]);
			// The detail is always read with the unit detail reader from the same dictionary.
			this.goodsDetail = new APS_ListItemN_Unit.GoodsDetail();
			this.goodsDetail.ReadJSON(_dic_goods);
		}

		public override GameObject MakeObject(ArenaPointShopApplication _application, int _num_id)
		{
			// Creates the row and its child from the application's prefabs. The row keeps _num_id,
			// and the child fills itself and the row's texts from this info.
			GameObject object_item     = Instantiate(_application.objectListItem) as GameObject;
			GameObject object_child = Instantiate(_application.objectListItemDebris) as GameObject;
			APS_ListItem   script_item     = object_item.GetComponent<APS_ListItem>();
			APS_ListItemD script_child = object_child.GetComponent<APS_ListItemD>();
			script_item.SetNumSortValue(_num_id);
			script_child.UpdateView(script_item, this);
			return object_item;
		}

		// 情報開示
		public override void OpenDetailDialog(ArenaPointShopApplication _application, int _num_id)
		{
			this.goodsDetail.OpenDetailDialog(_application, null);
		}

		// 交換確認
		public override void OpenTryBuyDialog(ArenaPointShopApplication _application, int _num_id)
		{
			// The first-exchange dialog also receives the current point total.
			if(this.isFirstLock) {
				_application.dialogCheckBuy.OpenDialog_DebrisFirst(_num_id, stringNeedItemName, this.numNeedItemSize, this.stringTitle, _application.GetPoint());
			}
			else {
				_application.dialogCheckBuy.OpenDialog_DebrisCommon(_num_id, stringNeedItemName, this.numNeedItemSize, this.stringTitle);
			}
		}


		/// <summary>
		/// The ordering key is the index plus a band offset, checked in order: lock message 3000,
		/// too few items 2000, repeat exchange 1000, otherwise 0. Index 4 with 1 held, 2 needed and
		/// no lock message gives 2004. The bands stay apart only while indices are below 1000.
		/// </summary>
		public int CreateSortValue(int _index)
		{
			int sort_value = _index;
			if(this.stringLockMessage != string.Empty) {                                  // 交換不能
				sort_value += 3000;
			}
			else if(this.numItemSize < this.numNeedItemSize) {                                  // 所持破片不足
				sort_value += 2000;
			}
			else if(this.isFirstLock == false) {		// 二回目以降はボタン色が変わってお得感
				sort_value += 1000;
			}
			return sort_value;
		}
	}
#endregion
#region 連携変数
	public GameObject			objectMonsterIcon;
	public GameObject			objectLockMessageTop;
	public GameObject			objectLockMessageBase;
	public SystemText_Active2Script[]	textLockMessage;
	public UIButton				buttonOpenLock;
#endregion
#region ローカル変数
	/// <summary>
	/// Icon instance created in UpdateView and destroyed in OnDestroy.
	/// </summary>
	protected GameObject						prefabMonsterIcon;
	protected CardMiniMonsterInitializeScript	scriptMonsterIcon;
#endregion



	public void UpdateView(APS_ListItem _script_parent, APS_ListItemD.GoodsInfo _data)
	{
		this.UpdateView(_script_parent);
		this.SetButtonDelegate(this.buttonOpenLock);
		// A nonempty lock message shows the lock button disabled, hides the reference button and
		// shows the message block.
		if(_data.stringLockMessage != string.Empty) {	// 交換不能
			this.buttonOpenLock.gameObject.SetActive(true);
			this.buttonReference.gameObject.SetActive(false);
			this.buttonOpenLock.controlIsEnabled = false;
			this.objectLockMessageTop.SetActive(true);
	
			// <BR> is treated as a line break. Lines beyond the textLockMessage slots are not
			// shown. At least two slots are needed for the spacing calculation below.
			string[] message = _data.stringLockMessage.Replace("<BR>", "\n").Split('\n');
			int i = 0;
			for(; i < message.Length && i < this.textLockMessage.Length; ++i) {
				this.textLockMessage[i].Text = message[i];
			}
			for(; i < this.textLockMessage.Length; ++i) {
				this.textLockMessage[i].Text = string.Empty;
			}

			// Half the spacing between the first two slots. The base y becomes that value times
			// the number of shown lines minus one, so slots 20 apart showing 3 lines give 20.
			float move_size  = (this.textLockMessage[0].transform.localPosition.y - this.textLockMessage[1].transform.localPosition.y) * 0.5f;
			Vector3 move_base = this.objectLockMessageBase.transform.localPosition;
			move_base.y = move_size * (Mathf.Min(message.Length, this.textLockMessage.Length) - 1);
			this.objectLockMessageBase.transform.localPosition = move_base;
		}
		else {														// 交換可能
			// A first exchange also needs a positive point total, while a repeat exchange needs
			// only enough items.
			bool is_item_size_ok = (_data.numItemSize >= _data.numNeedItemSize);
			if(_data.isFirstLock) {
				this.buttonOpenLock.gameObject.SetActive(true);
				this.buttonReference.gameObject.SetActive(false);
				CommonMenuBase.ChangeValidButton(this.buttonOpenLock, is_item_size_ok && _script_parent.scriptApplication.GetPoint() > 0);
			}
			else {
				this.buttonOpenLock.gameObject.SetActive(false);
				this.buttonReference.gameObject.SetActive(true);
				CommonMenuBase.ChangeValidButton(this.buttonReference, is_item_size_ok);
			}
			this.objectLockMessageTop.SetActive(false);
		}
		
		// モンスター画像
		this.prefabMonsterIcon = Instantiate(ResourceManager.Load("SIM/CardMini/Prefabs/MonsterCardMiniPrefab") as GameObject) as GameObject;
		// A monster card icon is loaded, placed under objectMonsterIcon and initialised from the
		// detail's data.
		this.scriptMonsterIcon = this.prefabMonsterIcon.GetComponent<CardMiniMonsterInitializeScript>();
		this.scriptMonsterIcon.transform.parent = this.objectMonsterIcon.transform;
		this.scriptMonsterIcon.transform.localPosition = Vector3.zero;
		this.scriptMonsterIcon.Initialize(_data.goodsDetail.data);

		// 親のウィンドウに反映
		MonsterSkillDataBase.Skill skill = AppGlobal.GetMonsterSkill(_data.goodsDetail.data.skills[0].id);
		this.scriptParent.UpdateView_textInfo(0, _data.stringTitle);
		this.scriptParent.UpdateView_textInfo(1, _data.stringContent);
		this.scriptParent.UpdateView_textInfo(2, skill.name);
		this.scriptParent.UpdateView_textInfo(3, "");
	}
	void OnDestroy()
	{
		// Destroys the icon created in UpdateView so it does not outlive this view.
		Destroy(this.prefabMonsterIcon);
		this.prefabMonsterIcon = null;
		this.scriptMonsterIcon = null;
	}
}

[AddComponentMenu("Scripts/Arena/PointShop/ListItemN")]
public class APS_ListItemN : APS_ListItemC
{
#region 連携変数
	public SpriteText	textPrice;
#endregion


	public void UpdateView(APS_ListItem _script_parent, APS_ListItemN.GoodsInfo _data)
	{
		// Attaches to the row first, then shows the price as plain digits.
		this.UpdateView(_script_parent);
		this.textPrice.Text = _data.numPrice.ToString();
	}

#region アイテム情報
	[System.Serializable]
	public new class GoodsInfo : APS_ListItemC.GoodsInfo
	{
		public int			numPrice;
		public int			numInventory;
		public int			numTotal;
		public APS_ListItemN_.GoodsDetail		goodsDetail;


		public override void ReadJSON(Dictionary<string, object> _dic_goods)
		{
			base.ReadJSON(_dic_goods);
			this.numPrice      = System.Convert.ToInt32(_dic_goods["price"]);
			this.numInventory  = System.Convert.ToInt32(_dic_goods["buy_num"]);
			this.numTotal      = System.Convert.ToInt32(_dic_goods["buy_num_max"]);
			// The detail type follows the goods type. NONE, TICKET and the DUMMY values fall
			// through to the generic detail.
			switch(this.enumGoodsType) {
			case APS_ListItemC.GOODS_TYPE.COMMANDER:
				this.goodsDetail = new APS_ListItemN_Commander.GoodsDetail();
				break;
			case APS_ListItemC.GOODS_TYPE.UNIT:
				this.goodsDetail = new APS_ListItemN_Unit.GoodsDetail();
				break;
			case APS_ListItemC.GOODS_TYPE.UP_UNIT_COST:
				this.goodsDetail = new APS_ListItemN_Cost.GoodsDetail();
				break;
			case APS_ListItemC.GOODS_TYPE.ADD_CITY_BASE:
				this.goodsDetail = new APS_ListItemN_CityBase.GoodsDetail();
				break;
			default:
				this.goodsDetail = new APS_ListItemN_Etc.GoodsDetail();
				break;
			}
			this.goodsDetail.ReadJSON(_dic_goods);
		}

		public override GameObject MakeObject(ArenaPointShopApplication _application, int _num_id)
		{
			GameObject object_item  = Instantiate(_application.objectListItem) as GameObject;
			GameObject object_child = Instantiate(_application.objectListItemNormal) as GameObject;
			APS_ListItem   script_item  = object_item.GetComponent<APS_ListItem>();
			APS_ListItemN  script_child = object_child.GetComponent<APS_ListItemN>();
			script_item.SetNumSortValue(_num_id);
			// The detail builds the view chain. The reference button is enabled only while stock
			// remains and the price fits the points, so a price of 50 with 40 points disables it.
			this.goodsDetail.MakeObject(_application, script_item, script_child, this);
			CommonMenuBase.ChangeValidButton(script_child.buttonReference, this.numInventory > 0 && (this.numPrice <= _application.GetPoint()));
			return object_item;
		}

		/*
		 * 情報開示ウィンドウ
		 */
		public override void OpenDetailDialog(ArenaPointShopApplication _application, int _num_id)
		{
			this.goodsDetail.OpenDetailDialog(_application, this);
		}

		// 交換のご確認
		public override void OpenTryBuyDialog(ArenaPointShopApplication _application, int _num_id)
		{
			this.goodsDetail.OpenTryBuyDialog(_application, this, _num_id);
		}


		/// <summary>
		/// Sold-out goods add 2000, and goods priced above the given points add 1000. Index 3 with
		/// stock 0 gives 2003, and stock 2 at price 50 against 40 points gives 1003.
		/// </summary>
		public int CreateSortValue(int _index, int _num_point)
		{
			int sort_value = _index;
			if(this.numInventory <= 0) {                             // 売り切れ
				sort_value += 2000;
			}
			else if(_num_point < this.numPrice) {                    // 現在所持PASから買えない
				sort_value += 1000;
			}
			return sort_value;
		}
	}
#endregion
}

//////////////////////////////////////////////////////////////////////////////////////////////////
[AddComponentMenu("Scripts/Arena/PointShop/ListItemN_")]
public abstract class APS_ListItemN_ : MonoBehaviour
{
#region アイテム詳細情報
	[System.Serializable]
	public abstract class GoodsDetail
	{
		/// <summary>
		/// Per-type behaviour for points goods. GoodsInfo forwards reading, object creation and
		/// both dialogs to it.
		/// </summary>
		public abstract void ReadJSON(Dictionary<string, object> _dic_goods);
		public abstract void MakeObject(ArenaPointShopApplication _application, APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top);
		public abstract void OpenDetailDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent);
		public abstract void OpenTryBuyDialog(ArenaPointShopApplication _application, APS_ListItemN.GoodsInfo _data_parent, int _num_id);
	}

#endregion
	#region ローカル変数
	protected	APS_ListItemN	scriptParent;
	#endregion



	/// <summary>
	/// Places this view under the child view, then lets the child attach to the row and show the
	/// price, giving the chain row, child, detail view.
	/// </summary>
	public virtual void UpdateView(APS_ListItem _script_top, APS_ListItemN _script_child, APS_ListItemN.GoodsInfo _data_top)
	{
		this.scriptParent = _script_child;
		this.transform.parent = _script_child.transform;
		this.transform.localPosition = Vector3.zero;
		_script_child.UpdateView(_script_top, _data_top);
	}

	public string MakeString_NumInventory(int _num_inventory, int _num_total)
	{
		// Formats held over total; 3 and 5 give "3/5".
		return _num_inventory.ToString() + "/" + _num_total.ToString();
	}
}
