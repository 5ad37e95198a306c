/*
 * Page-number input dialog: the caller passes the page range to Init and polls Status, which the
 * Tap methods set, and committed text is rewritten as the clamped page.
 */
using UnityEngine;

[AddComponentMenu("")]
public class PresentInputPageWindowScript : MonoBehaviour
{
	public enum STATUS
	{
		NONE = 0,
		OK,
		CANCEL,
		CLOSE,
		/// <summary>
		/// These aliases share value 0 with NONE, and CONFIRM shares OK's value, so comparisons
		/// cannot tell them apart.
		/// </summary>
		BUSY = NONE,
		PROCESSING = NONE,
		READY = NONE,
		CONFIRM = OK,
	}

	public UITextField m_Ui_EditComment;

	protected STATUS	m_Status;
	public STATUS Status{ get{ return m_Status; } }

    private void EZKeyboardCommitDelegate(IKeyFocusable control)
	{
		int page = GetPage();
		m_Ui_EditComment.Text = page.ToString();
	}

	public void Init(int page, int page_max)
	{
		m_Page = page;
		m_PageMax = page_max;
	}

	void Start()
	{
		m_Ui_EditComment.SetCommitDelegate(this.EZKeyboardCommitDelegate);
	}

	public int GetPage()
	{
		string text = m_Ui_EditComment.Text;

		int result;

		if(!int.TryParse(text, out result))
		{
			result = 0;
		}

		// Clamps to 1..m_PageMax with the lower bound applied last: "abc" parses to 0 and becomes
		// 1, "99" with m_PageMax 5 becomes 5, and an m_PageMax below 1 still gives 1.
		result = System.Math.Min(m_PageMax, result);
		result = System.Math.Max(1, result);

		return result;
	}

	protected int m_Page;
	protected int m_PageMax;
	
	void Awake()
	{
		m_Status = STATUS.NONE;
		
		// OnDestroy undoes these two calls in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapClose);
	}
	void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(this.TapClose);
		QuitManager.PopBackDelegate();
	}
	void TapOK()
	{
		m_Status = STATUS.OK;
	}
	
	void TapCancel()
	{
		m_Status = STATUS.CANCEL;
	}
	
	void TapClose()
	{
		m_Status = STATUS.CLOSE;
	}
}
