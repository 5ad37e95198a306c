using UnityEngine;

/// <summary>
/// 拠点ユニット編成 UIのマネージャー
/// </summary>
public class UnitEditUIManagerScript : UIManager
{	
	/// <summary>
	/// Update内で行う処理を別Updateとして実行
	/// </summary>
	public void Reupdate()
	{
		pointerPoller();
		if (focusObj != null)
		{
			PollKeyboard();
		}
		DispatchInput();
	}

	/// <summary>
	/// 指定したポインタの非アクティブ化を行う。
	/// </summary>
	/// <param name="pointerID">The pointer ID that should be de-targeted and deactivated.</param>
	public void DetargetDeactivatePointer(int pointerID)
	{
		Detarget(pointerID);
		// Only the first row of the pointer table is cleared.
		pointers[0, pointerID].active = false;
	}
}
