/*
 * Builds a list of chat keywords from a fixed table of text IDs, two per line, and lets the player
 * pick one. The player confirms the choice with OK. Awake clones one line prefab for each pair of
 * IDs, and each line reports a tap back through TapInputKeywordID. OpenDialog must be called to
 * supply the callback and clear the previous choice. TapOK passes the chosen table index, not the
 * text ID, to that callback. TapOK and TapCancel both undo the back-key registration that
 * OpenDialog made.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/ChatKeywordDialog")]
public class ActUIChatKeywordDialog : CommonDialog
{
	public GameObject prefabKeywordLine;
	public UIScrollList scriptScrollList;
	public ArrowSliderScript scriptListSlider;
	public SpriteText textSelectKeyword;
	protected DelegateInputKeywordID delegateInputKeywordID;
	public delegate void DelegateInputKeywordID(int _num_keyword_id);
	protected int numInputKeywordID = 0;
	/// <summary>
	/// Entries are read in pairs, one pair per line. With an odd count, the last line gets 0xFFFF
	/// as its second ID, which hides the second slot.
	/// </summary>
	protected static ushort[] numListChatKeywordID = {
			2331,2335,
			2336,2795,
			2369,2362
		};
	private void Awake()
	{
		ActUIChatKeywordLine scpt_clone;
		for (int i=0; i<numListChatKeywordID.Length; i+=2)
		{
			ushort list_next = 0xFFFF;
			if (i+1<numListChatKeywordID.Length)
			{
				list_next = numListChatKeywordID[i+1];
			}

			GameObject obj_clone = (GameObject)Instantiate(prefabKeywordLine);
			scpt_clone = obj_clone.GetComponent<ActUIChatKeywordLine>();
			// The index i is the table index of the first keyword on the line, so a line tap
			// reports i or i+1.
			scpt_clone.CreateKeywordText(i,TapInputKeywordID,numListChatKeywordID[i],list_next);

			scriptScrollList.AddItem(obj_clone);
		}


		// The current six IDs give three lines, so the list stays fixed and cannot scroll.
		if (scriptScrollList.Count <= 3)
		{
			scriptScrollList.controlIsEnabled = false;
		}
		else
		{
			scriptScrollList.controlIsEnabled = true;
		}
	}

	public void OpenDialog(DelegateInputKeywordID _delegate_input_keyword_id)
	{
		delegateInputKeywordID = _delegate_input_keyword_id;
		// -1 means nothing is chosen, and TapOK then skips the callback.
		numInputKeywordID = -1;
		textSelectKeyword.Text = string.Empty;

		OpenDialog();

		// The previous back handler is pushed first so that TapCancel can pop it again when the
		// dialog closes.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapCancel);
	}

	public override void OpenDialogInitialize(){}
	public override void CloseDialogFinalize(){}

	/// <summary>
	/// This returns the static array itself, so the indices passed to the callback can be mapped
	/// back to text IDs.
	/// </summary>
	public static ushort[] GetKeywordList()
	{
		return numListChatKeywordID;
	}

	public void TapInputKeywordID(int _num_keyword_id)
	{
		numInputKeywordID = _num_keyword_id;
		// The index is used as given, with no range check against the table.
		textSelectKeyword.Text = MLTable.GetString(numListChatKeywordID[numInputKeywordID]);
	}

	/// <summary>
	/// TapOK unregisters and pops the back handler the way TapCancel does.
	/// </summary>
	private void TapOK()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
		if (delegateInputKeywordID != null && numInputKeywordID >= 0)
		{
			delegateInputKeywordID(numInputKeywordID);
		}
		CloseDialog();
	}

	private void TapCancel()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
		CloseDialog();
	}
}
