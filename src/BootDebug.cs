/*
 * Server settings panel shown at boot. Update refills the three text fields when the selected
 * server type changes: from saved custom values for CUSTOM, or from that type's stored settings
 * otherwise. Each field callback saves its edit to user prefs. OK copies the fields into the
 * server prefs only when CUSTOM is active, then saves prefs and starts the boot sequence.
 */
using UnityEngine;

public class BootDebug : MonoBehaviour
{
	public BootSequence m_boot;
	public DebugServerSelect m_debugSelect;
	public UITextField m_textPrefix;
	public UITextField m_textAuthPrefix;
	public UITextField m_textAddr;
	public UITextField m_textVersion;

	/// <summary>
	/// Last server type shown in the fields. Comparing it each frame limits refreshes to type
	/// changes, including the first frame if the current type differs from the enum's default
	/// value.
	/// </summary>
	protected ServerPreferences.Type m_serverType;
	
	private void OKButton_cb()
	{
		if( ServerComWork.ServerPrefsType == ServerPreferences.Type.CUSTOM )
		{
			ServerComWork.ServerPrefs.OverwriteSetting(ServerPreferences.Type.CUSTOM,
			                                           m_textPrefix.Text, m_textAuthPrefix.Text, m_textAddr.Text);
			m_debugSelect.ParamSet(ServerPreferences.Type.CUSTOM);
		}
		ServerComWork.UserPrefs.Save();
		m_boot.DoStart();
	}
	
	private void ClearButton_cb()
	{
		Caching.CleanCache();
	}
	
	private void TextPrefix_cb()
	{
		ServerComWork.UserPrefs.SetCustomServerPrefix(m_textPrefix.Text);
	}
	
	private void TextAuthPrefix_cb()
	{
		ServerComWork.UserPrefs.SetCustomServerAuthPrefix(m_textAuthPrefix.Text);
	}

	private void TextAddr_cb()
	{
		ServerComWork.UserPrefs.SetCustomServerAddr(m_textAddr.Text);
	}

	private void TextVersion_cb()
	{
		BuildTime.LORMENIA_BUNDLE_VERSION = m_textVersion.Text;
		CheckCodeDef.CHECK_CODE_FOR_UNITY = m_textVersion.Text;
		ServerComWork.UserPrefs.SetCustomBundleVersion(m_textVersion.Text);
	}

	private void Start()
	{
		m_textVersion.Text = ServerComWork.UserPrefs.GetCustomBundleVersion();
	}

	private void Update()
	{
		if (m_serverType != ServerComWork.ServerPrefsType)
		{
			m_serverType = ServerComWork.ServerPrefsType;
			if (m_serverType == ServerPreferences.Type.CUSTOM)
			{
				m_textPrefix.Text = ServerComWork.UserPrefs.GetCustomServerPrefix();
				m_textAuthPrefix.Text = ServerComWork.UserPrefs.GetCustomServerAuthPrefix();
				m_textAddr.Text = ServerComWork.UserPrefs.GetCustomServerAddr();
			}
			else
			{
				ServerPreferences.Settings setting = ServerComWork.ServerPrefs.GetSettings(m_serverType);
				m_textPrefix.Text = setting.m_prefix;
				m_textAuthPrefix.Text = setting.m_authPrefix;
				m_textAddr.Text = setting.m_auth;
			}
		}
	}
}
