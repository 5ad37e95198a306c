/*
 * Fetches the arena prize from the server when the object starts and fills a scrolling text area
 * with it. Start runs the nested CNetArenaPrize request through the shared network access
 * coroutine and then reads the parsed response. The title and the description are each added
 * centred, with a separator line after them, and the message comes last.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


using Shop;

public class PrizeWindowScript : MonoBehaviour
{
    public GameObject m_Line;
    public ReportTextAreaSystemScript m_TextArea;
    public ShopNetAccessScript m_NetAccess;

    protected CNetArenaPrize m_NetArenaPrize = new CNetArenaPrize();

    private IEnumerator Start()
    {
        yield return StartCoroutine(m_NetAccess.Access(m_NetArenaPrize));
        // On a failed request nothing is added, so the text area stays empty.
        if(m_NetArenaPrize.IsError()) { yield break; }

        SIM_ArenaPrize simPrize = m_NetArenaPrize.ResponseData.data;
        if(simPrize.title.Length > 0)
        {
            m_TextArea.AddString(simPrize.title, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
            m_TextArea.m_ScrollList.AddItem(GameObject.Instantiate(m_Line) as GameObject);
        }
        if(simPrize.desc.Length > 0)
        {
            m_TextArea.AddString(simPrize.desc, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
            m_TextArea.m_ScrollList.AddItem(GameObject.Instantiate(m_Line) as GameObject);
        }
        // The message is added even when it is empty, and no separator follows it.
        m_TextArea.AddString(simPrize.msg, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
    }

    public class CNetArenaPrize : INetAccessRequest
    {
        protected SimArenaPrizeResponse m_Response = new SimArenaPrizeResponse();

        public SimArenaPrizeResponse ResponseData { get { return m_Response; } }

        public override CIResponse GetCIResponse()
        {
            return m_Response;
        }

        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
        {
            return SimArenaPrize.callDelegate(true, dlgt, 0);
        }

        public override void Parse(Dictionary<string, object> dict)
        {
            m_Response.Parse(dict);
        }
    }
}
