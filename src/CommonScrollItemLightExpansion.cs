/*
 * Reports its own visibility to an owner. After InitializeState stores an id and a callback,
 * enabling passes this GameObject and disabling passes null, both tagged with that id.
 */
using UnityEngine;

[AddComponentMenu("Scripts/CommonMenu/ScrollItemLightExpansion")]
public class CommonScrollItemLightExpansion : MonoBehaviour
{
	public delegate void DelegateUpdate(int _num_manage_id, GameObject _object_parent);

	protected DelegateUpdate delegateUpdate;
	protected int numManageID;

	void OnEnable()
	{
		// Before InitializeState is called, nothing is reported.
		if(this.delegateUpdate != null)
		{
			this.delegateUpdate.Invoke(this.numManageID, base.gameObject);
		}
	}

	void OnDisable()
	{
		if(this.delegateUpdate != null)
		{
			this.delegateUpdate.Invoke(this.numManageID, null);
		}
	}


	public void InitializeState(int _num_manage_id, DelegateUpdate _delegate_update)
	{
		this.numManageID = _num_manage_id;
		this.delegateUpdate = _delegate_update;
	}
}
