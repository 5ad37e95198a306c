/*
 * Draws a full-screen sprite that fades to or from black or white, through a state machine that
 * Update advances once per frame. The fade-out methods ramp the sprite's alpha from 0 to 1 over
 * the given time and end in BLACK or WHITE, the fade-in methods ramp it from 1 to 0 and end in
 * NONE, and the Set methods jump straight to a final state. Actions added with AddFadeOutAction
 * run once when a timed fade-out completes. The static methods all use the instance set in Awake.
 */
using System;
using UnityEngine;

public class FadeManager : MonoBehaviour
{
	public enum State
	{
		NONE = 0,//初期化直後
		BLACK_OUT,//暗幕ON
		BLACK_IN,//暗幕OFF
		WHITE_OUT,//白幕ON
		WHITE_IN,//白幕OFF
		BLACK,//暗幕
		WHITE,//白幕
	}

	public Camera m_fadeCamera = null;

	public bool m_forceShow = false;
	public bool m_forceHide = false;

	protected SimpleSprite m_spr = null;
	protected State m_state = State.NONE;
	protected float m_trnsl = 0f;
	protected float m_timeGoal = 0f;
	protected float m_time = 0f;

	/// <summary>
	/// Multicast delegate; added actions accumulate until a timed fade-out completes, then all run
	/// and the list is cleared.
	/// </summary>
	private Action m_action = null;

	protected static FadeManager m_instance = null;

	public static void BlackOut()
	{
		BlackOut(0.2f);
	}

	public static void BlackOut(float time)
	{
		// A zero or negative time jumps straight to SetBlack, which does not run pending fade-out
		// actions.
		if (time <= 0f)
		{
			SetBlack();
			return;
		}

		SetEnable(true);
		m_instance.m_trnsl = 0f;
		m_instance.m_timeGoal = time;
		m_instance.m_time = 0f;
		m_instance.m_state = State.BLACK_OUT;
		m_instance.m_spr.SetColor(Color.clear);
	}

	public static void BlackIn()
	{
		BlackIn(0.2f);
	}

	public static void BlackIn(float time)
	{
		if (time <= 0f)
		{
			SetClear();
			return;
		}

		SetEnable(true);
		m_instance.m_trnsl = 1f;
		m_instance.m_timeGoal = time;
		m_instance.m_time = 0f;
		m_instance.m_state = State.BLACK_IN;
		m_instance.m_spr.SetColor(Color.black);
	}

	public static void WhiteOut()
	{
		WhiteOut(0.2f);
	}

	public static void WhiteOut(float time)
	{
		if (time <= 0f)
		{
			SetWhite();
			return;
		}

		SetEnable(true);
		m_instance.m_trnsl = 0f;
		m_instance.m_timeGoal = time;
		m_instance.m_time = 0f;
		m_instance.m_state = State.WHITE_OUT;
		m_instance.m_spr.SetColor(Color.clear);
	}

	public static void WhiteIn()
	{
		WhiteIn(0.2f);
	}

	public static void WhiteIn(float time)
	{
		if (time <= 0f)
		{
			SetClear();
			return;
		}

		SetEnable(true);
		m_instance.m_trnsl = 1f;
		m_instance.m_timeGoal = time;
		m_instance.m_time = 0f;
		m_instance.m_state = State.WHITE_IN;
		m_instance.m_spr.SetColor(Color.white);
	}

	public static void SetBlack()
	{
		SetEnable(true);
		m_instance.m_trnsl = 1f;
		m_instance.m_state = State.BLACK;
		m_instance.m_spr.SetColor(Color.black);
	}

	public static void SetWhite()
	{
		SetEnable(true);
		m_instance.m_trnsl = 1f;
		m_instance.m_state = State.WHITE;
		m_instance.m_spr.SetColor(Color.white);
	}

	public static void SetClear()
	{
		// Hides the sprite; a timed fade-in that completes leaves it shown at zero alpha instead.
		SetEnable(false);
		m_instance.m_trnsl = 0f;
		m_instance.m_state = State.NONE;
		m_instance.m_spr.SetColor(Color.clear);
	}

	public static void SetEnable(bool f)
	{
		m_instance.m_spr.Hide(!f);
	}

	public static void AddFadeOutAction(Action action)
	{
		m_instance.m_action += action;
	}

	public static State GetState()
	{
		return m_instance.m_state;
	}

	public static bool IsFading()
	{
		bool f = false;
		
		switch (m_instance.m_state)
		{
		case State.NONE:
		case State.BLACK:
		case State.WHITE:
		default:
			f = false;
			break;

		case State.BLACK_OUT:
		case State.BLACK_IN:
		case State.WHITE_OUT:
		case State.WHITE_IN:
			f = true;
			break;
		}

		return f;
	}

	void Awake()
	{
		m_instance = this;

		m_spr = GetComponent<SimpleSprite>();
	}

	void Start()
	{
		// Matches the fade camera's orthographic size to the app's standard size, then starts
		// clear and hidden.
		m_fadeCamera.orthographicSize = AppGlobal.GetStandardOrthographicSize();

		m_trnsl = 0f;
		m_timeGoal = 0f;
		m_time = 0f;
		m_state = State.NONE;
		m_spr.SetColor(Color.clear);
		SetEnable(false);
	}

	void Update()
	{
		switch (m_state)
		{
		case State.NONE:
			break;

		case State.BLACK_OUT:
			m_time += Time.deltaTime;
			// Alpha grows linearly; with the default 0.2 s, after 0.1 s it is 0.5, and any
			// overshoot past 1 is clamped below.
			m_trnsl = m_time / m_timeGoal;

			if (m_trnsl >= 1f)
			{
				m_trnsl = 1f;
				m_state = State.BLACK;

				if (m_action != null)
				{
					// The state is already BLACK when the actions run; clearing the list
					// afterwards also drops any action added during the call.
					m_action();
					m_action = null;
				}
			}

			m_spr.SetColor(new Color(0f, 0f, 0f, m_trnsl));
			break;

		case State.BLACK_IN:
			m_time += Time.deltaTime;
			m_trnsl = 1f - (m_time / m_timeGoal);

			if (m_trnsl <= 0f)
			{
				m_trnsl = 0f;
				// NONE is also the state SetClear uses, so IsFading reports false once the fade-in
				// completes.
				m_state = State.NONE;
			}

			m_spr.SetColor(new Color(0f, 0f, 0f, m_trnsl));
			break;

		case State.WHITE_OUT:
			m_time += Time.deltaTime;
			m_trnsl = m_time / m_timeGoal;

			if (m_trnsl >= 1f)
			{
				m_trnsl = 1f;
				m_state = State.WHITE;

				if (m_action != null)
				{
					m_action();
					m_action = null;
				}
			}

			m_spr.SetColor(new Color(1f, 1f, 1f, m_trnsl));
			break;

		case State.WHITE_IN:
			m_time += Time.deltaTime;
			m_trnsl = 1f - (m_time / m_timeGoal);

			if (m_trnsl <= 0f)
			{
				m_trnsl = 0f;
				m_state = State.NONE;
			}

			m_spr.SetColor(new Color(1f, 1f, 1f, m_trnsl));
			break;

		case State.BLACK:
			break;

		case State.WHITE:
			break;
		}
	}

	void OnDestroy()
	{
		m_instance = null;
	}
}
