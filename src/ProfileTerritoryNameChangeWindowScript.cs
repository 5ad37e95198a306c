/*
 * Backs the territory rename window: its buttons and the back key set Status, which the caller
 * polls. Every edit of the text field is cut down to fit a width limit.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ProfileTerritoryNameChangeWindowScript : MonoBehaviour {

	public SystemTextFieldScript m_EditComment;
	
	public enum STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE,
		BACK,
	}
	
	protected STATUS		m_Status = STATUS.NONE;
	public STATUS Status
	{
		get	{ return m_Status; }
	}
	
	void Awake()
	{
		m_Status = STATUS.NONE;

		// 戻るボタンのイベントコールバックを登録
		QuitManager.RegisterBackDelegate(OnBackButton);
	}

	void OnDestroy()
	{
		// 戻るボタンのイベントコールバックを解除
		QuitManager.UnregisterBackDelegate(OnBackButton);
	}


	void OnBackButton()
	{
		// 即座に戻る
		m_Status = STATUS.BACK;
	}
	
	private void TapOK()
	{
		m_Status = STATUS.OK;
	}
	
	private void TapCancel()
	{
		m_Status = STATUS.CANCEL;
	}
	
	private void TapClose()
	{
		m_Status = STATUS.CLOSE;
	}
	
	private void Start()
	{
		if(m_EditComment!=null)
		{
			// Each change to the field is routed through ProcessComment, which rewrites the text
			// in place.
			m_EditComment.SetValueChangedDelegate(this.EZValueChangedDelegate);
		}
	}

	private string ProcessComment(string inputcomment)
	{
		// Wide characters count 2 and others count 1; e.g. eight wide characters use 16, so a
		// ninth (18) is dropped, but one narrow character (17) still fits.
		const int maxlen = 17; // 半角換算の最大文字数
		int currentlen = 0;
		char[] tmp = inputcomment.ToCharArray();
		int i;
		for(i = 0; i < tmp.Length; i++)
		{
			int nextlen = currentlen;
			if(EasternAsianWidth.IsWide(tmp[i])) //全角文字
			{
				nextlen += 2;
			}
			else //半角文字
			{
				nextlen += 1;
			}
			if(nextlen > maxlen) //文字数オーバー
			{
				break;
			}
			currentlen = nextlen;
		}
		string newcomment = new string(tmp, 0, i);
		return newcomment;
	}

	void EZValueChangedDelegate()
	{
		m_EditComment.Text = ProcessComment(m_EditComment.Text);
	}
}
