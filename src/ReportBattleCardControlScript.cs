/*
 * Builds the card objects for one battle report and keeps track of them. Setup destroys the
 * previous cards, then creates a card for each filled monster slot on each side and a commander
 * card for each side. Monster cards take the small or large prefab depending on how many of the
 * six position bits in their posmask are set, and each card is parented to the matching slot
 * object. Every card is kept in InstancedList for later destruction, and also in per-side fields
 * and lists so that SetShowMode can reach it and GetCard can find it by side and position.
 */
using UnityEngine;
using System.Collections.Generic;
using static Report;
using ReportParseResult;
using ReportNS;

[AddComponentMenu("")]
public class ReportBattleCardControlScript : MonoBehaviour {
	
	/// <summary>
	/// These are the parents for placed cards. GetPosAttackSide and GetPosDefenseSide map each
	/// position bit to one of these slots.
	/// </summary>
	public GameObject AttackCatdSlotCommander;
	public GameObject AttackCatdSlotBU;
	public GameObject AttackCatdSlotBC;
	public GameObject AttackCatdSlotBD;
	public GameObject AttackCatdSlotFU;
	public GameObject AttackCatdSlotFC;
	public GameObject AttackCatdSlotFD;

	public GameObject DefenseCatdSlotCommander;
	public GameObject DefenseCatdSlotBU;
	public GameObject DefenseCatdSlotBC;
	public GameObject DefenseCatdSlotBD;
	public GameObject DefenseCatdSlotFU;
	public GameObject DefenseCatdSlotFC;
	public GameObject DefenseCatdSlotFD;

	/// <summary>
	/// Holds every card created, commanders included, from both sides. ClearData destroys them
	/// through this list.
	/// </summary>
	protected List<ReportBattleDetailCardScript> InstancedList;

	protected ReportBattleDetailCardScript	CommanderAttack;
	protected ReportBattleDetailCardScript	CommanderDefense;

	/// <summary>
	/// Monster cards by side, searched by GetCard and updated by SetShowMode.
	/// </summary>
	protected List<ReportBattleDetailCardScript>	MonsterAttackSide;
	protected List<ReportBattleDetailCardScript>	MonsterDefenseSide;

	void Awake()
	{
		InstancedList = new List<ReportBattleDetailCardScript>();
		MonsterAttackSide = new List<ReportBattleDetailCardScript>();
		MonsterDefenseSide = new List<ReportBattleDetailCardScript>();
	}

	// 大型用のカードオブジェクト作成
	void AttachCard(bool AttackSide,SIM_ReportBattleDetail.SIM_BattleCommander cmd, GameObject parent,BTL_END_RESULT result) {

		GameObject obj = Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportBattleDetailCardC")) as GameObject;

		if(obj) {

			ReportBattleDetailCardScript script = obj.GetComponent<ReportBattleDetailCardScript>();

			if(script == null) {

				return;
			}

			script.InitCmd(cmd,parent,result);

			if(AttackSide) {

				CommanderAttack = script;

			}else {

				CommanderDefense = script;
			}

			InstancedList.Add(script);
		} 
	}

	// 特大型用のカードオブジェクト作成
		void AttachCard(bool AttackSide,SIM_ReportBattleDetail.SIM_BattleMonster mns, GameObject parentF,GameObject parentB) {

		GameObject obj = Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportBattleDetailCardL")) as GameObject;

		if(obj) {

			ReportBattleDetailCardScript script = obj.GetComponent<ReportBattleDetailCardScript>();

			if(script == null) {

				return;
			}

			script.InitMns(mns,parentF,parentB);

			if(AttackSide) {

				MonsterAttackSide.Add(script);

			}else {

				MonsterDefenseSide.Add(script);
			}

			InstancedList.Add(script);
		} 
	}

	// モンスターカードオブジェクト作成
	void AttachCard(bool AttackSide,SIM_ReportBattleDetail.SIM_BattleMonster mns,GameObject parent) {
		
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportBattleDetailCardS")) as GameObject;

		if(obj) {

			ReportBattleDetailCardScript script = obj.GetComponent<ReportBattleDetailCardScript>();

			if(script == null) {

				return;
			}

			script.InitMns(mns,parent);

			if(AttackSide) {

				MonsterAttackSide.Add(script);

			}else {

				MonsterDefenseSide.Add(script);
			}

			InstancedList.Add(script);
		}
	}

