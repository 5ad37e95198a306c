/*
 * Starts full-screen playback of samudra.mp4 on a black background with full controls.
 */
using UnityEngine;

public class MovieTest : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
		Handheld.PlayFullScreenMovie(
			 "samudra.mp4"
			,Color.black
			,FullScreenMovieControlMode.Full
		);
	}
}
