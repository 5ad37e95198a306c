/*
 * Region picker window that, on Start, fetches the nation region list through the shared
 * net-access script and adds one scroll-list item per region. Each item reports taps back to
 * Tapped, which records the region in SelectItem. Callers poll SelectItem together with the window
 * status to learn the choice, and SelectItem stays null until a tap. On a request error the
 * coroutine stops before any item is built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceRegionSelectWindowScript : PoleGenericWindowScript {
		public ShopNetAccessScript m_NetAccess;
		public GameObject m_PrefabItem;
		public UIScrollList m_ScrollList;
		public ArrowSliderScript m_Slider;
		protected SIM_RegionList.SIM_RegionListItem m_SelectItem;
		
		public SIM_RegionList.SIM_RegionListItem SelectItem{
				set{ m_SelectItem=value; }
				get{ return m_SelectItem; }
		}

		protected CNetRegionSelect	m_NetRegionList = new CNetRegionSelect();
		
		IEnumerator Start () {
				// Runs the whole request to completion before ResponseData is read below.
				yield return StartCoroutine(m_NetAccess.Access(m_NetRegionList));
				if(m_NetRegionList.IsError())
						yield break;
				
				SIM_RegionList simdata=m_NetRegionList.ResponseData.data;
				for(int i=0;i<simdata.region_list.Length;i++){
						GameObject Item = Instantiate(m_PrefabItem) as GameObject;
						Item.GetComponentInChildren<AllianceRegionListItemScript>().Init(simdata.region_list[i],Tapped);
						m_ScrollList.AddItem(Item);
				}
				m_Slider.AdjustSlider();
		}
		void Tapped(SIM_RegionList.SIM_RegionListItem tapped) {
				SelectItem=tapped;
		}
		/// <summary>
		/// Request with no parameters: CreateRequest asks for the nation region list, and Parse
		/// fills the response that Start reads.
		/// </summary>
		public class CNetRegionSelect : Shop.INetAccessRequest {
				protected SimRegionListResponse		m_Response=new SimRegionListResponse();
				public SimRegionListResponse ResponseData{
						get{return m_Response;}
				}
				public override CIResponse GetCIResponse(){ return m_Response; }
				public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt){
						return SimAllianceNationRegionList.callDelegate(true,dlgt);
				}
				public override void Parse(Dictionary<string,object> dict){
						m_Response.Parse (dict);
				}
		}
}
