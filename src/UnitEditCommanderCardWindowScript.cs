/*
 * Shows one commander's card in a child window and lets the user step through a list of commanders
 * with left and right arrows, wrapping at both ends. OpenWindow must run first: it stores the list
 * and index, creates the child window under this object and passes CloseWindow as its close
 * callback. Each arrow step swaps the commander in the same child window and updates the
 * "position/total" text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitEditCommanderCardWindowScript : MonoBehaviour {

    public GameObject m_CommanderCardWindowPrefab;
    public SpriteText m_CommanderNumText;

    private CommanderCardWindowScript m_CommanderCardWindowScript;
    private SIM_Commander m_Commander;
    private List<UnitEditCommanderData> m_CommanderDataList;
    private int m_CommanderDataListIndex;

    public void OpenWindow(UnitEditCommanderData commanderData, List<UnitEditCommanderData> commanderDataList) {
        m_Commander = commanderData.GetSimCommander();
        m_CommanderDataList = commanderDataList;
        // The index is found by unique id; if the commander is not in the list it is -1, and the
        // text shows 0 until an arrow is tapped.
        m_CommanderDataListIndex = m_CommanderDataList.FindIndex(delegate(UnitEditCommanderData _commanderData) { return _commanderData.GetUniqId() == commanderData.GetUniqId(); });
        GameObject obj = (GameObject)Instantiate(m_CommanderCardWindowPrefab);
        obj.transform.parent = transform;
        obj.transform.position = transform.position;
		m_CommanderCardWindowScript = obj.GetComponent<CommanderCardWindowScript>();
		m_CommanderCardWindowScript.OpenWindow(m_Commander, CloseWindow);
        updateText();
    }

	private void CloseWindow() {
        // Destroying this object also removes the child window parented under it.
        Destroy(gameObject);
    }

    private void updateText() {
        m_CommanderNumText.Text = (m_CommanderDataListIndex + 1) + "/" + m_CommanderDataList.Count;
    }

    private void TapArrowLeft() {
        // Example with 5 commanders: index 0 wraps to 4.
        if (--m_CommanderDataListIndex < 0) {
            m_CommanderDataListIndex = m_CommanderDataList.Count - 1;
        }
        m_Commander = m_CommanderDataList[m_CommanderDataListIndex].GetSimCommander();
		m_CommanderCardWindowScript.ChangeCommander(m_Commander);
        updateText();
    }

    private void TapArrowRight() {
        if (++m_CommanderDataListIndex >= m_CommanderDataList.Count) {
            m_CommanderDataListIndex = 0;
        }
        m_Commander = m_CommanderDataList[m_CommanderDataListIndex].GetSimCommander();
		m_CommanderCardWindowScript.ChangeCommander(m_Commander);
        updateText();
    }
}
