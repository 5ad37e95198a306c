/*
 * Opens a monster card window and tears itself down when that window calls back. SetInitData
 * instantiates the window under the scene root and hands it Action as its close callback. Action
 * then runs DlgtOnClose, destroys this object and unloads unused assets.
 */
using UnityEngine;
using System;

public class AuctionLineupCardWindowScript : MonoBehaviour 
{
	public delegate void Callback();

	public Callback				DlgtOnClose;
	public GameObject 			PrefabMonsterWindow;
	protected GameObject 		WindowInstance;

	void Start ()
	{
	
	}
	
	public void Action()
	{
		// The reference is dropped first, so Finish does not destroy the window that invoked this
		// callback.
		WindowInstance = null;
		TapClose();
	}

	
	public void SetInitData(SIM_Monster monster)
	{
		WindowInstance = Instantiate(PrefabMonsterWindow) as GameObject;
		SceneManager.AppendSceneRoot(WindowInstance);
		var pos = WindowInstance.transform.position;
		pos.z = transform.localPosition.z;
		WindowInstance.transform.localPosition = pos;
		
		// カード情報設定
		var EvoWindow = WindowInstance.GetComponent<MonsterCardWindowScript>();
		EvoWindow.OpenWindow(monster, new Action(Action));
	}

	void Finish()
	{
		Destroy(WindowInstance);
		AppGlobal.UnloadUnusedAssets();
		Destroy(gameObject);
	}
	
	private void TapClose()
	{
		if (DlgtOnClose != null)
		{
			DlgtOnClose();
		}
		Finish();
	}
}
