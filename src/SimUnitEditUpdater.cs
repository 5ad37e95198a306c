/*
 * Builds POST requests for the unit-slot endpoints named MonsterUnit*, CommanderUnit*,
 * MonsterCreate*, MonsterDelete, MonsterStatus* and ArenaUnitEntry. Each nested class has one
 * static CallDelegate that appends its endpoint to ServerComWork.stBaseURL and fills a WWWForm. It
 * returns a new ServerWebRequest built from ServerComWork.hsHeader, the caller's delegates and the
 * SimUnitEditUpdater response type. No state is shared between the classes. Field names vary by
 * endpoint (monster_id versus monster_uniq_id, unit_idx versus unit_no), so they must be copied
 * exactly rather than assumed from neighbouring classes.
 */
using UnityEngine;

/// <summary>
/// Updater.
/// </summary>
public class SimUnitEditUpdater
{
	#region このファイル内のみで使用

	#region MonsterUnitAutoSet
	/// <summary>
	/// Posts only field_id and unit_idx, the pair that addresses a unit slot in the other slot
	/// requests of this class.
	/// </summary>
	public class MonsterUnitAutoSet
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int fieldId, int unitIndex)
		{										
			string protocol				= ServerComWork.stBaseURL + "MonsterUnitAutoSet.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("field_id",  fieldId );
			postData.AddField("unit_idx",  unitIndex );
			

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion
	#region MonsterUnitSet
	/// <summary>
	/// Adds position and monster_id to the slot address; the long id is narrowed to int, so it must
	/// fit in int range to arrive unchanged.
	/// </summary>
	public class MonsterUnitSet
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int fieldId, int unitIndex, int position, long monsterUniqId)
		{										
			string protocol				= ServerComWork.stBaseURL + "MonsterUnitSet.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("field_id",  fieldId );
			postData.AddField("unit_idx",  unitIndex );
			postData.AddField("position",  position );
			postData.AddField("monster_id",  (int)monsterUniqId );		

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion
	#region MonsterUnitClear
	/// <summary>
	/// Posts the slot address plus monster_id, with no position field, unlike MonsterUnitSet.
	/// </summary>
	public class MonsterUnitClear
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int fieldId, int unitIndex, long monsterUniqId)
		{
			string protocol             = ServerComWork.stBaseURL + "MonsterUnitClear.do";

			WWWForm postData            = new WWWForm();           
			postData.AddField("field_id",  fieldId );
			postData.AddField("unit_idx",  unitIndex );
			postData.AddField("monster_id",  (int)monsterUniqId );

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion

	#region CommanderUnitSet
	/// <summary>
	/// Posts commander_id rather than monster_id for the same field_id and unit_idx slot address.
	/// </summary>
	public class CommanderUnitSet
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int fieldId, int unitIndex, long commanderUniqId)
		{
			string protocol             = ServerComWork.stBaseURL + "CommanderUnitSet.do";

			WWWForm postData            = new WWWForm();           
			postData.AddField("field_id",  fieldId );
			postData.AddField("unit_idx",  unitIndex );
			postData.AddField("commander_id",  (int)commanderUniqId );       

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion
	
	#region CommanderUnitClear
	/// <summary>
	/// Posts only the slot address; no commander id is sent.
	/// </summary>
	public class CommanderUnitClear
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int fieldId, int unitIndex)
		{
			string protocol             = ServerComWork.stBaseURL + "CommanderUnitClear.do";

			WWWForm postData            = new WWWForm();           
			postData.AddField("field_id",  fieldId );
			postData.AddField("unit_idx",  unitIndex );			

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion

	#region MonsterCreate
	/// <summary>
	/// Uses the key monster_uniq_id, not monster_id, together with num, which is passed through
	/// unchanged.
	/// </summary>
	public class MonsterCreate
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long monsterUniqId, int num )
		{
			string protocol             = ServerComWork.stBaseURL + "MonsterCreate.do";

			WWWForm postData            = new WWWForm();           
			postData.AddField("monster_uniq_id",  (int)monsterUniqId );
			postData.AddField("num",  num );

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion
	
	#region MonsterCreateCancel
	/// <summary>
	/// Posts only monster_uniq_id, the same key that MonsterCreate uses.
	/// </summary>
	public class MonsterCreateCancel
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long monsterUniqId )
		{
			string protocol             = ServerComWork.stBaseURL + "MonsterCreateCancel.do";

			WWWForm postData            = new WWWForm();           
			postData.AddField("monster_uniq_id",  (int)monsterUniqId );	

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion

	#region MonsterDelete
	/// <summary>
	/// Uses the monster_id key, like the unit and status requests, not the monster_uniq_id key of
	/// the create requests.
	/// </summary>
	public class MonsterDelete
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long monsterUniqId )
		{
			string protocol             = ServerComWork.stBaseURL + "MonsterDelete.do";

			WWWForm postData            = new WWWForm();           
			postData.AddField("monster_id",  (int)monsterUniqId );

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion

	#region MonsterStatusUp
	/// <summary>
	/// Posts four point values under the short names attack, defense, intelli and agility, plus
	/// monster_id; all five fields are always sent.
	/// </summary>
	public class MonsterStatusUp
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long monsterUniqId, int attackPoint, int defensePoint, int intelligencePoint, int agilityPoint)
		{										
			string protocol				= ServerComWork.stBaseURL + "MonsterStatusUp.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("monster_id",  (int)monsterUniqId );
			postData.AddField("attack",  attackPoint );
			postData.AddField("defense",  defensePoint );
			postData.AddField("intelli",  intelligencePoint );
			postData.AddField("agility",  agilityPoint );


			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion

	#region MonsterStatusReset
	/// <summary>
	/// Posts only monster_id.
	/// </summary>
	public class MonsterStatusReset
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long monsterUniqId)
		{										
			string protocol				= ServerComWork.stBaseURL + "MonsterStatusReset.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("monster_id",  (int)monsterUniqId );
		

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion

	#region MonsterEntryExec
	/// <summary>
	/// The class name and the endpoint differ: this posts to ArenaUnitEntry.do, and the slot index
	/// travels as unit_no instead of unit_idx, alongside regulation_id.
	/// </summary>
	public class MonsterEntryExec
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int fieldId, int unitIndex, int regulationId )
		{
			string protocol             = ServerComWork.stBaseURL + "ArenaUnitEntry.do";

			WWWForm postData            = new WWWForm();           
			postData.AddField("field_id",  fieldId );
			postData.AddField("unit_no",  unitIndex );
			postData.AddField("regulation_id",  regulationId );
		

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}			
	}
	#endregion	

	#endregion
}
