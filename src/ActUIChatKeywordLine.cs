/*
 * Shows one row of up to two chat keywords. A tap reports the row's base table index for the first
 * keyword and base+1 for the second, through the callback that CreateKeywordText stores.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/ChatKeywordLine")]
public class ActUIChatKeywordLine : MonoBehaviour
{
	public GameObject objectKeyword1;
	public GameObject objectKeyword2;
	protected int numKeywordBaseID = -1;
	protected DelegateInputKeywordID delegateInputKeywordID;
	public delegate void DelegateInputKeywordID(int _num_keyword_id);

	public void CreateKeywordText(int _num_keyword_id,DelegateInputKeywordID _delegate_input_keyword_id,ushort _num_text_id1,ushort _num_text_id2)
	{
		numKeywordBaseID = _num_keyword_id;
		delegateInputKeywordID = _delegate_input_keyword_id;
		objectKeyword1.GetComponentInChildren<SpriteText>().Text = MLTable.GetString(_num_text_id1);
		// 0xFFFF marks a missing second keyword, and the second slot is hidden when it appears.
		if (_num_text_id2 != 0xFFFF)
		{
			objectKeyword2.SetActive(true);
			objectKeyword2.GetComponentInChildren<SpriteText>().Text = MLTable.GetString(_num_text_id2);
		}
		else
		{
			objectKeyword2.SetActive(false);
		}
	}

	private void TapInputKeyword1()
	{
		// CreateKeywordText must run before any tap, or the delegate is still unset.
		delegateInputKeywordID(numKeywordBaseID);
	}

	private void TapInputKeyword2()
	{
		delegateInputKeywordID(numKeywordBaseID + 1);
	}
}
