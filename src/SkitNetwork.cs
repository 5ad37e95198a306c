using System;
using System.Collections.Generic;
using UnityEngine;

#if OVERWRITE_UNITY_DEBUG
using Debug = FriendlyConsole;
#endif

public class SkitNetwork
{
	public SkitNetwork ()
	{

	}

	public static void Initalize (Func<ServerWebRequest> requestDelegate)
	{
		if (requestDelegate != null)
		{
			ServerWebAccessMain.Wakeup ();
			ServerWebAccessMain.Request (requestDelegate ());
			IndicatorView.Start ();
		}
	}

	public static CIResponse ResponseDelegate (ServerWebRequest request, Action<Dictionary<string, object>> action)
	{
		CIResponse resultResponse = new CIResponse ();
		try
		{
			var json = new ServerSimpleJSON (request.stReturn, true);
			var dict = json.parse ();
			int res_code = System.Convert.ToInt32 (dict ["res_code"]);
			if (res_code == 0)
			{
				action (dict);
			}
			else
			{
				if (dict.ContainsKey ("error_msg"))
				{
					var error_msg = System.Convert.ToString (dict ["error_msg"]);
					resultResponse.error = ServerUtility.PrepareErrorMessage (error_msg);
				}
			}
			resultResponse.res_code = res_code;
		}
		catch (Exception e)
		{
			Debug.LogWarning ("Exception=" + e);
			if (e != null)
			{
				resultResponse.error = e.Message;
			}
			else
			{
				resultResponse.error = null;
			}
		}
		finally
		{
			IndicatorView.Stop ();
		}
		return resultResponse;
	}
}
