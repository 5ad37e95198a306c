/*
 * Shows one entry of a room list and joins that room when tapped. UpdateView takes a parsed room
 * record and picks a status comment. It moves the panel under a valid or invalid base, fills in
 * names, icons and one job icon per player, and stores the room's server IDs and lock flag.
 * TapJoinRoom later copies those IDs into the shared network parameters and calls a method by name
 * on scriptOnTap, chosen by the lock flag, so UpdateView must run before a tap.
 */
using UnityEngine;


[AddComponentMenu( "Scripts/ActUI/RoomListObject" )]
public class ActUIRoomListObject : MonoBehaviour {
	
	public GameObject				objectBase;
	public GameObject				objectBaseTopValid;
	public GameObject				objectBaseTopInvalid;
	public GameObject				objectAllianceIcon;
	public GameObject				objectPasswordIcon;
	public SpriteText				textComment;
	public SpriteText				textNeedTicket;
	public SpriteText				textOwnerLevel;
	public SystemText_Active2Script	textDungeonName;
	public SystemText_Active2Script	textOwnerName;
	public UIButton					buttonJoin;
	public CommonChildrenObject		listJobIcon;
	
	public CommonObjectGroup		scriptJobIconBase;
	/// <summary>
	/// Receives the tap; the two strings name its methods for locked and unlocked rooms.
	/// </summary>
	public MonoBehaviour			scriptOnTap;
	public string					stringMethodOnTapLock = string.Empty;
	public string					stringMethodOnTapUnlock = string.Empty;
	
	
	//----------------------------------------------------------------
	// protected member variables.
	//----------------------------------------------------------------

	// Values stored for join a room.
	protected bool					isValidPassword;
	/// <summary>
	/// Filled by UpdateView and read by TapJoinRoom; isValidPassword holds the _is_lock argument.
	/// </summary>
	protected int					numServerStageID;
	protected uint					spidDistributor;
	protected uint					spidLobby;
	protected uint					spidRoom;
	
	
	//----------------------------------------------------------------
	// public member functions.
	//----------------------------------------------------------------

	public void UpdateView( ActUISharedData.RoomInfo _room_info, bool _is_lock ) {
		
		// Stays null for ENTER, which hides the comment and puts the panel under
		// objectBaseTopValid.
		string stringComment = null;
		
		if ( _room_info.enumState == ActUISharedData.RoomInfo.STATE.FULL ) {
			
			stringComment = MLTable.GetString( 2783 );		// FULL.
		}
		else if ( _room_info.enumState == ActUISharedData.RoomInfo.STATE.UNOPEN ) {
			
			stringComment = MLTable.GetString( 2784 );		// NONE.
		}
		else if ( _room_info.enumState == ActUISharedData.RoomInfo.STATE.LACK ) {

			stringComment = MLTable.GetString( 2785 );		// LACK.
		}
		else if ( _room_info.enumState == ActUISharedData.RoomInfo.STATE.SORTIE ) {

			stringComment = MLTable.GetString( 2770 );		// SORTIE.
		}
		
		if ( stringComment != null ) {
			
			CommonMenuBase.SetActiveScale( textComment.gameObject, true );
			textComment.Text = stringComment;
			objectBase.transform.parent = objectBaseTopInvalid.transform;
		}
		else {
			
			CommonMenuBase.SetActiveScale( textComment.gameObject, false );
			objectBase.transform.parent = objectBaseTopValid.transform;
		}
		// Reparenting keeps the old local offset, so the position is zeroed to seat the panel at
		// the new parent's origin.
		objectBase.transform.localPosition = Vector3.zero;

		isValidPassword		= _is_lock;
		numServerStageID	= _room_info.numServerStageID;
		spidDistributor		= _room_info.spidDistributor;
		spidLobby			= _room_info.spidLobby;
		spidRoom			= _room_info.spidRoom;
		
		if ( _room_info.isAlliance == true ) {
			
			textOwnerName.m_Color = CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.RED );
		}
		else {
			
			textOwnerName.m_Color = CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.WHITE );
		}
		textOwnerName.Text	= _room_info.stringOwnerName;
		textDungeonName.Text= _room_info.stringDungeonName;
		
		CommonMenuBase.SetActiveScale( objectAllianceIcon, _room_info.isAlliance );
		CommonMenuBase.SetActiveScale( objectPasswordIcon, _is_lock );
		
		textNeedTicket.Text	= _room_info.numNeedTicket.ToString();
		textOwnerLevel.Text	= ActUIDefault.MakeString_PlayerLevel( _room_info.numOwnerLevel, false );
		
		// numPlayerMax is the room's current player count; job IDs start at 1, so job 1 picks
		// clone 0.
		for ( int i=0; i<_room_info.numPlayerMax; i++ ) {
			
			GameObject objJobIcon = scriptJobIconBase.GetCloneObject( _room_info.numPlayerJob[i] - 1 );
			listJobIcon.SetChildObject( i, objJobIcon );
		}
	}
	
	public void TapJoinRoom() {

		// Writes into the shared singleton's network parameters for the handler to use; the
		// password is reset to empty on every tap.
		ActUISharedData.GetInstance().paramNetActMng.m_distributorSPID	= spidDistributor;
		ActUISharedData.GetInstance().paramNetActMng.m_lobbySPID		= spidLobby;
		ActUISharedData.GetInstance().paramNetActMng.m_roomSPID			= spidRoom;
		ActUISharedData.GetInstance().paramNetActMng.m_stage_id			= ( int )numServerStageID;
		ActUISharedData.GetInstance().paramNetActMng.m_roomPasswd		= string.Empty;

		// Without a target the IDs are still written but no handler runs.
		if ( scriptOnTap != null ) {
			
			if ( isValidPassword == true ) {
				
				scriptOnTap.Invoke( stringMethodOnTapLock, 0 );
			}
			else {
				
				scriptOnTap.Invoke( stringMethodOnTapUnlock, 0 );
			}
		}
	}
}
