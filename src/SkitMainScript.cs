/*
 * Plays a skit. SetSkitData must supply data first; Play then parses the skit with the given id
 * into cuts and runs them in a coroutine. The coroutine shows the mask button, calls the begin
 * callback and creates the stage. Each cut gets Setup and then Execute, polled once a frame until
 * it returns true. Afterwards it destroys the stage and calls the stored end callback before the
 * one passed to Play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkitMainScript : MonoBehaviour
{
	public SkitStageScript	m_Stage;
	public UIButton			m_MaskButton;

	private SIM_SkitData	m_SkitData;
	private List<SkitCut>	m_CutList;
	private Action			m_BeginAction;
	private Action			m_EndAction;

	public Action BeginAction
	{
		set { m_BeginAction = value; }
	}
	public Action EndAction
	{
		set { m_EndAction = value; }
	}

	private void Start ()
	{
		SceneManager.AppendSceneRoot (gameObject);
		m_MaskButton.gameObject.SetActive (false);
	}

	public void SetSkitData (SIM_SkitData skitData)
	{
		m_SkitData = skitData;
		m_Stage.SetNameArray (m_SkitData.names);
		m_Stage.SetMessageArray (m_SkitData.messages);
	}

	public void Play (int skitId, Action endAction)
	{
		SkitParser skitParser = new SkitParser ();
		SkitContext skitContext = new SkitContext ();
		skitParser.Parse (skitContext, skitId, m_SkitData);
		// An unknown skit id yields no cuts, so the coroutine only creates and destroys the stage.
		m_CutList = skitContext.CutList;
		StartCoroutine (coPlay (endAction));
	}

	private IEnumerator coPlay (Action endAction)
	{
		Resources.UnloadUnusedAssets ();
		yield return null;
		m_MaskButton.gameObject.SetActive (true);
		if (m_BeginAction != null)
		{
			m_BeginAction ();
		}
		m_Stage.Create ();
		int count = 0;
		while (count < m_CutList.Count)
		{
			var cut = m_CutList [count];
			cut.Setup (m_Stage);
			while (cut.Execute () == false)
			{
				yield return null;
			}
			// An extra frame passes between cuts, so even a cut that finishes at once takes a
			// frame.
			yield return null;
			++count;
		}
		m_Stage.Destroy ();
		m_CutList = null;
		if (m_EndAction != null)
		{
			m_EndAction ();
		}
		if (endAction != null)
		{
			endAction ();
		}
		m_MaskButton.gameObject.SetActive (false);
		yield break;
	}
}
