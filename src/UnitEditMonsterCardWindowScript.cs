/*
 * Drives a monster detail window that can step through a list of monsters. OpenWindow spawns the
 * card-window prefab as a child and passes it CloseWindow and DeleteSkill as callbacks. It also
 * keeps the list, the current index and the shown SIM_Monster. The arrow handlers step through the
 * list with wraparound and refresh the card, buttons and texts together. The create, cancel,
 * delete, status and skill handlers each take m_Lock and open a dialog or child window. On
 * confirmation they construct a UnitEditUpdater request whose ok, cancel and error callbacks clear
 * m_Lock again, while Update polls the monster's state to keep the countdown and buttons current.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitEditMonsterCardWindowScript : MonoBehaviour {
	public GameObject	m_MonsterCardWindowPrefab;
	public UIButton		m_CreateButton;
	public UIButton		m_DeleteButton;
	public UIButton		m_StatusUpButton;
	public UIButton		m_StatusResetButton;
	public GameObject	m_ProductionButtonSet;
	public SpriteText	m_MonsterNumText;
	public SpriteText	m_ProductionText;
	public SpriteText	m_CreateTimeText;
	public UIButton		m_ArrowLeftButton;
	public UIButton		m_ArrowRightButton;
	MonsterCardWindowScript		m_MonsterCardWindowScript;
	SIM_Monster					m_Monster;
	UnitEditCommonDefine.MonsterState	m_MonsterState;
	List<UnitEditMonsterData>	m_MonsterDataList;
	int							m_MonsterDataListIndex;
	int							m_CurrentMonsterNum;
	int							m_TotalMonsterNum;
	/// <summary>
	/// Status-up collider center shifted by -5 on z, captured once in Start and reapplied every
	/// frame in Update.
	/// </summary>
	Vector3						m_StatusUpColliderCenter = Vector3.zero;
	BoxCollider					m_StatusUpCollider;
	/// <summary>
	/// Held from the moment an action starts until its last callback (cancel, server error or
	/// completion) runs; while it is set, further action taps return at once.
	/// </summary>
	bool						m_Lock;
	//---------------------------------------------------------------------------
	void Start() {
		// The button's Start is run first, so its collider is read only after the button has done
		// its own setup.
		m_StatusUpButton.Start();
		m_StatusUpCollider = m_StatusUpButton.GetComponent<BoxCollider>();
		m_StatusUpColliderCenter = new Vector3(m_StatusUpCollider.center.x, m_StatusUpCollider.center.y, m_StatusUpCollider.center.z - 5);
	}
	void Update() {
		// Reassigned every frame so the -5 z offset keeps holding even if the collider's center is
		// set elsewhere.
		m_StatusUpCollider.center = m_StatusUpColliderCenter;
		if (m_Monster != null && m_Monster.uniqData != null) {
			switch((UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state) {
			// While producing, the countdown text is refreshed every frame but buttons are not
			// rebuilt here; TapCreate's completion callback rebuilds them when production starts.
			case UnitEditCommonDefine.MonsterState.Create:
				m_MonsterState = UnitEditCommonDefine.MonsterState.Create;
				updateCreateText();
				break;
			default:
				// Buttons are rebuilt only when the state differs from the cached one, e.g. when
				// production finishes and the state leaves Create.
				if (m_MonsterState != (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state) {
					m_MonsterState = (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state;
					updateActiveButton();
				}
				break;
			}
		}
	}
	//---------------------------------------------------------------------------
	public void OpenWindow(UnitEditMonsterData monsterData, List<UnitEditMonsterData> monsterDataList, int current, int total) {
		m_MonsterDataList		= monsterDataList;
		// monsterData must be in monsterDataList, because FindIndex returns -1 otherwise and the
		// indexer on the next line throws.
		m_MonsterDataListIndex	= m_MonsterDataList.FindIndex(m=>m.GetUniqId()==monsterData.GetUniqId());
		m_Monster				= m_MonsterDataList[m_MonsterDataListIndex].GetSimMonster();
		m_MonsterState			= (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state;
		m_CurrentMonsterNum		= current;
		// Field headcount (now and max); TapCreate passes it to the create window, and
		// UpdateCreateHeadCountNum refreshes it on each arrow step.
		m_TotalMonsterNum		= total;
		GameObject	monsterCardWindowObject = Instantiate(m_MonsterCardWindowPrefab) as GameObject;
		monsterCardWindowObject.transform.parent	= transform;
		monsterCardWindowObject.transform.position	= transform.position;
		m_MonsterCardWindowScript					= monsterCardWindowObject.GetComponent<MonsterCardWindowScript>();
		// The card window closes through CloseWindow, which destroys this object and with it the
		// card window parented below it.
		m_MonsterCardWindowScript.OpenWindow(m_Monster, CloseWindow, DeleteSkill);
		updateActiveButton();
		updateText();
	}
	void CloseWindow() {
		Destroy(gameObject);
	}
	//---------------------------------------------------------------------------
	void updateActiveButton() {
		// Full controls apply only to a monster that is not placed (present is null) and has
		// uniqData; anything else falls to the all-disabled branch at the bottom.
		if (m_Monster != null && m_Monster.present == null && m_Monster.uniqData != null) {
			if (m_Monster.uniqData.state == (int)UnitEditCommonDefine.MonsterState.Create) {
				m_ProductionButtonSet.SetActive(true);
				m_CreateButton.gameObject.SetActive(false);
			} else {
				m_ProductionButtonSet.SetActive(false);
				bool	activeFlag = (m_Monster.create != null && m_Monster.create.num > 0);
				m_CreateButton.gameObject.SetActive(true);
				m_CreateButton.SetControlState(activeFlag ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
			}
			if (m_Monster.statusPoint != null) {
				int		remain		= m_Monster.statusPoint.remain;
				int		max			= m_Monster.statusPoint.max;
				// Reset needs spent points (remain below max) and up needs unspent ones; e.g.
				// remain 3 of max 5 enables both, remain 5 of 5 only up, and remain 0 only reset.
				bool	resetFlag	= (remain < max);
				m_StatusResetButton.SetControlState(resetFlag ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
				bool	upFlag = (remain > 0);
				m_StatusUpButton.SetControlState(upFlag ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
			} else {
				m_StatusUpButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				m_StatusResetButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		} else {
			// Delete and arrow buttons are set only in this branch; the branch above leaves them
			// as they are.
			m_ProductionButtonSet.SetActive(false);
			m_CreateButton.gameObject.SetActive(true);
			m_CreateButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			m_DeleteButton.gameObject.SetActive(true);
			m_DeleteButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			m_StatusUpButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			m_StatusResetButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			m_ArrowLeftButton.gameObject.SetActive(true);
			m_ArrowLeftButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			m_ArrowRightButton.gameObject.SetActive(true);
			m_ArrowRightButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}
	void updateText() {
		// 配置中モンスター
		if (m_Monster != null && m_Monster.present != null) {
			m_MonsterNumText.gameObject.SetActive(false);
		// その他のモンスター
		} else {
			// Shows a 1-based position, e.g. index 0 in a list of 4 gives 1/4.
			m_MonsterNumText.Text = (m_MonsterDataListIndex + 1) + "/" + m_MonsterDataList.Count;
		}
		updateCreateText();
	}
	void updateCreateText() {
		// 生産中
		if (m_Monster != null && m_Monster.uniqData != null && m_Monster.uniqData.state == (int)UnitEditCommonDefine.MonsterState.Create) {
			UnitEditCommonDefine.MonsterCreateInfo	createInfo = UnitEditApplicationScript.GetMonsterCreateInfo(m_Monster.uniqData.u_id);
			m_ProductionText.Text	= MLTable.GetString(3356).Replace("[VALUE_01]", createInfo.Num.ToString());
			m_CreateTimeText.Text	= ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(createInfo.Time));
		}
	}
	//---------------------------------------------------------------------------
	void DeleteSkill(long monsterUniqId, int skillId) {
		if (m_Lock) {
			return;
		}
		m_Lock	= true;
		// After the server confirms, a message naming the deleted skill is shown; only when it is
		// dismissed is the card refreshed and the lock released.
		Action	okAction		= () => {
			Action	_okAction	= () => {
				m_MonsterCardWindowScript.ChangeMonster(m_Monster);
				m_Lock	= false;
			};
			MonsterSkillDataBase.Skill	skillData	= AppGlobal.GetMonsterSkill(skillId);
			UnitEditCommonDefine.Wildcard	wildcard	= new UnitEditCommonDefine.Wildcard();
			wildcard.skillName1	= skillData.name;
			UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SkillDelete, _okAction, wildcard);
		};
		Action	cancelAction	= () => {
			m_Lock	= false;
		};
		ServerWebRequest.ErrorDelegate	errorDele	= (ServerConst.RESPONSE_TYPE type, bool isFatal)=> {
			m_Lock	= false;
		};
		// The request gets only these three callbacks, and each of them ends by clearing m_Lock.
		new UnitEditUpdater.SkillDelExec(errorDele, okAction, cancelAction, monsterUniqId, skillId);
	}
	//---------------------------------------------------------------------------
	void UpdateCreateHeadCountNum() {
		// Looks for the application script among the parent's children; if it or the field data is
		// missing, the previous headcounts stay.
		UnitEditApplicationScript	script = gameObject.transform.parent.GetComponentInChildren<UnitEditApplicationScript>();
		if (script != null) {
			UnitEditFieldData					fieldData	= script.m_DataBase.GetFieldData(m_MonsterDataList[m_MonsterDataListIndex].GetFieldId());
			if (fieldData != null) {
				m_CurrentMonsterNum	= fieldData.GetHeadcountNow();
				m_TotalMonsterNum	= fieldData.GetHeadcountMax();
			}
		}
	}
	//---------------------------------------------------------------------------
	void TapArrowLeft() {
		// Wraps to the last entry; e.g. with 3 entries, index 0 steps to 2.
		if (--m_MonsterDataListIndex < 0) {
			m_MonsterDataListIndex	= m_MonsterDataList.Count - 1;
		}
		// m_Monster must be replaced before updateActiveButton and updateText, which read it;
		// UpdateCreateHeadCountNum reads the index instead.
		m_Monster				= m_MonsterDataList[m_MonsterDataListIndex].GetSimMonster();
		m_MonsterState			= (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state;
		m_MonsterCardWindowScript.ChangeMonster(m_Monster);
		UpdateCreateHeadCountNum();
		updateActiveButton();
		updateText();
	}
	void TapArrowRight() {
		// Wraps to the first entry; e.g. with 3 entries, index 2 steps to 0.
		if (++m_MonsterDataListIndex >= m_MonsterDataList.Count) {
			m_MonsterDataListIndex	= 0;
		}
		m_Monster				= m_MonsterDataList[m_MonsterDataListIndex].GetSimMonster();
		m_MonsterState			= (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state;
		m_MonsterCardWindowScript.ChangeMonster(m_Monster);
		UpdateCreateHeadCountNum();
		updateActiveButton();
		updateText();
	}
	void TapCreate() {
		if (m_Lock) {
			return;
		}
		m_Lock	= true;
		// The lock stays held while the create window is open; that window's cancel (close button
		// or back key) or the request callbacks release it.
		UnityEngine.Object		obj		= ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditMonsterCreateWindowPrefab");
		GameObject				go		= Instantiate(obj) as GameObject;
		SceneManager.AppendSceneRoot(go);
		UnitEditMonsterCreateWindowScript	script	= go.GetComponent<UnitEditMonsterCreateWindowScript>();
		Action<int>	okAction	= (int value) => {
			Action			_okAction	= () => {
				updateActiveButton();
				m_Lock	= false;
			};
			Action			_cancelAction	= () => {
				m_Lock	= false;
			};
			ServerWebRequest.ErrorDelegate	_errorDele	= (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
				m_Lock	= false;
			};
			// value is the count chosen in the create window; on success the buttons are rebuilt
			// for the monster's new state.
			new UnitEditUpdater.MonsterCreate(_errorDele, _okAction, _cancelAction, m_Monster.uniqData.u_id, value);
		};
		Action		cancelAction	= () => {
			m_Lock	= false;
		};
		script.OpenWindow(m_Monster, m_Monster.uniqData.hc, m_CurrentMonsterNum, m_TotalMonsterNum, m_Monster.create, okAction, cancelAction);
	}
	void TapCancel() {
		if (m_Lock) {
			return;
		}
		m_Lock	= true;
		Action<UnitEditCommonDefine.UserData>	okAction	= (UnitEditCommonDefine.UserData _userData) => {
			Action			_okAction	= () => {
				updateActiveButton();
				m_Lock	= false;
			};
			Action			_cancelAction	= () => {
				m_Lock	= false;
			};
			ServerWebRequest.ErrorDelegate	_errorDele	= (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
				m_Lock	= false;
			};
			new UnitEditUpdater.MonsterCreateCancel(_errorDele, _okAction, _cancelAction, m_Monster.uniqData.u_id);
		};
		Action<UnitEditCommonDefine.UserData>	cancelAction	= (UnitEditCommonDefine.UserData _userData) => {
			m_Lock	= false;
		};
		MonsterDataBase.Monster	monsterData				= AppGlobal.GetMonster(m_Monster.m_id);
		UnitEditCommonDefine.Wildcard	wildcard		= new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1							= AppGlobal.GetMonsterAwakeName(monsterData.name, m_Monster.uniqData.awake_level, (m_Monster.edition != null) ? m_Monster.edition.type : 0);
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.CreateCancel, okAction, cancelAction, null, wildcard);
	}
	void TapDelete() {
		if (m_Lock) {
			return;
		}
		m_Lock	= true;
		// Taken before the request, since m_Monster is replaced by the next monster once the
		// deletion succeeds.
		String	deleteMonsterName	= AppGlobal.GetMonsterAwakeName(m_Monster);
		Action<UnitEditCommonDefine.UserData>	okAction	= (UnitEditCommonDefine.UserData _userData) => {
			Action			_okAction	= () => {
				// Rebuilds the list without the deleted monster and records its old position, so
				// the following monster moves into that index.
				List<UnitEditMonsterData>	tmpMonsterDataList	= new List<UnitEditMonsterData>();
				for (int i=0; i<m_MonsterDataList.Count; ++i) {
					UnitEditMonsterData	monsterData		= m_MonsterDataList[i];
					if (new UnitEditCommonDefine.UnitEditUniqId(m_Monster) != monsterData.GetUniqId()) {
						tmpMonsterDataList.Add(monsterData);
					} else {
						m_MonsterDataListIndex	= i;
					}
				}
				if (tmpMonsterDataList.Count > 0) {
					// Deleting the last entry wraps to the first; e.g. deleting C from [A,B,C]
					// leaves index 2 outside [A,B] and shows A, while deleting B shows C.
					if (m_MonsterDataListIndex >= tmpMonsterDataList.Count) {
						m_MonsterDataListIndex	= 0;
					}
					m_MonsterDataList	= tmpMonsterDataList;
					m_Monster			= m_MonsterDataList[m_MonsterDataListIndex].GetSimMonster();
					m_MonsterState		= (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state;
					m_MonsterCardWindowScript.ChangeMonster(m_Monster);
					updateActiveButton();
					updateText();
					m_Lock	= false;
				} else {
					// No monsters remain, so the window is destroyed without clearing m_Lock;
					// Unity's Destroy takes effect at the end of the frame, so the information bar
					// below is still shown.
					CloseWindow();
				}
				// String 369 gets the deleted monster's name and the crystal amount, formatted
				// with group separators.
				String	_string				= MLTable.GetString(369).Replace("[MONSTER_01]", deleteMonsterName).Replace("[VALUE_01]", UnitEditApplicationScript.GetMonsterDeleteGetCrystal().ToString("N0"));
				UnitEditApplicationScript.OpenInformationBar(_string);
			};
			Action			_cancelAction	= () => {
				m_Lock	= false;
			};
			ServerWebRequest.ErrorDelegate	_errorDele	= (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
				m_Lock	= false;
			};
			new UnitEditUpdater.MonsterDelete(_errorDele, _okAction, _cancelAction, m_Monster.uniqData.u_id);
		};
		Action<UnitEditCommonDefine.UserData>	cancelAction	= (UnitEditCommonDefine.UserData _userData) => {
			m_Lock	= false;
		};
		UnitEditCommonDefine.Wildcard	wildcard		= new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1							= deleteMonsterName;
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.Delete, okAction, cancelAction, null, wildcard);
	}
	void TapStatusUp() {
		if (m_Lock) {
			return;
		}
		m_Lock	= true;
		UnityEngine.Object	obj		= ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditStatusPointWindowPrefab");
		GameObject		go		= Instantiate(obj) as GameObject;
		SceneManager.AppendSceneRoot(go);
		UnitEditStatusPointWindowScript	script	= go.GetComponent<UnitEditStatusPointWindowScript>();
		Action<int, int, int, int>	okAction	= (int attackPoint, int defensePoint, int intelligencePoint, int agilityPoint) => {
			Action			_okAction	= () => {
				// The card's parameters and the buttons are refreshed, since the allocation
				// changes the stats and the remaining points.
				m_MonsterCardWindowScript.UpdateParam();
				updateActiveButton();
				m_Lock	= false;
			};
			Action			_cancelAction	= () => {
				m_Lock	= false;
			};
			ServerWebRequest.ErrorDelegate	_errorDele	= (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
				m_Lock	= false;
			};
			new UnitEditUpdater.MonsterStatusUp(_errorDele, _okAction, _cancelAction, m_Monster.uniqData.u_id, attackPoint, defensePoint, intelligencePoint, agilityPoint);
		};
		Action			cancelAction	= () => {
			m_Lock	= false;
		};
		script.OpenWindow(m_Monster, okAction, cancelAction);
	}
	void TapStatusReset() {
		if (m_Lock) {
			return;
		}
		m_Lock	= true;
		// The reset is sent only after the confirmation dialog's OK; the dialog's cancel just
		// releases the lock.
		Action<UnitEditCommonDefine.UserData>	okAction	= (UnitEditCommonDefine.UserData _userData) => {
			Action			_okAction	= () => {
				m_MonsterCardWindowScript.UpdateParam();
				updateActiveButton();
				m_Lock	= false;
			};
			Action			_cancelAction	= () => {
				m_Lock	= false;
			};
			ServerWebRequest.ErrorDelegate	_errorDele	= (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
				m_Lock	= false;
			};
			new UnitEditUpdater.MonsterStatusReset(_errorDele, _okAction, _cancelAction, m_Monster.uniqData.u_id);
		};
		Action<UnitEditCommonDefine.UserData>	cancelAction	= (UnitEditCommonDefine.UserData _userData) => {
			m_Lock	= false;
		};
		MonsterDataBase.Monster	monsterData				= AppGlobal.GetMonster(m_Monster.m_id);
		UnitEditCommonDefine.Wildcard	wildcard		= new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1							= AppGlobal.GetMonsterAwakeName(monsterData.name, m_Monster.uniqData.awake_level, (m_Monster.edition != null) ? m_Monster.edition.type : 0);
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.StatusReset, okAction, cancelAction, null, wildcard);
	}
}
