/*
 * Shared request and response handling for the support calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupportNetwork {
	/// <summary>
	/// A null delegate sends nothing; otherwise the request is queued and the indicator started,
	/// for ResponseDelegate to stop.
	/// </summary>
	public static void Initalize( Func<ServerWebRequest> requestDelegate ) {
		if( requestDelegate != null ) {
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request( requestDelegate() );
			IndicatorView.Start();
		}
	}

	/// <summary>
	/// Parses the returned JSON and runs action only when res_code is 0; otherwise it copies
	/// error_msg, if present, into the response. Exceptions from parsing or the action are logged
	/// and become the error text, and the indicator stops in every case.
	/// </summary>
	public static CIResponse ResponseDelegate( ServerWebRequest request, Action<Dictionary<string, System.Object>> action ) {
		CIResponse ci_response = new CIResponse();

		try {
			ServerSimpleJSON json = new ServerSimpleJSON( request.stReturn, true );
			Dictionary<string, System.Object> dict = json.parse();
			int res_code = Convert.ToInt32( dict[ "res_code" ] );
			if( res_code == 0 ) {
				action( dict );
			} else {
				if( dict.ContainsKey( "error_msg" ) ) {
					string error_msg = Convert.ToString( dict[ "error_msg" ] );
					ci_response.error = ServerUtility.PrepareErrorMessage( error_msg );
				}
			}
			ci_response.res_code = res_code;
		} catch( Exception exception ) {
			Debug.LogWarning( "Exception=" + exception );
			if (exception != null) {
				ci_response.error = exception.Message;
			} else {
				ci_response.error = null;
			}
		} finally {
			IndicatorView.Stop();
		}

		return ci_response;
	}
}
