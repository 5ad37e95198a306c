/*
 * Starts the ending music and, once the movie component's end flag is set, loads AllianceRoll;
 * m_bExit keeps that load to one call.
 */
using UnityEngine;

public class EndingPlayControl : MonoBehaviour {
	public OpeningMovieControl	m_movie;

	private bool m_bExit = false;

	protected void goNext()
	{
		if (m_bExit) return;
		m_bExit = true;

		SceneManager.LoadLevel("AllianceRoll");
	}

	void Start () {
		FadeManager.SetBlack();	// ブラックの遷移処理
		BGMManager.Play( BGMManager.RequestID.BGM_100 );
	}
	
	void Update ()
	{
		if (m_movie.m_end_flag) {
			goNext();
		}
	}
}