	/* 削除 */
	void	ClearData() {

		CommanderAttack = null;
		CommanderDefense = null;

		if(MonsterAttackSide != null) {

			MonsterAttackSide.Clear();
		}

		if(MonsterDefenseSide != null) {

			MonsterDefenseSide.Clear();
		}
	

		for (int i = 0; i < InstancedList.Count; i++) {

			GameObject obj = InstancedList[i].gameObject;

			ReportBattleDetailCardScript script = obj.GetComponent<ReportBattleDetailCardScript>();

			if(script) script.Destroy();

			Destroy(obj);
		}

		InstancedList.Clear();
	}

	//	中型以上のサイズの有無を取得
	bool	CheckLSize(int posmask) {

		int num = 0;

		for(int a = 0;a < 6;a++) {

			if((posmask & (1 << a)) != 0) {

				num++;
			}
		}

		return num > 1;
	}

	/// <summary>
	/// Bits 0 to 2 select the front U, C and D slots, and bits 3 to 5 the back U, C and D slots.
	/// Any other value, including 0 or more than one bit, gives front U.
	/// </summary>
	void	GetPosAttackSide(int bit,out GameObject obj) {

		switch(bit) {

		case 1<<0:	obj = AttackCatdSlotFU;	break;
		case 1<<1:	obj = AttackCatdSlotFC;	break;
		case 1<<2:	obj = AttackCatdSlotFD;	break;

		case 1<<3:	obj = AttackCatdSlotBU;	break;
		case 1<<4:	obj = AttackCatdSlotBC;	break;
		case 1<<5:	obj = AttackCatdSlotBD;	break;

		default:
			obj = AttackCatdSlotFU;	break;
		}
	}

	/// <summary>
	/// Mirrors the attack side: bit 0 is front D up to bit 5, which is back U, so U and D swap
	/// between sides. Any other value gives front D.
	/// </summary>
	void	GetPosDefenseSide(int bit,out GameObject obj) {

		switch(bit) {

		case 1<<0:	obj = DefenseCatdSlotFD;	break;
		case 1<<1:	obj = DefenseCatdSlotFC;	break;
		case 1<<2:	obj = DefenseCatdSlotFU;	break;

		case 1<<3:	obj = DefenseCatdSlotBD;		break;
		case 1<<4:	obj = DefenseCatdSlotBC;		break;
		case 1<<5:	obj = DefenseCatdSlotBU;		break;

		default:
			obj = DefenseCatdSlotFD;
			break;
		}
	}

	//	中型以上のサイズでのポジ取得
	void	GetPosFromMask(bool AttackSide,int posmask,out GameObject obj) {

		int bit;

		obj = null;

		for(int a = 0;a < 6;a++) {

			bit = posmask & (1 << a);

			if(bit != 0) {

				if(AttackSide) {

					GetPosAttackSide(bit,out obj);

				}else {

					GetPosDefenseSide(bit,out obj);
				}

				return;
			}
		}

		if(AttackSide) {

			GetPosAttackSide(0,out obj);

		}else {

			GetPosDefenseSide(0,out obj);
		}
	}

	/// <summary>
	/// Fills obj1 from the first set bit and obj2 from the second, and returns as soon as both are
	/// set. For example, posmask 9 gives bit 0 and bit 3, which on attack are front U and back U.
	/// </summary>
	void	Get2PosFromMask(bool AttackSide,int posmask,out GameObject obj1,out GameObject obj2) {
		int bit;

		obj1 = null;
		obj2 = null;

		for(int a = 0;a < 6;a++) {

			bit = posmask & (1 << a);

			if(bit != 0) {

				if(AttackSide) {

					if(obj1 == null) GetPosAttackSide(bit,out obj1);
					else GetPosAttackSide(bit,out obj2);

				}else {
					
					if(obj1 == null) GetPosDefenseSide(bit,out obj1);
					else GetPosDefenseSide(bit,out obj2);
				}

				if(obj1 != null && obj2 != null) {

					return;
				}
			}
		}
	
		if(AttackSide) {

			GetPosDefenseSide(0,out obj1);
			GetPosDefenseSide(3,out obj2);

		}else {

			GetPosDefenseSide(0,out obj1);
			GetPosDefenseSide(3,out obj2);
		}
	}

