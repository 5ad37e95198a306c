/*
 * Records the last tapped choice in Status. Status stays NONE until a button or the back action
 * sets it.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageWindowRecruitmentScript : MonoBehaviour
{
	public enum STATUS
	{
		NONE,
		CLOSE,
		RECRUITMENT,
		REJECTION,
		WAIT,
		WAIT_INVITATION,
	};
	protected STATUS m_Status;
	public STATUS Status { get { return m_Status; } }


	private void Awake()
	{
		m_Status = STATUS.NONE;

		// A new back-delegate layer is pushed and bound to TapClose, so back sets CLOSE. OnDestroy
		// unregisters and pops in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}
	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}
	private void TapClose()
	{
		m_Status = STATUS.CLOSE;
	}
	private void TapRecruitment()
	{
		m_Status = STATUS.RECRUITMENT;
	}
	private void TapRejection()
	{
		m_Status = STATUS.REJECTION;
	}
	private void TapWait()
	{
		m_Status = STATUS.WAIT;
	}
	private void TapInvitation()
	{
		m_Status = STATUS.WAIT_INVITATION;
	}
};
