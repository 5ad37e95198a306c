/*
 * Requests a translation for one board message. Init stores a thread id, a message id and two
 * language numbers, and CreateRequest passes all four, in that order, to
 * SimAllianceBbsTranslate.callDelegate. Parse fills the response object that GetCIResponse and
 * ResponseData both return.
 */
using System.Collections.Generic;


namespace AllianceBBS
{
	public class CNetBBSTranslateRequest : Shop.INetAccessRequest
	{
		protected      int                m_thread_id;
		protected      int                m_message_id;
		protected      int                m_lang_from;
		protected      int                m_lang_to;
		protected      SimAllianceBbsTranslateResponse  m_Response    = new SimAllianceBbsTranslateResponse();
		public         SimAllianceBbsTranslateResponse  ResponseData { get { return m_Response; } }
		
        //
        //  コール
        //
		public  override CIResponse GetCIResponse() { return m_Response; }
		
        //
        //  リクエスト
        //
        public  void Init( int thread_id, int message_id, int lang_from, int lang_to )
        {
            // Until Init runs, every field is 0 and CreateRequest sends those zeros.
            m_thread_id  = thread_id;
            m_message_id = message_id;
            m_lang_from  = lang_from;
            m_lang_to    = lang_to;
        }
        public  override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
        {
            return SimAllianceBbsTranslate.callDelegate( true, dlgt, m_thread_id, m_message_id, m_lang_from, m_lang_to );
        }
        public  override string LoadResponseFile()
        {
            // Unlike the other requests in this document, no resource is read here; the response
            // text is an empty string.
            return string.Empty;
        }
        public  override void Parse( Dictionary<string,object> dict )
        {
            m_Response.Parse( dict );
        }
    }
}
