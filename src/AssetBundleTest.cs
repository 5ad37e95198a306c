/*
 * Lists every asset bundle known to ResourceManager in a scroll list and runs load and unload
 * tests on the selected bundle or on all of them. Update steps through states: wait for the
 * ResourceManager instance, run loadVersion, build the list, then idle in MAIN. The load callbacks
 * start a coroutine and move to LOAD_WAIT. checkError then either shows a dialog and returns to
 * MAIN or sets m_assetBundleLoaded, after which Update records the selected bundle's heap growth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Specialized;

public class AssetBundleTest : LoadAssetSequence
{
	protected enum State
	{
		MANAGER_WAIT,
		VERSION_LOAD,
		MAIN,
		LOAD_WAIT,
	}
	
	/// <summary>
	/// Tag prefixed to the selected item's label; selectedCallback restores the bare name on all
	/// other items, so only one item carries it.
	/// </summary>
	protected const string TAG = "[#00ff00ff]";

	protected const float DFONT_SIZE = 20.0f;

	// Calls are removed at compile time, like the logging of UnityEngine.Debug.
	[System.Diagnostics.Conditional("OVERWRITE_UNITY_DEBUG")]
	protected static void ASSERT_MESSAGE( bool condition, string message )
	{
	}
	public UIScrollList m_scrList;
	protected State m_stateMy;
	protected string m_selectBundle;

	/// <summary>
	/// Memory figures per bundle, kept by name in m_bundleUseData; only loadSize is written.
	/// </summary>
	protected class BundleUseData
	{
		public uint loadSize;
		public uint unloadTrueSize;
		public uint unloadFalseSize;
	};

	protected Hashtable m_bundleUseData;
	protected uint m_oldMem;

	/// <summary>
	/// Clones the Debug/BundleItem prefab once per bundle name, wires its selection event to
	/// selectedCallback and labels it. Update calls this once, after the version load.
	/// </summary>
	protected void init()
	{
		OrderedDictionary dic = ResourceManager.GetAssetBundlesData();
		ICollection keys = dic.Keys;
		GameObject listItem = ResourceManager.Load("Debug/BundleItem") as GameObject;
		foreach (string str in keys)
		{
			GameObject btnObj = Instantiate(listItem) as GameObject;
			AssetBundleTestListItem item = btnObj.GetComponentInChildren<AssetBundleTestListItem>();
			if(item != null)
			{
				item.SelectedCallback += selectedCallback;
				item.ScrollList = m_scrList;
				item.BundleName = str;
			}
			else
			{
				ASSERT_MESSAGE(item != null, "UISpriteButton is nothing.");
			}
			SpriteText text = item.m_text;
			text.Text = str;
			m_scrList.AddItem(btnObj);
		}
	}

	private void selectedCallback(AssetBundleTestListItem item)
	{
		if( item != null )
		{
			item.m_text.Text = TAG+item.BundleName;
			m_selectBundle = item.BundleName;

			for( int i=0; i<m_scrList.Count; i++)
			{
				IUIObject obj = m_scrList.GetItem(i);
				AssetBundleTestListItem[] comp = obj.gameObject.GetComponentsInChildren<AssetBundleTestListItem>(true);
				AssetBundleTestListItem m_comp = comp[0];
				if( m_comp != null && m_comp.BundleName != item.BundleName )
				{
					m_comp.m_text.Text = m_comp.BundleName;
				}
			}
		}
	}

	protected void checkError()
	{
		string lastErrorMessage = ResourceManager.GetLastErrorMessage();
		// A non-null message means the load failed: a non-fatal OK dialog is shown and the state
		// returns to MAIN, so LOAD_WAIT never measures this load.
		if (lastErrorMessage != null)
		{
			ErrorDialog.Context ctx;
			ctx.fatal = false;
			ctx.text = lastErrorMessage;
			ctx.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog(ctx);
			m_stateMy = State.MAIN;
		}
		else
		{
			m_assetBundleLoaded = true;
		}
	}

	protected IEnumerator loadAll()
	{
		m_assetBundleLoaded = false;
		IndicatorView.Start();
		yield return StartCoroutine(ResourceManager.LoadAssetsForTest());
		checkError();
		IndicatorView.Stop();
	}

	protected IEnumerator loadOne()
	{
		m_assetBundleLoaded = false;
		IndicatorView.Start();
		yield return StartCoroutine(ResourceManager.LoadAssetBundleOne(m_selectBundle));
		checkError();
		IndicatorView.Stop();
	}

	void BundleCB_LoadAll()
	{
		StartCoroutine(loadAll());
		m_stateMy = State.LOAD_WAIT;
	}

	void BundleCB_UnloadAllFalse()
	{
		ResourceManager.UnloadAssetBundleAll(false);
		Resources.UnloadUnusedAssets();
	}

	void BundleCB_UnloadAllTrue()
	{
		ResourceManager.UnloadAssetBundleAll(true);
		Resources.UnloadUnusedAssets();
	}

	void BundleCB_LoadOne()
	{
		if (m_selectBundle == null)
		{
			return;
		}
		// Unloading unused assets before sampling keeps leftovers from earlier tests out of the
		// measured difference.
		Resources.UnloadUnusedAssets();
		m_oldMem = PerformanceChecker.ProfilerUsedHeapSize();
		StartCoroutine(loadOne());
		m_stateMy = State.LOAD_WAIT;
	}

	void BundleCB_UnloadOneFalse()
	{
		if (m_selectBundle == null)
		{
			return;
		}
		ResourceManager.UnloadAssetBundleImm(m_selectBundle, false);
		Resources.UnloadUnusedAssets();
	}

	void BundleCB_UnloadOneTrue()
	{
		if (m_selectBundle == null)
		{
			return;
		}
		ResourceManager.UnloadAssetBundleImm(m_selectBundle, true);
		Resources.UnloadUnusedAssets();
	}
	
	void Awake()
	{
		m_bundleUseData = new Hashtable();
	}

	protected override void Start ()
	{
		Init();
	}

	void Update ()
	{
		switch (m_stateMy)
		{
		case State.MANAGER_WAIT:
			if (ResourceManager.GetInstance() != null)
			{
				StartCoroutine("loadVersion");
				m_stateMy = State.VERSION_LOAD;
			}
			break;
		case State.VERSION_LOAD:
			if (m_versionLoaded)
			{
				init();
				m_stateMy = State.MAIN;
			}
			break;
		case State.MAIN:
			break;
		case State.LOAD_WAIT:
			if (m_assetBundleLoaded)
			{
				Resources.UnloadUnusedAssets();

				if (m_selectBundle != null)
				{
					BundleUseData data = m_bundleUseData[m_selectBundle] as BundleUseData;
					if (data == null)
					{
						data = new BundleUseData();
						m_bundleUseData[m_selectBundle] = data;
					}
					// Heap growth across the load: 52 MB now minus 40 MB sampled beforehand
					// records 12 MB. Reloading the same bundle overwrites the figure.
					uint nowMem = PerformanceChecker.ProfilerUsedHeapSize();
					data.loadSize = nowMem -  m_oldMem;
				}
				m_stateMy = State.MAIN;
			}
			break;
		}

		float x = 130.0f;
		float y = 300.0f;
		OrderedDictionary dic = ResourceManager.GetAssetBundlesData();
		ICollection keys = dic.Keys;
		// For every bundle whose AssetBundle is loaded, converts any recorded loadSize to
		// megabytes and moves the draw position up one font size from y = 300.
		foreach (string str in keys)
		{
			ResourceManager.BundleData bundleData = dic[str] as ResourceManager.BundleData;
			BundleUseData data = m_bundleUseData[str] as BundleUseData;
			if (bundleData != null)
			{
				if (bundleData.bundle != null)
				{
					float useSize = 0.0f;
					if (data != null)
					{
						useSize = (float)data.loadSize/1024.0f/1024.0f;
					}
					DebugPrint.Draw();
					y -= DFONT_SIZE;
				}
			}
		}
	}
}
