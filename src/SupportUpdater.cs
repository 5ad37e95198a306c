/*
 * Sends one support update request for a user id as soon as it is constructed, and runs the
 * success action only when the server answers with res_code 0.
 */
using System;
using System.Collections.Generic;

public class SupportUpdater {
	private Action m_SuccessAction	= null;
	private int m_UserId			= -1;

	public SupportUpdater( Action successAction, int userId ) {
		m_SuccessAction = successAction;
		m_UserId = userId;
		SupportNetwork.Initalize( RequestDelegate );
	}

	private ServerWebRequest RequestDelegate() {
		return SimSupportUpdater.CallDelegate( true, ResponseDelegate, m_UserId );
	}

	private CIResponse ResponseDelegate( ServerWebRequest request ) {
		Action< Dictionary<string, System.Object> > action = ( dict ) => {
			if( m_SuccessAction != null ) {
				m_SuccessAction();
			}
		};
		return SupportNetwork.ResponseDelegate( request, action );
	}
}
