/*
 * Debug button that cycles through server preference types and saves the choice. Awake fixes the
 * selectable order, and Start moves the index to the currently stored type and shows its name.
 * Each press advances the index and passes the new type to ParamSet.
 */
using UnityEngine;

public class DebugServerSelect : MonoBehaviour {

	public SpriteText	m_spriteText;

	protected UIButton	m_button;

	protected ServerPreferences.Type[]	m_typeArray;
	protected int	m_index;

	// Use this for initialization
	void Awake ()
	{
		m_button = gameObject.GetComponent<UIButton>();

		m_typeArray = new ServerPreferences.Type[] {
			ServerPreferences.Type.RELEASE
			,ServerPreferences.Type.LORMENIA
			,ServerPreferences.Type.LORMENIA2
			,ServerPreferences.Type.STAGING
			,ServerPreferences.Type.CHECK
			,ServerPreferences.Type.SITETEST
			,ServerPreferences.Type.PAYTEST
			,ServerPreferences.Type.CUSTOM
		};

		m_index = 0;
	}

	// Use this for initialization
	void Start ()
	{
		for(int i=0; i<m_typeArray.Length; i++)
		{
			// If the stored type is not in the list, the index stays 0, so the next press selects
			// LORMENIA.
			if(m_typeArray[i]==ServerComWork.ServerPrefsType) {
				m_index = i;
				break;
			}
		}
		m_spriteText.Text = ServerComWork.ServerPrefsType.ToString();
	}

	private void button_cb()
	{
		// Wraps past the last entry: from CUSTOM at index 7, the next type is RELEASE at index 0.
		if(m_index+1>=m_typeArray.Length) {
			m_index = 0;
		}
		else {
			m_index = m_index+1;
		}

		ServerPreferences.Type type = m_typeArray[m_index];
		ParamSet( type );
	}

	public void ParamSet( ServerPreferences.Type type )
	{
		// The header is rebuilt only after the new type has been set and saved.
		ServerComWork.ServerPrefsType = type;

		ServerComWork.UserPrefs.SetServerPrefsType(type);
		ServerComWork.UserPrefs.Save();
		
		ServerComWork.CreateHeader();
		
		m_spriteText.Text = type.ToString();
	}
}
