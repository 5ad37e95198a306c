/*
 * Two helpers with the same logic send a server request for a player death or a resurrection and
 * turn the reply into a CIResponse. Initalize builds the request from the caller's delegate,
 * queues it and starts the busy indicator. ResponseDelegate later parses the reply, runs the
 * caller's action on success, and stops the indicator in a finally block.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

		/// <summary>
		/// Player dead network.
		/// </summary>
		public class PlayerDeadNetwork
		{
				public static void Initalize (Func<ServerWebRequest> requestDelegate)
				{
						// A null delegate sends nothing and leaves the indicator off.
						if (requestDelegate != null) {
								ServerWebAccessMain.Wakeup ();
								ServerWebAccessMain.Request (requestDelegate ());
								IndicatorView.Start ();
						}
				}

				public static CIResponse ResponseDelegate (ServerWebRequest request, Action<Dictionary<string, object>> action)
				{

						CIResponse response = new CIResponse ();

						try {
								ServerSimpleJSON json = new ServerSimpleJSON (request.stReturn, true);
								Dictionary<string, object> d = json.parse ();

								// A res_code of 0 passes the parsed dictionary to action. Any
								// other code copies the prepared error message and the code into
								// the response instead.
								int res_code = Convert.ToInt32 (d ["res_code"]);
								if (res_code == 0) {
										action (d);
								} else {
										string error_msg = Convert.ToString (d ["error_msg"]);
										response.error = ServerUtility.PrepareErrorMessage (error_msg);
										response.res_code = res_code;
								}


						} catch (Exception e) {
								// Parse failures, missing keys and exceptions thrown by action all
								// end here, and only the exception's message goes into
								// response.error.
								if (e != null) {
										response.error = e.Message;
								} else {
										response.error = null;
								}
						} finally {
								// Sits in finally, so the indicator started by Initalize stops on
								// every path, including exceptions.
								IndicatorView.Stop ();
						}
						return response;
				}
		}



		/// <summary>
		/// Resurrection network.
		/// </summary>
		public class ResurrectionNetwork
		{
				public static void Initalize (Func<ServerWebRequest> requestDelegate)
				{
						if (requestDelegate != null) {
								ServerWebAccessMain.Wakeup ();
								ServerWebAccessMain.Request (requestDelegate ());
								IndicatorView.Start ();
						}
				}

				public static CIResponse ResponseDelegate (ServerWebRequest request, Action<Dictionary<string, object>> action)
				{

						CIResponse response = new CIResponse ();

						try {
								ServerSimpleJSON json = new ServerSimpleJSON (request.stReturn, true);
								Dictionary<string, object> d = json.parse ();

								int res_code = Convert.ToInt32 (d ["res_code"]);
								if (res_code == 0) {
										action (d);
								} else {
										string error_msg = Convert.ToString (d ["error_msg"]);
										response.error = ServerUtility.PrepareErrorMessage (error_msg);
										response.res_code = res_code;
								}


						} catch (Exception e) {
								if (e != null) {
										response.error = e.Message;
								} else {
										response.error = null;
								}
						} finally {
								IndicatorView.Stop ();
						}
						return response;
				}
		}
