/*
 * Fills the unit info plate's texts for one unit and forwards taps on its parts. SetupText writes
 * the name, unit number, sortie error and cost, each shown as "-" when the holder has no data.
 * Start records, and Update re-applies each frame, the automatic button's box collider centre
 * shifted 100 units toward negative z. The tap methods open a selector, jump to the shop, or run
 * the callback given through SetupUnitAutoSetAction.
 */
using System;
using System.Text;
using UnityEngine;

public class UnitEditUnitInfoScript : MonoBehaviour {
	//--------------------------------------------------------------
	//  Memberのインスタンス定義
	//--------------------------------------------------------------
	private Vector3 m_AutomaticColliderCenter = Vector3.zero;

	//--------------------------------------------------------------
	//  Memberの外部変数定義
	//--------------------------------------------------------------
	public UICommon m_UiCommon;
	public UIButton m_AutomaticButton;
	public GameObject m_BaseNameText;
	public SpriteText m_CostText;
	public SpriteText m_SortieText;
	public SpriteText m_UnitText;

	private BoxCollider m_AutomaticCollider;
	private Action m_UnitAutoSetAction;
	
	//--------------------------------------------------------------
	//  Monoビヘイビア
	//--------------------------------------------------------------
 	private void Start() {
		m_AutomaticButton.Start();
		m_AutomaticCollider = m_AutomaticButton.GetComponent<BoxCollider>();
		// The centre is read once here, so the offset is based on the collider's centre at this
		// moment.
		m_AutomaticColliderCenter = new Vector3(m_AutomaticCollider.center.x, m_AutomaticCollider.center.y, m_AutomaticCollider.center.z - 100.0f);
 	}

	private void Update() {
		// Re-applied every frame, which overwrites any other change to the collider centre.
		m_AutomaticCollider.center = m_AutomaticColliderCenter;
	}
	
	//--------------------------------------------------------------
	//  通常メソッド
	//--------------------------------------------------------------
	public void SetupText(UnitEditUnitDataHolderScript unitDataHolderScript, SharedSystemFont2Script sharedSystemFont, TextWriterScript textWriter) {
		// ユニット名を表示
		string strName = "-";
		if (unitDataHolderScript.Data != null) {
			strName = unitDataHolderScript.Data.GetFieldName();
		}
		UnitEditCreateSystemFont.Create("Name", strName, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_BaseNameText, sharedSystemFont, textWriter);
		
		// テキストコンポーネントにユニット番号を表示
		string strUnit = "-";
		if (unitDataHolderScript.Data != null) {
			// Shown one-based, so unit index 0 appears as 1 after the table string.
			strUnit = MLTable.GetString(3174) + (unitDataHolderScript.Data.GetUnitIndex() + 1); 
		}
		m_UnitText.Text = strUnit;
		
		// テキストコンポーネントにエラーを表示
		string strError = "-";
		if (unitDataHolderScript.Data != null) {
			int areaId = 0;
			// The application script is found by going five parents up and searching that object's
			// children; if it is not found, areaId stays 0.
			UnitEditApplicationScript unitEditApplicationScript = transform.parent.parent.parent.parent.parent.gameObject.GetComponentInChildren<UnitEditApplicationScript>();
			if (unitEditApplicationScript != null) {
				// A positive area id passes 0; otherwise the destination field id is passed to the
				// sortie error checks.
				areaId = 
					unitEditApplicationScript.GetAreaId() > 0 
						? 0 
						: unitEditApplicationScript.GetToFieldId();
			}
			
			if (unitDataHolderScript.Data.IsSortieError(areaId)) {
				strError = unitDataHolderScript.Data.GetSortieError(areaId);	
			}
		}
		m_SortieText.Text = strError;

		// テキストコンポーネントにコスト表示
		string strCost = "-";
		if (unitDataHolderScript.Data != null) {
			strCost = MLTable.GetString(3184) + " " + unitDataHolderScript.Data.GetCostString(); 
		}
		m_CostText.Text = strCost;
	}

	public void SetupUnitAutoSetAction(Action action) {
		m_UnitAutoSetAction = action;
	}

	private void TapBase() {
		UnitEditApplicationScript unitEditApplicationScript = transform.parent.parent.parent.parent.parent.gameObject.GetComponentInChildren<UnitEditApplicationScript>();
		// Only the CardsFile_Units layout opens the unit selector; every other layout, or a
		// missing application script, opens the town selector.
		if (unitEditApplicationScript != null && unitEditApplicationScript.GetUnitLayout() == UnitEditCommonDefine.UnitLayout.CardsFile_Units) {
			UnitEditApplicationScript.OpenTownUnitSelector();
		}
		else {
			UnitEditApplicationScript.OpenTownSelector();
		}
	}

	private void TapCost() {
		AppGlobal.SetShopCostUpJump(true);
		m_UiCommon.PushShopButton();
	}

	private void TapAutomatic() {
		// A tap before SetupUnitAutoSetAction, or one given a null action, does nothing.
		if(m_UnitAutoSetAction != null) {
			m_UnitAutoSetAction();
		}
	}
}
