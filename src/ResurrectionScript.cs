/*
 * Starts player-death and resurrection requests from a scene object and parses the quest data that
 * comes back. Each request method hands a builder to the matching network helper. The builder
 * creates the web request with a response delegate, and that delegate routes the reply through the
 * helper's ResponseDelegate to a set method.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;
using static ActionStarter;

public class ResurrectionScript : MonoBehaviour
{	
    public bool			m_NetworkMode = false;
	/// <summary>
	/// Sent as the resurrection target; it stays -1 until something sets it.
	/// </summary>
	public int			m_target_user_id = -1;
	
	private void Awake()
	{
			
    }
	
	private IEnumerator Start()
	{
		yield return null;
	}

    public void ResurrectionRequest()
    {
        ResurrectionNetwork.Initalize(StarterRequestDelegateResurrection);
    }
        
    public void PlayerDeadRequest()
    {
        PlayerDeadNetwork.Initalize(StarterRequestDelegatePlayerDead);
    }

    /// <summary>
    /// 復活
    /// </summary>
    public ServerWebRequest StarterRequestDelegateResurrection()
    {
		// The target is read from m_target_user_id when the request is built, not when
		// ResurrectionRequest is called.
		return ActResurrection.CallDelegate(true, StarterResponseDelegateResurrection, m_target_user_id);
    }

    private CIResponse StarterResponseDelegateResurrection(ServerWebRequest request)
    {
        Action<Dictionary<string, object>> action = (Dictionary<string, object> dict) => {
             setResurrectionData(dict);
        };
        return ResurrectionNetwork.ResponseDelegate(request, action);
    }

    private void setResurrectionData(Dictionary<string, object> dict)
    {
        // A missing quest key throws inside ResponseDelegate's try block and becomes the response
        // error. A value that is not a dictionary reaches the parser as null.
        Dictionary<string, object> json_quest = dict["quest"] as Dictionary<string, object>;
        SIM_QuestData out_quest;
        ServerUtility.Parse_SIM_QuestData(json_quest, out out_quest);
    }
	
	
	
    public ServerWebRequest StarterRequestDelegatePlayerDead()
    {
        return ActPlayerDead.CallDelegate(true, StarterResponseDelegatePlayerDead);
    }

    private CIResponse StarterResponseDelegatePlayerDead(ServerWebRequest request)
    {
        Action<Dictionary<string, object>> action = (Dictionary<string, object> dict) => {
             setPlayerDeadData(dict);
        };
        return PlayerDeadNetwork.ResponseDelegate(request, action);
    }

    private void setPlayerDeadData(Dictionary<string, object> dict)
    {
        Dictionary<string, object> json_quest = dict["quest"] as Dictionary<string, object>;
        SIM_QuestData out_quest;
        ServerUtility.Parse_SIM_QuestData(json_quest, out out_quest);
    }
}
