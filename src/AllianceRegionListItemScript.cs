/*
 * Binds one region list entry to a button. Init shows the region's name and keeps the tap
 * callback. Tap hands the stored region back to that callback and does nothing when none was
 * given.
 */
using System;
using UnityEngine;

public class AllianceRegionListItemScript : MonoBehaviour {
		public SimpleSpriteSystemFont	m_TextButton;
		protected SIM_RegionList.SIM_RegionListItem m_Region;
		protected Action<SIM_RegionList.SIM_RegionListItem> m_Tapped;
		
		public void Init(SIM_RegionList.SIM_RegionListItem region,Action<SIM_RegionList.SIM_RegionListItem> tapped){
				m_Region=region;
				m_Tapped=tapped;
				m_TextButton.m_Text=region.name;
				m_TextButton.SetText();
		}
		public void Tap(){
				if(m_Tapped!=null){
						m_Tapped.Invoke(m_Region);
				}
		}
}
