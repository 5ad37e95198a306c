/*
 * Builds the POST requests for the MonsterAwake*, SkillLearn*, SkillUp*, SkillDel and
 * MonsterViewSortKeySet endpoints, one nested class per endpoint, each exposing a static
 * CallDelegate. Every method appends the endpoint name to ServerComWork.stBaseURL and fills a
 * WWWForm. It then wraps these in a new ServerWebRequest with ServerComWork.hsHeader, the caller's
 * response and error delegates and the SimUnitEditSkillUpdater response type, and returns it. The
 * classes share no state, so they can be called in any order. Long unique ids are cast to int
 * before posting, so only ids within int range arrive unchanged.
 */
using UnityEngine;

/// <summary>
/// Updater.
/// </summary>
public class SimUnitEditSkillUpdater
{
	#region このファイル内のみで使用
	#region MonsterAwakeExec
	/// <summary>
	/// Posts the base unit id and one repeated add_monster_ids field per entry in
	/// add_monster_uniq_ids. The array must not be null because the loop has no guard; an empty
	/// array sends only base_monster_id.
	/// </summary>
	public class MonsterAwakeExec
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, long[] add_monster_uniq_ids)
		{										
			string protocol				= ServerComWork.stBaseURL + "MonsterAwakeExec.do";

			WWWForm postData			= new WWWForm();			
			// Casting the long id to int selects the WWWForm.AddField(string, int) overload; an
			// unchecked narrowing keeps only the low 32 bits of larger ids.
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			// WWWForm keeps every AddField call, so repeating a name sends a list: ids {5, 9} post
			// add_monster_ids=5 and then add_monster_ids=9, in array order.
			foreach(long add_id in add_monster_uniq_ids ) {
				postData.AddField("add_monster_ids", (int)add_id );							
			}						

			// The header, response-type value and trailing false are identical in every class
			// here; only the URL and the form contents differ between endpoints.
			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
		
	}
	#endregion	

	#region MonsterAwakePresentExec
	/// <summary>
	/// Same shape as MonsterAwakeExec, but it takes present ids and always posts page, even when it
	/// is 0. add_present_ids must be non-null since the loop is unguarded.
	/// </summary>
	public class MonsterAwakePresentExec
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, int page, long[] add_present_ids)
		{
			string protocol				= ServerComWork.stBaseURL + "MonsterAwakePresentExec.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			postData.AddField("page", page );			
			foreach(long add_id in add_present_ids ) {
				postData.AddField("add_present_ids", (int)add_id );
			}
			

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}			
	}
	#endregion	

	#region MonsterAwakeList
	/// <summary>
	/// List counterpart of MonsterAwakeExec against the same base/add fields.
	/// </summary>
	public class MonsterAwakeList
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, long[] add_monster_uniq_ids)
		{										
			string protocol				= ServerComWork.stBaseURL + "MonsterAwakeList.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			// A null array is accepted here and simply posts no add_monster_ids, so the request
			// can carry only the base unit.
			if( add_monster_uniq_ids != null ) { 
				foreach(long add_id in add_monster_uniq_ids ) {
					postData.AddField("add_monster_ids", (int)add_id );							
				}						
			}
			
			
			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}		
	}
	#endregion	

	#region MonsterAwakePresentList
	/// <summary>
	/// Parameter order differs from MonsterAwakePresentExec: the id array comes before page here,
	/// so positional calls must not be swapped between the two.
	/// </summary>
	public class MonsterAwakePresentList
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, long[] add_present_ids, int page )
		{
			string protocol             = ServerComWork.stBaseURL + "MonsterAwakePresentList.do";

			WWWForm             postData        = new WWWForm();           
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );	
			if( add_present_ids != null ) {
				foreach(long add_id in add_present_ids ) {
					postData.AddField("add_present_ids", (int)add_id );							
				}						
			}
			// page is sent only when positive; 0 or a negative value omits the field entirely,
			// unlike the Exec variant, which always posts it.
			if (page > 0)       
			{
				postData.AddField("page", page );
			}
			
			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);          

			return returnValue;
		}		
	}
	#endregion

	#region SkillDelExec
	/// <summary>
	/// Posts exactly two scalar fields, the base unit id and a single skill_id, with no repeated
	/// list fields.
	/// </summary>
	public class SkillDelExec
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, int skill_id)
		{										
			string protocol				= ServerComWork.stBaseURL + "SkillDelExec.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			postData.AddField("skill_id", skill_id );
			

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
		
	}
	#endregion	

	#region SkillLearnExec
	/// <summary>
	/// Posts four scalar fields. add_monster_id is a single long narrowed to int like the base id,
	/// and use_cp_flg and is_again are passed through as the caller's integers.
	/// </summary>
	public class SkillLearnExec
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, int use_cp_flg, long  add_monster_id, int is_again)
		{
			string protocol             = ServerComWork.stBaseURL + "SkillLearnExec.do";

			WWWForm             postData        = new WWWForm();          
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			postData.AddField("use_cp_flg", use_cp_flg );
			postData.AddField("add_monster_id", (int)add_monster_id );  		
			postData.AddField("is_again", is_again );  				

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);          

			return returnValue;
		}	
	}
	#endregion	

	#region SkillLearnList
	/// <summary>
	/// Takes the same base/add id pair as SkillLearnExec but without the use_cp_flg and is_again
	/// fields.
	/// </summary>
	public class SkillLearnList
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, long add_monster_id)
		{
			string protocol             = ServerComWork.stBaseURL + "SkillLearnList.do";

			WWWForm             postData        = new WWWForm();          
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );			
			postData.AddField("add_monster_id", (int)add_monster_id );  		

			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);          

			return returnValue;
		}		
	}
	#endregion	

	#region SkillUpExec
	/// <summary>
	/// Like MonsterAwakeExec, plus skill_id and use_cp_flg posted before the repeated ids;
	/// add_monster_uniq_ids must be non-null because the loop is unguarded.
	/// </summary>
	public class SkillUpExec
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, int skill_id, int use_cp_flg, long[] add_monster_uniq_ids)
		{										
			string protocol				= ServerComWork.stBaseURL + "SkillUpExec.do";
			
			WWWForm postData			= new WWWForm();			
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			postData.AddField("skill_id", skill_id );
			postData.AddField("use_cp_flg", use_cp_flg );
			foreach(long add_id in add_monster_uniq_ids ) {
				postData.AddField("add_monster_ids", (int)add_id );							
			}						

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
		
	}
	#endregion	

	#region SkillUpPresentExec
	/// <summary>
	/// Always posts page and requires a non-null add_present_ids. Its parameter list places page
	/// before the id array, the reverse of SkillUpPresentList.
	/// </summary>
	public class SkillUpPresentExec
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, int skill_id, int use_cp_flg, int page, long[] add_present_ids )
		{										
			string protocol				= ServerComWork.stBaseURL + "SkillUpPresentExec.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			postData.AddField("skill_id", skill_id );

			postData.AddField("use_cp_flg", use_cp_flg );
			postData.AddField("page", page );
			foreach(long add_id in add_present_ids ) {
				postData.AddField("add_present_ids", (int)add_id );
			}						

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
		
	}
	#endregion	

	#region SkillUpList
	/// <summary>
	/// Null-tolerant list request mirroring MonsterAwakeList, posted to the SkillUpList endpoint
	/// with the same base_monster_id and add_monster_ids fields.
	/// </summary>
	public class SkillUpList
	{		
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, long[] add_monster_uniq_ids)
		{										
			string protocol				= ServerComWork.stBaseURL + "SkillUpList.do";

			WWWForm postData			= new WWWForm();			
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );
			if( add_monster_uniq_ids != null ) {
				foreach(long add_id in add_monster_uniq_ids ) {
					postData.AddField("add_monster_ids", (int)add_id );							
				}						
			}
			

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return returnValue;
		}
	}
	#endregion	
	

	#region SkillUpPresentList
	/// <summary>
	/// Mirrors MonsterAwakePresentList: a null id array posts no add_present_ids, and page is
	/// posted only when it is greater than 0.
	/// </summary>
	public class SkillUpPresentList
	{
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, long base_monster_uniq_id, long[] add_present_ids, int page )
		{
			string protocol             = ServerComWork.stBaseURL + "SkillUpPresentList.do";

			WWWForm             postData        = new WWWForm();           
			postData.AddField("base_monster_id", (int)base_monster_uniq_id );	
			if( add_present_ids != null ) {
				foreach(long add_id in add_present_ids ) {
					postData.AddField("add_present_ids", (int)add_id );							
				}						
			}
			if (page > 0)       
			{
				postData.AddField("page", page );
			}
		
			ServerWebRequest    returnValue     = new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);          

			return returnValue;
		}	
		
	}
	#endregion
	
	#region SortKeySet
	/// <summary>
	/// Posts three key/order pairs as key_1..key_3 and order_1..order_3; all six fields are always
	/// sent, in this order.
	/// </summary>
	public class SortKeySet
	{				
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int sortKey1, int sortOrder1 ,int sortKey2, int sortOrder2, int sortKey3, int sortOrder3)
		{

			// The endpoint name does not follow the class name: this class posts to
			// MonsterViewSortKeySet.do.
			string protocol			= ServerComWork.stBaseURL + "MonsterViewSortKeySet.do";

			WWWForm postData		= new WWWForm();
			postData.AddField("key_1", sortKey1);
			postData.AddField("order_1", sortOrder1);
			postData.AddField("key_2", sortKey2);
			postData.AddField("order_2", sortOrder2);
			postData.AddField("key_3", sortKey3);
			postData.AddField("order_3", sortOrder3);

			ServerWebRequest returnValue	= new ServerWebRequest(
				protocol,
				postData,
				ServerComWork.hsHeader,
				dlgt,
				ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater,
				isTerminator,
				edlgt, false
			);

			return	returnValue;
		}
		
	}
	#endregion

	#endregion
}
