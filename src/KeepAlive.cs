/*
 * Sends count GET requests to one URL at once, polls them every second until each reports done,
 * then logs every response text or exception.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class KeepAlive : MonoBehaviour
{
	string url = "http://keepalive.example:1337/";
	public int count = 30;

	IEnumerator Start() {
		List<HTTP.Request> requests = new List<HTTP.Request>();

		// Create a lot of requests
		while (count > 0) {
			// count is consumed as requests are created, so the field reads zero once they are all
			// sent.
			count--;

			HTTP.Request r = new HTTP.Request("GET", url);
			r.Send();

			requests.Add(r);
		}

		// Wait for the requests to finish
		while (true) {
			bool done = true;

			foreach (HTTP.Request r in requests) {
				done &= r.isDone;
				if (r.exception != null) {
					Debug.Log(r.exception.ToString());
				}
			}

			// done is read before the wait, so even with count at zero the loop ends only after
			// one second.
			yield return new WaitForSeconds(1f);

			if (done) {
				break;
			}
		}

		// Print our the results
		foreach (HTTP.Request r in requests) {
			if (r.exception != null) {
				Debug.Log(r.exception.ToString());
			} else {
				Debug.Log(r.response.Text);
			}
		}

		Debug.Log("Finished.");
	}
}
