/*
 * Builds POST requests for two action endpoints under ServerComWork.stBaseURL. Each is wrapped in
 * a ServerWebRequest tagged with the SimQuestStarter response type, so the reply reaches the
 * caller's delegate.
 */
using UnityEngine;

public class ActionStarter
{
	public class ActPlayerDead
	{
        public static ServerWebRequest CallDelegate(
            bool isTerminator,
            ServerWebRequest.ResponseDelegate dlgt
            ) {
            string url = ServerComWork.stBaseURL + "ActplayPlayerDead.do";
            // The player-dead request sends an empty form, so only the shared headers in
            // ServerComWork.hsHeader go with it.
            WWWForm form = new WWWForm();
            return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimQuestStarter, isTerminator);
        }
	}

	public class ActResurrection
	{
        /// <summary>
        /// target_user_spid is added to the form so the request carries the
        /// target.
        /// </summary>
        public static ServerWebRequest CallDelegate(
            bool isTerminator,
            ServerWebRequest.ResponseDelegate dlgt,
            int target_user_spid
            ) {
            string url = ServerComWork.stBaseURL + "ActplayResurrection.do";
            WWWForm form = new WWWForm();
            form.AddField("target_user_spid", target_user_spid);
            return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimQuestStarter, isTerminator);
        }
	}
}
