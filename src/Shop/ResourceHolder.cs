/*
 * Holds one SIM_ResourceData and notifies every listener in m_Delegates whenever it is replaced
 * through Resource or its cp is changed through SetCP.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Shop
{
	public class ResourceHolder
	{
		public delegate void Changed( SIM_ResourceData resource );

		protected SIM_ResourceData			m_Resource = new SIM_ResourceData();

		public	List<Changed>		m_Delegates = new List<Changed>();

		///////////////////////////////////////////////////////
		///////////////////////////////////////////////////////
		protected void CallChanged()
		{
			// Listeners run in list order; null entries are skipped, and a delegate added twice
			// runs twice.
			for( int i=0; m_Delegates.Count > i; ++i ) {
				if( null != m_Delegates[ i ] ) {
					m_Delegates[ i ]( m_Resource );
				}
			}
		}

		///////////////////////////////////////////////////////
		///////////////////////////////////////////////////////
		public SIM_ResourceData Resource
		{
			get {
				return m_Resource;
			}
			set {
				m_Resource = value;
				CallChanged();
			}
		}

		public void SetCP( int cp )
		{
			m_Resource.cp = cp;
			CallChanged();
		}
	}
}