	// Report.BattleMonsterにGUIを関連付け
	void	AttachCard(bool AttackSide,SIM_ReportBattleDetail.SIM_BattleMonster mns) {

		// 大型の判定
		if(CheckLSize(mns.posmask)) {

			GameObject posF;
			GameObject posB;
			Get2PosFromMask(AttackSide,mns.posmask,out posF,out posB);

			AttachCard(AttackSide,mns,posF,posB);
		}else {

			GameObject pos;
			GetPosFromMask(AttackSide,mns.posmask,out pos);

			AttachCard(AttackSide,mns,pos);
		}
	}

	//	戦闘データから作る
	public void Setup(SimReportBattleDetailResponse response,Report.BTL_END_RESULT resultAttackSide) {
		
		// Clearing first means a restart with another report does not leave the previous cards on
		// the board.
		ClearData();

		// A slot that is null or has id 0 is empty and gets no card.
		if(response.data.mons_a0 != null && response.data.mons_a0.id != 0) AttachCard(true,response.data.mons_a0);
		if(response.data.mons_a1 != null && response.data.mons_a1.id != 0) AttachCard(true,response.data.mons_a1);
		if(response.data.mons_a2 != null && response.data.mons_a2.id != 0) AttachCard(true,response.data.mons_a2);
		if(response.data.mons_a3 != null && response.data.mons_a3.id != 0) AttachCard(true,response.data.mons_a3);
		if(response.data.mons_a4 != null && response.data.mons_a4.id != 0) AttachCard(true,response.data.mons_a4);
		if(response.data.mons_a5 != null && response.data.mons_a5.id != 0) AttachCard(true,response.data.mons_a5);

		if(response.data.mons_d0 != null && response.data.mons_d0.id != 0) AttachCard(false,response.data.mons_d0);
		if(response.data.mons_d1 != null && response.data.mons_d1.id != 0) AttachCard(false,response.data.mons_d1);
		if(response.data.mons_d2 != null && response.data.mons_d2.id != 0) AttachCard(false,response.data.mons_d2);
		if(response.data.mons_d3 != null && response.data.mons_d3.id != 0) AttachCard(false,response.data.mons_d3);
		if(response.data.mons_d4 != null && response.data.mons_d4.id != 0) AttachCard(false,response.data.mons_d4);
		if(response.data.mons_d5 != null && response.data.mons_d5.id != 0) AttachCard(false,response.data.mons_d5);

		// Each commander receives its side's result, with the defender's result inverted from the
		// attacker's.
		if(response.data.comm_a != null && response.data.comm_a.id != 0) AttachCard(true,response.data.comm_a,AttackCatdSlotCommander,resultAttackSide);
		if(response.data.comm_d != null && response.data.comm_d.id != 0) AttachCard(false,response.data.comm_d,DefenseCatdSlotCommander,ReportContextScript.InvertResult(resultAttackSide));
	}

	//	簡略・戦闘情報・戦闘展開　情報切り替え
	public void SetShowMode(ReportNS.SHOWMODE mode) {

		// Null cards are skipped.
		if(CommanderAttack) CommanderAttack.SetShowMode(mode);
		if(CommanderDefense) CommanderDefense.SetShowMode(mode);

		for(int a = 0;a < MonsterAttackSide.Count;a++) {

			ReportBattleDetailCardScript card = MonsterAttackSide[a];

			if(card) {

				card.SetShowMode(mode);
			}
		}

		for(int a = 0;a < MonsterDefenseSide.Count;a++) {

			ReportBattleDetailCardScript card = MonsterDefenseSide[a];

			if(card) {

				card.SetShowMode(mode);
			}
		}
	}

	//	カード参照
	public ReportBattleDetailCardScript GetCard(ReportParse.Commander commander) {

		// Side 0 is the attacker, and any other side value returns the defender.
		if(commander.m_Side == 0) return CommanderAttack;

		return CommanderDefense;
	}

	/// <summary>
	/// Returns the first card whose PosMask equals the monster's m_Position exactly, or null when
	/// none matches.
	/// </summary>
	ReportBattleDetailCardScript FindList(ReportParse.Monster monster,List<ReportBattleDetailCardScript> list) {

		for(int a = 0;a < list.Count;a++) {

			if(list[a].PosMask == monster.m_Position) {

				return list[a];
			}
		}

		return null;
	}

	public ReportBattleDetailCardScript GetCard(ReportParse.Monster monster) {

		// Side 0 searches the attack list, and any other side searches the defense list.
		if(monster.m_Side == 0) return FindList(monster,MonsterAttackSide);
			
		return FindList(monster,MonsterDefenseSide);
	}
}
