/*
 * Sends one GET request at Start, then polls it once per frame in a coroutine, logging the
 * exception that ends the wait and then a finished message.
 */
using UnityEngine;
using System.Collections;

public class FetchStream : MonoBehaviour
{
	string url = "http://nodes.differentmethods.com:1337/";

	IEnumerator Start(){
		HTTP.Request r = new HTTP.Request("GET", url);
		r.Send();

		// Just sit here until we are done
		while (true) {
			if (r.exception != null) {
				Debug.Log(r.exception.ToString());
				break;
			} else if (r.state != HTTP.Request.State.Ready) {
			}

			yield return new WaitForEndOfFrame();
		}

		Debug.Log("Stream has finished");
	}
}
