/*
 * Drives the volume and start/stop of a track's intro and loop AudioSources through a small state
 * machine advanced each frame in Update. Play snapshots each source's own volume, starts the intro
 * at once and schedules the loop to begin when the intro ends; Stop either halts the sources
 * immediately or starts a fade-out that Update finishes. Every volume write goes through
 * setVolume, which multiplies the snapshot by the master, BGM, per-track and fade factors.
 */
using UnityEngine;

public class BGMPlayer : MonoBehaviour {

	enum Status {
	    Stop	= 0,
		FadeIn,
		Play,
		FadeOut,
		MAX,
	};

	class AudioParam{
		public float Volume{ get; private set; }
		
		public AudioParam(AudioSource audioSource){
			Volume = audioSource.volume;
		}
	}
	private AudioSource		m_AudioSourceIntro = null;
	private AudioSource		m_AudioSourceLoop = null;
	private AudioParam		m_AudioParamIntro = null;
	private AudioParam		m_AudioParamLoop = null;
	private Status			m_Status;

	private float			m_FadePastSecond;
	private float			m_FadeSecond;
	private float			m_Volume = 1.0f;
	private float			m_MasterVolume = 1.0f;
	private float			m_BGMVolume = 1.0f;
	private float			m_FadeVolume = 1.0f;

	// Update is called once per frame
	void Update () {
		switch(m_Status){
		case Status.FadeIn:
		{
			// The fade-in ramps linearly; with a 1 s fade, after 0.25 s the fade factor is 0.25.
			m_FadePastSecond += Time.deltaTime;
			if(m_FadePastSecond >= m_FadeSecond){
				// フォード完了.
				setVolume(1);
				m_Status = Status.Play;
			}else{
				// フェード途中.
				setVolume(m_FadePastSecond/m_FadeSecond);
			}
		}
		break;

		case Status.Play:
			// Reapplying each frame lets changes to master, BGM or per-track volume take effect on
			// the next frame while playing.
			setVolume(1);
			break;
		case Status.FadeOut:
		{
			m_FadePastSecond += Time.deltaTime;
			if(m_FadePastSecond >= m_FadeSecond){
				// フェード完了.
				setVolume(0);
				if(m_AudioSourceIntro != null){
					m_AudioSourceIntro.Stop();
				}
				if(m_AudioSourceLoop != null){
					m_AudioSourceLoop.Stop();
				}
				m_Status = Status.Stop;
			}else{
				// フェード途中.
				float frac = (m_FadeSecond-m_FadePastSecond)/m_FadeSecond;
				// The volume only falls, so a fade-out begun mid fade-in holds the current level
				// until the curve passes below it: at level 0.3 with a 1 s fade-out it stays 0.3
				// until about 0.7 s.
				if(frac < m_FadeVolume){
					// 現在のボリュームより小さければ下げる.
					setVolume(frac);
				}
			}
		}
		break;
		}
	}

	public void Play(AudioSource introAudioSource, AudioSource loopAudioSource, float fadeSecond){
		m_AudioSourceIntro = introAudioSource;
		m_AudioSourceLoop = loopAudioSource;

		// ボリュームをInit時点のものに戻す(多重fade対策.
		m_AudioParamIntro = null;
		m_AudioParamLoop = null;
		// Snapshots are taken before setVolume writes to the sources; otherwise the scaled volume
		// would become the base.
		if(m_AudioSourceIntro != null){
			m_AudioParamIntro = new AudioParam(m_AudioSourceIntro);
		}
		if(m_AudioSourceLoop != null){
			m_AudioParamLoop = new AudioParam(m_AudioSourceLoop);
		}

		// フェードなしなら瞬間で最大.
		if(fadeSecond == 0){
			setVolume(1);
			m_Status = Status.Play;
		}else{
			setVolume(0);
			m_Status = Status.FadeIn;
		}
		m_FadePastSecond = 0.0f;
		m_FadeSecond = fadeSecond;

		ulong sample = 0;
		if(m_AudioSourceIntro != null && m_AudioSourceLoop != null){
			// AudioSource.Play(ulong) delays in samples at 44100 Hz, so the loop starts as the
			// intro ends; a 12.5 s intro gives 551250 samples, and with no intro the delay is 0.
			sample = (ulong)(44100 * m_AudioSourceIntro.clip.length);
		}

		if(m_AudioSourceIntro != null){
			m_AudioSourceIntro.Play();
		}
		if(m_AudioSourceLoop != null){
			m_AudioSourceLoop.Play(sample);
		}
	}
	// BGM停止
	public void Stop(float fadeSecond){
		// Only sources still playing are affected; if neither is playing, the state is left
		// unchanged.
		if(m_AudioSourceIntro != null && m_AudioSourceIntro.isPlaying){
			// 停止状態でなければ停止する.
			if(fadeSecond == 0.0f){
				m_AudioSourceIntro.Stop();
				m_Status = Status.Stop;
			}else{
				// フェードアウト指示.
				m_FadePastSecond = 0.0f;
				m_FadeSecond = fadeSecond;
				m_Status = Status.FadeOut;
			}
		}
		if(m_AudioSourceLoop != null && m_AudioSourceLoop.isPlaying){
			// 停止状態でなければ停止する.
			if(fadeSecond == 0.0f){
				m_AudioSourceLoop.Stop();
				m_Status = Status.Stop;
			}else{
				// フェードアウト指示.
				m_FadePastSecond = 0.0f;
				m_FadeSecond = fadeSecond;
				m_Status = Status.FadeOut;
			}
		}
	}

	/*================================================================================*/
	// BGM用ボリュームを設定.
	public void SetVolume(float volume){
		m_Volume = volume;
	}
	public float GetVolume(){
		return m_Volume;
	}
	public void SetMasterVolume(float volume){
		m_MasterVolume = volume;
	}
	public void SetBGMVolume(float volume){
		m_BGMVolume = volume;
	}

	private void setVolume(float volume){
		m_FadeVolume = volume;
		if(m_AudioSourceIntro != null){
			// Example: base 0.8, master 1, BGM 0.5, per-track 1 and fade 0.5 give 0.2.
			m_AudioSourceIntro.volume = m_AudioParamIntro.Volume * m_MasterVolume * m_BGMVolume * m_Volume * volume;
		}
		if(m_AudioSourceLoop != null){
			m_AudioSourceLoop.volume = m_AudioParamLoop.Volume * m_MasterVolume * m_BGMVolume * m_Volume * volume;
		}
	}
}
