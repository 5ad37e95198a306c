/*
 * One row in the build queue, with a cancel button that opens SimUI's shared confirmation window.
 * m_SimWindowOpenSelf records that this row opened the window, so CloseSimWindow closes it only in
 * that case. It does so on cancel, after the server reply, or when the row is destroyed with the
 * window open. OK sends a build-cancel request for the stored batch and field, and a nonzero
 * result shows the City error dialog in go-home mode.
 */
using UnityEngine;
using System;

public class UIInfoTimeBuildListItemContainer : UIListItemContainer
{
	SimUI	m_SimUI;

	CityTileDataBase.Type	m_TileType;
	int	m_FieldId;
	long	m_BatchId;
	bool	m_SimWindowOpenSelf;

	void CloseSimWindow()
	{
		if (!m_SimWindowOpenSelf)
		{
			return;
		}

		m_SimUI.m_SimWindow.Close();

		m_SimWindowOpenSelf = false;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		if(m_SimUI.m_SimWindow.IsOpen())
		{
			CloseSimWindow();
		}
	}

	public void SetParameter(CityTileDataBase.Type tile_type, int field_id, long batch_id)
	{
		// SimUI is found here, so SetParameter must run before the buttons or OnDestroy use
		// m_SimUI.
		m_SimUI = UnityEngine.Object.FindObjectOfType(typeof(SimUI)) as SimUI;

		m_TileType = tile_type;
		m_FieldId  = field_id;
		m_BatchId  = batch_id;
	}

	void PushBuildCancelButton()
	{
		string message = MLTable.GetString(38).Replace("[SHISETSU_01]", m_TileType.name);
		m_SimUI.m_SimWindow.Open(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
		// The window calls these methods by name, so renaming them breaks the buttons.
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushBuildCancelConfirmOkButton");
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "PushBuildCancelConfirmCancelButton");
		m_SimWindowOpenSelf = true;
	}

	void PushBuildCancelConfirmOkButton()
	{
		// サーバアクセス
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityTileBuildCancel.callDelegate(true, TileBuildCancel_dlgt, m_BatchId, m_FieldId);
		ServerWebAccessMain.Request(req) ;
	}
	CIResponse TileBuildCancel_dlgt(ServerWebRequest req)
	{
		SimCityTileBuildCancel.Response res = new SimCityTileBuildCancel.Response();
		res.Parse(req.stReturn);

		if(res.res_code != 0)
		{
			// エラー
			City city = GameObject.Find("City").GetComponentInChildren<City>();
			city.DisplayErrorDialog(res, false, City.EXEC_MODE.GOTO_HOME);
		}

		CloseSimWindow();

		return res;
	}
	void PushBuildCancelConfirmCancelButton()
	{
		CloseSimWindow();
	}
}
