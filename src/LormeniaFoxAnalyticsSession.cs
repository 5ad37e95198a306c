/*
 * Forwards app lifecycle to NativeService: start and session start on Awake, session end on pause
 * or quit, and a new session on resume.
 */
using UnityEngine;

public class LormeniaFoxAnalyticsSession : MonoBehaviour
{
	private void Awake(){
		NativeService.NotifyFoxStart();
		NativeService.NotifyFoxStartSession();
	}
	
	private void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			NativeService.NotifyFoxEndSession();
		}
		else
		{
			NativeService.NotifyFoxStartSession();
		}
	}
	
	private void OnApplicationQuit()
	{
		NativeService.NotifyFoxEndSession();
	}
}
