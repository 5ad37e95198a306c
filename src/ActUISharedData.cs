/*
 * Holds menu data parsed from server JSON in one lazily created object that survives scene loads.
 * The MakeDataFromJSON_ methods fill it: dungeons grouped by menu index with one entry per rank,
 * rooms split by password into priority-sorted lists, raid status, event messages, and the
 * player's profile, skills, equipment and network parameters. Order matters: raid info must be
 * parsed before the dungeon list, which includes raid dungeons only during an event and names them
 * from the raid text. The dungeon list, ticket count and player level must be ready before rooms,
 * since rooms whose stage is not found are dropped. The selected group ID and rank link the lookup
 * methods to the active dungeon.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[AddComponentMenu( "Scripts/ActUI/SharedData" )]
public class ActUISharedData : MonoBehaviour {
	
	static public GameObject				staticInstance = null;
	/// <summary>
	/// Creates the holder object on first use or after it was destroyed, since Unity's null check
	/// is true for destroyed objects; AddComponent runs Awake at once, so the returned component
	/// already has its collections.
	/// </summary>
	static public ActUISharedData GetInstance() {
		
		if ( staticInstance == null ) {
			
			staticInstance = new GameObject( "ActUISharedData" );
			staticInstance.AddComponent<ActUISharedData>();
			DontDestroyOnLoad( staticInstance );
		}
		return staticInstance.GetComponent<ActUISharedData>();
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame; clearing the reference lets the next
	/// GetInstance build a fresh object.
	/// </summary>
	static public void ReleaseInstance() {
		
		Destroy( staticInstance );
		staticInstance = null;
	}
	
	static public bool IsExistInstance() {

		return staticInstance != null;
	}
	
	
	public Dictionary<GameObject,int>					dicDungeonID;		// ダンジョン選択シーンで整理し易くするため、リソースの参照番号を格納する.
	public SortedDictionary<int,DungeonGroupInfo>		dicDungeonGroup;
	
	/// <summary>
	/// Rooms with and without a password, keyed by MakeSortKey so iteration goes by priority and
	/// then by server order.
	/// </summary>
	public SortedList<int,RoomInfo>						dicRoomInfoLock;
	public SortedList<int,RoomInfo>						dicRoomInfoUnlock;
	
	public RaidInfo										infoRaid;

	public List<string>									listEventMessage;

	public NetActMng.InitParam							paramNetActMng;
	
	public SIM_UserData									paramPlayer;
	public SkillInfo[]									paramSetSkill;
	public EquipInfo[]									paramEquipItem;
	
	/// <summary>
	/// Together with numDungeonGroupID this selects the current dungeon; SetSelectServerStageID
	/// sets both.
	/// </summary>
	public ActTowerData.DUNGEON_RANK					enumDungeonRunk;
	public int											numDungeonGroupID;
	/// <summary>
	/// Compared against dungeon and room ticket costs in MakeDataFromJSON_DungeonList and
	/// MakeDataFromJSON_RoomInfo, so it must be set before those run.
	/// </summary>
	public int											numPlayerTicket;
	public int											numTutorialStep;
	public bool											isValidReadyRoomChat;
	public bool											isValidChangeJob;
	public bool											isRoomListSelectLock;
	
	
	void Awake() {
		
		dicDungeonID			= new Dictionary<GameObject,int>();
		dicDungeonGroup			= new SortedDictionary<int,DungeonGroupInfo>();
		dicRoomInfoLock			= new SortedList<int,RoomInfo>();
		dicRoomInfoUnlock		= new SortedList<int,RoomInfo>();
		
		listEventMessage		= new List<string>();
		infoRaid				= new RaidInfo();
		infoRaid.isDuringEvent		= false;

		paramSetSkill			= new SkillInfo[5];
		paramEquipItem			= new EquipInfo[6];
		
		enumDungeonRunk			= ActTowerData.DUNGEON_RANK.BEGINNERS;
		// int.MaxValue leaves no group selected until SetSelectServerStageID runs, so
		// GetDungeonGroupInfoActive returns null unless a group uses that key.
		numDungeonGroupID		= int.MaxValue;
		numTutorialStep			= -1;
		
		paramPlayer												= null;
		paramNetActMng.m_CreateRoom								= NetActMng.SPE_BOOL.FALSE;
		paramNetActMng.m_UseCryptFlag							= NetActMng.SPE_BOOL.TRUE;
		paramNetActMng.m_DebugConsoleFlag						= NetActMng.SPE_BOOL.FALSE;
		paramNetActMng.m_world_id								= 1;
		paramNetActMng.m_userId									= 1;
		paramNetActMng.m_user_name								= "";
		paramNetActMng.m_job_id									= 1;
		paramNetActMng.m_level									= 1;
		paramNetActMng.m_distributorSPID						= 0;
		paramNetActMng.m_lobbySPID								= 0x40000001;
		paramNetActMng.m_lobbyAttr								= 0;
		paramNetActMng.m_roomSPID								= 0;
		paramNetActMng.m_roomPasswd								= "";
		paramNetActMng.m_room_type								= 0;
		paramNetActMng.m_stage_id								= 0;

		// Server address and port come from ServerComWork when set, with a fixed fallback
		// otherwise; Convert.ToUInt16 throws if the port text is not a number from 0 to 65535.
		if ( ServerComWork.stActFqdn.Length > 0 ) {
			paramNetActMng.m_ServerIP	= ServerComWork.stActFqdn;
		}
		else {
			paramNetActMng.m_ServerIP	= "203.0.113.10";
		}
		if ( ServerComWork.stActPort.Length > 0 ) {
			paramNetActMng.m_ServerPort	= Convert.ToUInt16( ServerComWork.stActPort );
		}
		else {
			paramNetActMng.m_ServerPort	= 0x0000;
		}
	}
	
	void OnDestroy() {
		
		// Drops the collections so a destroyed instance holds no references; calls on it after
		// this would hit null.
		dicDungeonID		= null;
		dicDungeonGroup		= null;
		dicRoomInfoLock		= null;
		dicRoomInfoUnlock	= null;

		infoRaid			= null;
	}
	
	/// <summary>
	/// Rebuilds both room lists from scratch. Each list element must be a
	/// Dictionary&lt;string,object&gt;, or the foreach cast throws. numOffset counts every element,
	/// dropped ones included, and keeps server order within a priority band.
	/// </summary>
	public void MakeDataFromJSON_RoomInfo( List<object> _json_room_list ) {
		
		dicRoomInfoLock.Clear();
		dicRoomInfoUnlock.Clear();
		
		int numOffset = 0;
		foreach ( Dictionary<string,object> _json_dictionary in _json_room_list ) {
			
			RoomInfo infoRoom = new RoomInfo();

			int numJoinMax	= Convert.ToInt32( _json_dictionary[ "join_max" ] );
			int numState	= Convert.ToInt32( _json_dictionary[ "state" ] );
			
			infoRoom.numServerStageID	= Convert.ToInt32( _json_dictionary[ "stage_id" ] );
			infoRoom.numOwnerLevel		= Convert.ToInt32( _json_dictionary[ "user1_level" ] );
			infoRoom.numNeedTicket		= Convert.ToInt32( _json_dictionary[ "actplay_ticket" ] );
			infoRoom.numPlayerMax		= Convert.ToInt32( _json_dictionary[ "join_num" ] );
			infoRoom.isAlliance			= Convert.ToInt32( _json_dictionary[ "is_alliance_member" ] ) == 0 ? false : true;
			bool isLock					= Convert.ToInt32( _json_dictionary[ "is_password" ] ) == 0 ? false : true;
			
			infoRoom.spidDistributor	= Convert.ToUInt32( _json_dictionary[ "distributor_spid" ] );
			infoRoom.spidLobby			= Convert.ToUInt32( _json_dictionary[ "loby_spid" ] );
			infoRoom.spidRoom			= Convert.ToUInt32( _json_dictionary[ "room_spid" ] );
			
			infoRoom.stringOwnerName	= Convert.ToString( _json_dictionary[ "user1_name" ] );
			
			// join_num sets both the stored player count and how many userN_job keys are read; for
			// join_num 3 it reads user3_job, user2_job and user1_job into indexes 2, 1 and 0.
			infoRoom.numPlayerJob		= new int[ infoRoom.numPlayerMax ];
			for ( int i=infoRoom.numPlayerMax-1; i>=0; i-- ) {
				
				string keyString	= "user" + ( i + 1 ) + "_job";
				infoRoom.numPlayerJob[i]	= Convert.ToInt32( _json_dictionary[ keyString ] );
			}
			
			DungeonGroupInfo dungeon_info_group;
			DungeonInfo dungeon_info_child;
			// Needs MakeDataFromJSON_DungeonList to have run: a stage missing from dicDungeonGroup
			// gives a null child, and the room is only logged and skipped.
			GetDungeonInfo( out dungeon_info_group, out dungeon_info_child, (int)infoRoom.numServerStageID );
			
			if ( dungeon_info_child != null ) {
				infoRoom.stringDungeonName	= dungeon_info_child.stringDispName;
				
				bool isJoinRoom = false;
				// First match wins: a state other than 1 is SORTIE even if full; join_max 4 with
				// join_num 4 gives FULL; then a closed dungeon gives UNOPEN, a ticket cost above
				// numPlayerTicket gives LACK, and only the rest are ENTER and read is_join.
				if ( numState != 1 ) {
					infoRoom.enumState	= RoomInfo.STATE.SORTIE;
				}
				else if ( numJoinMax <= infoRoom.numPlayerMax ) {
					infoRoom.enumState	= RoomInfo.STATE.FULL;
				}
				else if ( dungeon_info_child.CanJoinRoom() == false ) {
					infoRoom.enumState	= RoomInfo.STATE.UNOPEN;
				}
				else if ( infoRoom.numNeedTicket > numPlayerTicket ) {
					infoRoom.enumState	= RoomInfo.STATE.LACK;
				}
				else {
					infoRoom.enumState	= RoomInfo.STATE.ENTER;
					isJoinRoom = Convert.ToInt32( _json_dictionary[ "is_join" ] ) == 0 ? false : true;
				}
				
				// The gap uses the level from the network parameters, set by
				// MakeDataFromJSON_PlayerInfo; owner 25 against player 12 gives 13, which is at
				// least NUM_FAR_LEVEL_DIFFERENCE, so FAR_LEVEL when no earlier case applies.
				int numLevelDiff = Math.Abs( infoRoom.numOwnerLevel - GetNumJobLevel() );
				RoomInfo.SORT_PRIORITY eSortPriority;
				
				// Non-ENTER rooms never set isJoinRoom, so each one other than SORTIE lands in
				// INVALID_JOIN; alliance rooms rank ahead of any level gap.
				if ( infoRoom.enumState == RoomInfo.STATE.SORTIE ) {
					
					eSortPriority	= RoomInfo.SORT_PRIORITY.SORTIE;
				}
				else if ( isJoinRoom == false ) {
					
					eSortPriority	= RoomInfo.SORT_PRIORITY.INVALID_JOIN;
				}
				else if ( infoRoom.isAlliance == true ) {
					
					eSortPriority	= RoomInfo.SORT_PRIORITY.ALLIANCE;
				}
				else if ( numLevelDiff >= RoomInfo.NUM_FAR_LEVEL_DIFFERENCE ) {
					
					eSortPriority	= RoomInfo.SORT_PRIORITY.FAR_LEVEL;
				}
				else {
					
					eSortPriority	= RoomInfo.SORT_PRIORITY.NORMAL;
				}
				// Example: NORMAL (1) at offset 3 gives key 1003 and ALLIANCE at offset 9 gives 9,
				// so the alliance room lists first. Add throws on a repeated key.
				int numKey	= RoomInfo.MakeSortKey( eSortPriority, numOffset );
				
				if ( isLock == true ) {

					dicRoomInfoLock.Add( numKey, infoRoom );
				}
				else {
					
					dicRoomInfoUnlock.Add( numKey, infoRoom );
				}
			}
			else {
				Debug.Log( "error room = " + infoRoom.numServerStageID );
			}
			
			numOffset++;
		}
	}

	/// <summary>
	/// Fills the key counts, then progress and the display name from a localized template whose two
	/// placeholder tokens are replaced by the dungeon name and level. Setting isDuringEvent lets
	/// MakeDataFromJSON_DungeonList include raid dungeons, so this must run before it.
	/// </summary>
	public void MakeDataFromJSON_RaidInfo( Dictionary<string,object> _json_raid_info ) {

		MakeDataFromJSON_RaidUseKey( _json_raid_info );

		infoRaid.rateProgress			= Convert.ToInt32( _json_raid_info[ "progress" ] );

		string stringDungeonName		= Convert.ToString( _json_raid_info[ "dungeon_name" ] );
		int numDungeonLevel				= Convert.ToInt32( _json_raid_info[ "dungeon_lv" ] );
		infoRaid.stringDungeonName		= MLTable.GetString( 2805 );
		infoRaid.stringDungeonName		= infoRaid.stringDungeonName.Replace( "レイドダンジョン", stringDungeonName );
		infoRaid.stringDungeonName		= infoRaid.stringDungeonName.Replace( "｛数値1｝", numDungeonLevel.ToString() );
		
		infoRaid.isDuringEvent			= true;
	}
	
	/// <summary>
	/// Refreshes only the open state and key counts, leaving progress, name and the event flag as
	/// they were.
	/// </summary>
	public void MakeDataFromJSON_RaidUseKey( Dictionary<string,object> _json_raid_info ) {
		
		infoRaid.isOpeningRaid			= Convert.ToInt32( _json_raid_info[ "is_open" ] ) == 0 ? false : true;
		
		infoRaid.numUsedKey				= Convert.ToInt32( _json_raid_info[ "raid_key_use" ] );
		infoRaid.numNeedKey				= Convert.ToInt32( _json_raid_info[ "raid_key_max" ] );
		infoRaid.numPossessionKey		= Convert.ToInt32( _json_raid_info[ "key_num" ] );
	}

	public void MakeDataFromJSON_EventMessage( List<object> _json_event_message_list ) {
		
		listEventMessage.Clear();
		
		foreach ( Dictionary<string,object> _json_dictionary in _json_event_message_list ) {
			
			// Server text marks line breaks as <BR>; they become newlines for display.
			string stringEventMessage = Convert.ToString( _json_dictionary["message"] ).Replace( "<BR>", "\n" );
			listEventMessage.Add( stringEventMessage );
		}
	}
	
	/// <summary>
	/// Rebuilds the dungeon groups: each listed dungeon whose menu type is not NONE joins its group
	/// under its menu rank, raid dungeons only while infoRaid.isDuringEvent is true. SYSTEM-type
	/// towers are then added as groups with no dungeons.
	/// </summary>
	public void MakeDataFromJSON_DungeonList( List<object> json_dungeon_list ) {
		
		dicDungeonID.Clear();
		dicDungeonGroup.Clear();
		
		foreach ( Dictionary<string,object> _json_dictionary in json_dungeon_list ) {
			
			int		numServerDungeonID	= Convert.ToInt32( _json_dictionary[ "dungeon_id" ] );
			ActTowerData actTowerData	= ActLoadData.GetActTowerData( numServerDungeonID );
			
			if ( actTowerData != null && actTowerData.menu_type != ActTowerData.MENU_TYPE.NONE ) {
				if ( actTowerData.menu_type != ActTowerData.MENU_TYPE.RAID || infoRaid.isDuringEvent == true ) {

					DungeonGroupInfo dungeonGroupInfo = UpdateGroupData( actTowerData );
				
					// Only the first entry for a given group and rank is kept; later ones with the
					// same rank are ignored.
					if ( dungeonGroupInfo.dicDungeon.ContainsKey( actTowerData.menu_rank ) == false ) {

						DungeonInfo dungeonChildInfo = new DungeonInfo();
				
						dungeonChildInfo.isJoinRoom				= Convert.ToInt32( _json_dictionary[ "is_join" ] ) == 0 ? false : true;
						dungeonChildInfo.isExistBoss			= Convert.ToInt32( _json_dictionary[ "category" ] ) == 0 ? false : true;
						dungeonChildInfo.numServerStageID		= numServerDungeonID;
						dungeonChildInfo.numNeedTicket			= Convert.ToInt32( _json_dictionary[ "actplay_ticket" ] );
						dungeonChildInfo.numRecommendLevel		= Convert.ToInt32( _json_dictionary[ "difficulty" ] );
				
						int		numJoinState					= Convert.ToInt32( _json_dictionary[ "status" ] );
				
						// status maps to the join state: 1 is open, downgraded to INVALID_TICKET
						// when numPlayerTicket is short; 2 and 3 record the required job or tower
						// level in numJoinErrorValue; other values give INVALID_UNKNOWN.
						if ( numJoinState == 1 ) {
						
							if ( numPlayerTicket < dungeonChildInfo.numNeedTicket ) {
							
								dungeonChildInfo.enumJoinStateID = DungeonInfo.JOIN_STATE.INVALID_TICKET;
							}
							else {
							
								dungeonChildInfo.enumJoinStateID = DungeonInfo.JOIN_STATE.VALID;
							}
						}
						else if ( numJoinState == 2 ) {
						
							dungeonChildInfo.enumJoinStateID	= DungeonInfo.JOIN_STATE.INVALID_JOB_LEVEL;
							dungeonChildInfo.numJoinErrorValue	= Convert.ToInt32( _json_dictionary[ "need_level" ] );
						}
						else if ( numJoinState == 3 ) {
						
							dungeonChildInfo.enumJoinStateID	= DungeonInfo.JOIN_STATE.INVALID_TOWER_LEVEL;
							dungeonChildInfo.numJoinErrorValue	= Convert.ToInt32( _json_dictionary[ "tower_level" ] );
						}
						else {
							dungeonChildInfo.enumJoinStateID = DungeonInfo.JOIN_STATE.INVALID_UNKNOWN;
						}
				
						dungeonChildInfo.stringIconName			= actTowerData.icon_name;
						dungeonChildInfo.stringSceneName		= actTowerData.GetSceneName();
						// Raid entries take the name built by MakeDataFromJSON_RaidInfo, so they
						// show the event's dungeon name and level.
						if ( actTowerData.menu_type == ActTowerData.MENU_TYPE.RAID ) {
							dungeonChildInfo.stringDispName		= infoRaid.stringDungeonName;
						}
						else {
							dungeonChildInfo.stringDispName		= actTowerData.GetDispDungeonName();
						}
				
						dungeonGroupInfo.dicDungeon.Add( actTowerData.menu_rank, dungeonChildInfo );
					}
				}
			}
		}
		
		// Walks ACT_TOWER values 27 down to 0 and adds a group for each SYSTEM tower, whether or
		// not the server listed it.
		for ( int i=27; i>=0; i-- ) {
			
			ActTowerData actTowerData	= ActLoadData.GetActTowerData( (ACT_TOWER)i );

			if ( actTowerData != null && actTowerData.menu_type == ActTowerData.MENU_TYPE.SYSTEM ) {

				UpdateGroupData( actTowerData );
			}
		}
	}

	/// <summary>
	/// Parses the profile through ServerUtility into paramPlayer, then copies job, user ID, level
	/// and name into the network parameters; GetNumJobLevel and room sorting read that level.
	/// </summary>
	public void MakeDataFromJSON_PlayerInfo ( Dictionary<string,object> _json_dictionary ) {
		
		ServerUtility.Parse_SIM_UserData( _json_dictionary, null, out paramPlayer );
		paramNetActMng.m_world_id				= ( int )Convert.ToInt32( _json_dictionary[ "world_id" ] );

		paramNetActMng.m_job_id					= paramPlayer.job;
		paramNetActMng.m_userId					= paramPlayer.user_id;
		paramNetActMng.m_level					= paramPlayer.level;
		paramNetActMng.m_user_name				= paramPlayer.user_name;
		
		// Slot 0 holds the base skill with use count -1; slots 1 to 4 read skill_N_id and
		// skill_N_count, filling all five slots sized in Awake.
		paramSetSkill[0]						= new SkillInfo( Convert.ToInt32( _json_dictionary[ "skill_base_id" ] ), -1 );
		for ( int i=4; i>0; i-- ) {
			
			string stringSkillKeyID = "skill_" + i + "_id";
			string stringSkillKeyCount = "skill_" + i + "_count";
			
			paramSetSkill[i]					= new SkillInfo( Convert.ToInt32( _json_dictionary[ stringSkillKeyID ] ), Convert.ToInt32( _json_dictionary[ stringSkillKeyCount ] ) );
		}
		
		// Six equipment slots in fixed order: weapon, protector, then orbs 1 to 4, each read from
		// <name>_id and <name>_level.
		MakeDataFromJSON_EquipItem( _json_dictionary, "weapon",		ref paramEquipItem[ 0 ] );
		MakeDataFromJSON_EquipItem( _json_dictionary, "protector",	ref paramEquipItem[ 1 ] );
		MakeDataFromJSON_EquipItem( _json_dictionary, "orb_1",		ref paramEquipItem[ 2 ] );
		MakeDataFromJSON_EquipItem( _json_dictionary, "orb_2",		ref paramEquipItem[ 3 ] );
		MakeDataFromJSON_EquipItem( _json_dictionary, "orb_3",		ref paramEquipItem[ 4 ] );
		MakeDataFromJSON_EquipItem( _json_dictionary, "orb_4",		ref paramEquipItem[ 5 ] );
	}
	
	private void MakeDataFromJSON_EquipItem( Dictionary<string,object> _json_dictionary, string _string_base_name, ref EquipInfo _equip_info ) {
		
		int numID		= Convert.ToInt32( _json_dictionary[ _string_base_name + "_id" ] );
		int numLevel	= Convert.ToInt32( _json_dictionary[ _string_base_name + "_level" ] );
		
		// The ref parameter makes this replace the array element itself.
		_equip_info		= new EquipInfo( numID, numLevel );
	}

	/// <summary>
	/// Returns the group for the tower's menu index, creating it with an empty rank dictionary when
	/// missing. A new group, a non-NORMAL group, or a NORMAL group already holding a rank greater
	/// than the incoming one takes its display fields and menu type from this tower. A NORMAL group
	/// with no greater rank returns unchanged: a group holding only BEGINNERS keeps its fields when
	/// a higher rank arrives.
	/// </summary>
	protected DungeonGroupInfo UpdateGroupData( ActTowerData _tower_data ) {
		
		if ( dicDungeonGroup.ContainsKey( (int)_tower_data.menu_index ) == false ) {

			DungeonGroupInfo newGroupInfo = new DungeonGroupInfo();
			newGroupInfo.dicDungeon = new Dictionary<ActTowerData.DUNGEON_RANK,DungeonInfo>();
			
			dicDungeonGroup.Add( (int)_tower_data.menu_index, newGroupInfo );
		}
		else {

			DungeonGroupInfo exsitGroupInfo = dicDungeonGroup[ (int)_tower_data.menu_index ];
			if ( exsitGroupInfo.enumMenuTypeID == ActTowerData.MENU_TYPE.NORMAL ) {

				bool isMoreHard = true;
				foreach ( ActTowerData.DUNGEON_RANK rankDungeon in exsitGroupInfo.dicDungeon.Keys ) {
					
					if ( rankDungeon > _tower_data.menu_rank ) {
						
						isMoreHard = false;
						break;
					}
				}
				if ( isMoreHard == true ) {
					
					return dicDungeonGroup[ (int)_tower_data.menu_index ];
				}
			}
		}
		
		DungeonGroupInfo groupInfo = dicDungeonGroup[ (int)_tower_data.menu_index ];
		groupInfo.numGachaDef		= _tower_data.gacha_num;
		groupInfo.stringDispName	= _tower_data.GetDispGroupName();
		groupInfo.stringDispComment	= _tower_data.GetDispComment();
		groupInfo.stringIconName	= _tower_data.icon_name;
		groupInfo.enumMenuTypeID	= _tower_data.menu_type;
		
		return dicDungeonGroup[ (int)_tower_data.menu_index ];
	}
	
	/// <summary>
	/// Linear search over every group in ascending key order and every rank; the first dungeon with
	/// the stage ID is returned with its group, and both outs are null when none matches.
	/// </summary>
	public void GetDungeonInfo( out DungeonGroupInfo group_info, out DungeonInfo dungeon_info, int num_server_stage_id ) {

		foreach ( int keyOffset in dicDungeonGroup.Keys ) {

			if ( dicDungeonGroup[ keyOffset ].dicDungeon != null ) {

				foreach ( ActTowerData.DUNGEON_RANK rank in dicDungeonGroup[ keyOffset ].dicDungeon.Keys ) {

					if ( dicDungeonGroup[ keyOffset ].dicDungeon[ rank ].numServerStageID == num_server_stage_id ) {
					
						group_info = dicDungeonGroup[ keyOffset ];
						dungeon_info = dicDungeonGroup[ keyOffset ].dicDungeon[ rank ];
						return;
					}
				}
			}
		}
		
		group_info = null;
		dungeon_info = null;
	}
	
	/// <summary>
	/// Same search as the two-out overload, returning only the dungeon.
	/// </summary>
	public DungeonInfo GetDungeonInfo( int num_server_stage_id ) {
		
		foreach ( int keyOffset in dicDungeonGroup.Keys ) {
			
			if ( dicDungeonGroup[ keyOffset ].dicDungeon != null ) {
				
				foreach ( ActTowerData.DUNGEON_RANK rank in dicDungeonGroup[ keyOffset ].dicDungeon.Keys ) {
					
					if ( dicDungeonGroup[ keyOffset ].dicDungeon[ rank ].numServerStageID == num_server_stage_id ) {
						
						return dicDungeonGroup[ keyOffset ].dicDungeon[ rank ];
					}
				}
			}
		}
		
		return null;
	}
	
	public DungeonGroupInfo GetDungeonGroupInfo( int num_group_id ) {
		
		if ( dicDungeonGroup.ContainsKey( num_group_id ) == true ) {

			return dicDungeonGroup[ num_group_id ];
		}
		
		return null;
	}
	
	public DungeonGroupInfo GetDungeonGroupInfoActive () {

		return GetDungeonGroupInfo( numDungeonGroupID );
	}
	
	/// <summary>
	/// Resolves through the selected group and the singleton's enumDungeonRunk; null when either is
	/// missing.
	/// </summary>
	public DungeonInfo GetDungeonInfoActive () {
		
		DungeonGroupInfo dungeonGroupInfo = GetDungeonGroupInfoActive();
		if ( dungeonGroupInfo != null ) {

			return dungeonGroupInfo.GetDungeonInfoActive();
		}
		
		return null;
	}
	
	/// <summary>
	/// Selects the group and rank holding the stage. When no dungeon matches, the selection stays
	/// at group 0 and BEGINNERS rather than the unselected int.MaxValue.
	/// </summary>
	public void SetSelectServerStageID( int num_server_stage_id ) {

		numDungeonGroupID = 0;
		enumDungeonRunk = ActTowerData.DUNGEON_RANK.BEGINNERS;

		foreach ( int keyOffset in dicDungeonGroup.Keys ) {
			
			if ( dicDungeonGroup[ keyOffset ].dicDungeon != null ) {
				
				foreach ( ActTowerData.DUNGEON_RANK rank in dicDungeonGroup[ keyOffset ].dicDungeon.Keys ) {
					
					if ( dicDungeonGroup[ keyOffset ].dicDungeon[ rank ].numServerStageID == num_server_stage_id ) {
						
						numDungeonGroupID = keyOffset;
						enumDungeonRunk = rank;
						return;
					}
				}
			}
		}
	}
	
	public int GetNumJobLevel() {
		
		return paramNetActMng.m_level;
	}
	
	/// <summary>
	/// Reads paramPlayer, which Awake leaves null, so MakeDataFromJSON_PlayerInfo must run first;
	/// true once a profile with a positive user ID is stored.
	/// </summary>
	public bool IsMadeData_ActplayTop() {
		
		return paramPlayer.user_id > 0;
	}
	
	/// <summary>
	/// Adds sample entries under the keys MakeDataFromJSON_PlayerInfo reads; Add throws if the
	/// dictionary already holds any of these keys.
	/// </summary>
	static public void MakeDummyData_ActplayTop( ref Dictionary<string,object> _json_dictionary ) {
		
		_json_dictionary.Add( "user_id",				188 );
		_json_dictionary.Add( "user_name",				"sample.player" );
		_json_dictionary.Add( "job",					5 );
		_json_dictionary.Add( "level",					8 );
		_json_dictionary.Add( "exp",					341 );
		_json_dictionary.Add( "next_exp",				460 );
		
		Dictionary<string,object> dicExpData = new Dictionary<string,object>();
		dicExpData.Add( "exp",							1 );
		dicExpData.Add( "next_exp",						120 );
		_json_dictionary.Add( "exp_data",				dicExpData );
		
		_json_dictionary.Add( "hp",						223 );
		_json_dictionary.Add( "sp",						135 );
		_json_dictionary.Add( "atc",					81 );
		_json_dictionary.Add( "df",						51 );
		_json_dictionary.Add( "mdf",					50 );
		_json_dictionary.Add( "spd",					200 );
		_json_dictionary.Add( "crt",					10 );
		_json_dictionary.Add( "fire",					10 );
		_json_dictionary.Add( "water",					20 );
		_json_dictionary.Add( "wind",					30 );
		_json_dictionary.Add( "thunder",				40 );
		_json_dictionary.Add( "tolerance_giddiness",	3 );
		_json_dictionary.Add( "tolerance_poison",		4 );
		_json_dictionary.Add( "tolerance_flinches",		5 );
		_json_dictionary.Add( "tolerance_paralysis",	6 );
		_json_dictionary.Add( "tolerance_freeze",		7 );
		_json_dictionary.Add( "tolerance_swoon",		8 );
		_json_dictionary.Add( "tolerance_sleep",		9 );
		_json_dictionary.Add( "tolerance_burn",			10 );
		_json_dictionary.Add( "tolerance_kb",			11 );
		_json_dictionary.Add( "tolerance_curse",		12 );
		
		List<object> listItemEffect = new List<object>();
		Dictionary<string,object> dicItemEffect = new Dictionary<string,object>();
		dicItemEffect.Add( "id",						250 );
		dicItemEffect.Add( "num",						10 );
		dicItemEffect.Add( "id_str",					4 );
		listItemEffect.Add( dicItemEffect );
		_json_dictionary.Add( "item_effect",			listItemEffect );
		
		_json_dictionary.Add( "world_id",				22 );
		_json_dictionary.Add( "skill_base_id",			401 );
		_json_dictionary.Add( "skill_1_id",				405 );
		_json_dictionary.Add( "skill_2_id",				402 );
		_json_dictionary.Add( "skill_3_id",				404 );
		_json_dictionary.Add( "skill_4_id",				0 );
		_json_dictionary.Add( "skill_1_count",			-1 );
		_json_dictionary.Add( "skill_2_count",			-1 );
		_json_dictionary.Add( "skill_3_count",			-1 );
		_json_dictionary.Add( "skill_4_count",			-1 );
		_json_dictionary.Add( "weapon_id",				40001 );
		_json_dictionary.Add( "protector_id",			140001 );
		_json_dictionary.Add( "orb_1_id",				0 );
		_json_dictionary.Add( "orb_2_id",				0 );
		_json_dictionary.Add( "orb_3_id",				0 );
		_json_dictionary.Add( "orb_4_id",				0 );
		_json_dictionary.Add( "weapon_level",			1 );
		_json_dictionary.Add( "protector_level",		1 );
		_json_dictionary.Add( "orb_1_level",			0 );
		_json_dictionary.Add( "orb_2_level",			0 );
		_json_dictionary.Add( "orb_3_level",			0 );
		_json_dictionary.Add( "orb_4_level",			0 );
	}
	
	
	
	public class SkillInfo {

		public int			numSkillID;
		public int			numUseCount;

		public SkillInfo( int _num_skill_id, int _num_use_count ) {

			numSkillID	= _num_skill_id;
			numUseCount	= _num_use_count;
		}
	}
	
	public class EquipInfo {
		
		public int			numItemID;
		public int			numItemLevel;
		
		public EquipInfo( int _num_item_id, int _num_item_level ) {
			
			numItemID	= _num_item_id;
			numItemLevel= _num_item_level;
		}
	}
	
	
	public class DungeonInfo {
		
		public enum JOIN_STATE {
			VALID,
			INVALID_TICKET,
			INVALID_JOB_LEVEL,
			INVALID_TOWER_LEVEL,
			INVALID_UNKNOWN,
		};
		
		public bool												isJoinRoom;
		public bool												isExistBoss;
		public int												numServerStageID;
		public int												numNeedTicket;
		public int												numRecommendLevel;
		public int												numJoinErrorValue;
		public JOIN_STATE										enumJoinStateID;
		public string											stringIconName;
		public string											stringSceneName;
		public string											stringDispName;
		
		/// <summary>
		/// Either the server's is_join flag or a VALID join state is enough to allow rooms.
		/// </summary>
		public bool CanJoinRoom () {
			
			return ( isJoinRoom == true || enumJoinStateID == JOIN_STATE.VALID );
		}
	}

	public class DungeonGroupInfo {
		
		public int												numGachaDef;
		public string											stringDispName;
		public string											stringDispComment;
		public string											stringIconName;
		public ActTowerData.MENU_TYPE							enumMenuTypeID;
		public Dictionary<ActTowerData.DUNGEON_RANK,DungeonInfo>dicDungeon;
		
		public DungeonInfo GetDungeonInfo( ActTowerData.DUNGEON_RANK _enum_rank ) {
			
			if ( dicDungeon.ContainsKey( _enum_rank ) == true ) {
				return dicDungeon[ _enum_rank ];
			}
			
			return null;
		}
		
		/// <summary>
		/// Uses the singleton's selected rank, not one tied to this group, so it gives the active
		/// dungeon only when this is the selected group.
		/// </summary>
		public DungeonInfo GetDungeonInfoActive() {
			
			return GetDungeonInfo( ActUISharedData.GetInstance().enumDungeonRunk );
		}
	}
	
	public class RaidInfo {
		
		public int												numUsedKey;
		public int												numNeedKey;
		public int												numPossessionKey;
		public int												rateProgress;

		public bool												isOpeningRaid;

		public bool												isDuringEvent;
		public string											stringDungeonName;
	}
	
	public class RoomInfo {

		public enum STATE {
			ENTER,
			FULL,
			UNOPEN,
			LACK,
			SORTIE,
		};
		
		/// <summary>
		/// Declaration order sets the key band in MakeSortKey, so ALLIANCE sorts first and SORTIE
		/// last.
		/// </summary>
		public enum SORT_PRIORITY {
			ALLIANCE,
			NORMAL,
			FAR_LEVEL,
			INVALID_JOIN,
			SORTIE,
		};
		
		/// <summary>
		/// Owner level gap at or above which a room sorts as FAR_LEVEL.
		/// </summary>
		public const int										NUM_FAR_LEVEL_DIFFERENCE = 10;

		public STATE											enumState;
		public int												numOwnerLevel;
		public int												numNeedTicket;
		public int[]											numPlayerJob;
		public int												numPlayerMax;
		public int												numServerStageID;
		public uint												spidDistributor;
		public uint												spidLobby;
		public uint												spidRoom;
		public bool												isAlliance;
		public string											stringOwnerName;
		public string											stringDungeonName;
		
		/// <summary>
		/// Priority bands are 1000 apart with the offset added: SORTIE (4) at offset 7 gives 4007.
		/// </summary>
		static public int MakeSortKey( SORT_PRIORITY _enum_priority, int _num_offset ) {
			
			return ( int )_enum_priority * 1000 + _num_offset;
		}
	}
}
