/*
 * Gives a UI control its click sound, chosen by a shared sound type. All instances share one
 * static ReferenceManager, which loads each type's AudioSource object once and caches it. A
 * reference count, raised in Awake and lowered in OnDestroy, destroys the cache and the manager
 * when the last instance goes. Awake turns nameInitialSE into the enum, and Start hands the cached
 * source to the linked control.
 */
using UnityEngine;

[AddComponentMenu("Scripts/CommonMenu/ClickSE")]
public class CommonClickSE : MonoBehaviour
{
	public enum SE_TYPE
	{
		NONE = -1,
		SELECT,
		DECIDE,
		CANCEL,
		OPEN,
		CLOSE,
		CARD_SET,
		MAX,
	}

	public MonoBehaviour	componentLink;
	public SE_TYPE			enumSE;
	public string			nameInitialSE;

	protected static ReferenceManager	manageReference = null;

	protected class ReferenceManager
	{
		public int								reference_count;

		/// <summary>
		/// Capacity is the number of real sound types, which is one cached object per type.
		/// </summary>
		protected System.Collections.Generic.Dictionary<SE_TYPE, GameObject>	dic_prefab = new System.Collections.Generic.Dictionary<SE_TYPE, GameObject>( (int)SE_TYPE.MAX );

		public AudioSource GetAudioSource(SE_TYPE _enum_type)
		{
			// True on the first request for a type; only then is the path "SE/AudioSources/" plus
			// the file name built and the loaded instance cached.
			bool	is_setup = !dic_prefab.ContainsKey(_enum_type);
			if(is_setup) {
				string	se_file_name = "SE/AudioSources/";
				switch(_enum_type) {
				case SE_TYPE.SELECT:
					se_file_name += "SE_00_SELECT";
					break;
				case SE_TYPE.DECIDE:
					se_file_name += "SE_00_SELECT";
					break;
				case SE_TYPE.CANCEL:
					se_file_name += "SE_00_CANCEL";
					break;
				case SE_TYPE.OPEN:
					se_file_name += "SE_00_WINDOW";
					break;
				case SE_TYPE.CLOSE:
					se_file_name += "SE_00_CLOSE";
					break;
				case SE_TYPE.CARD_SET:
					se_file_name += "SE_00_CARD_SET_01";
					break;
				}
				dic_prefab.Add( _enum_type, SEManager.LoadSeInstantiate(se_file_name) );
			}

			// AudioSource取得初回の時の処理
			AudioSource	audio_source = dic_prefab[_enum_type].GetComponent<AudioSource>();
			if(is_setup) {
				// 起動直後の余計な発音を止める処理
				audio_source.playOnAwake = false;
				audio_source.Stop();
			}

			return audio_source;
		}

		public void Destroy()
		{
			foreach(System.Collections.Generic.KeyValuePair<SE_TYPE, GameObject> pair in dic_prefab) {
				Object.Destroy( pair.Value );
			}
			dic_prefab.Clear();
		}
	}

	public AudioSource GetAudioSource()
	{
		if(enumSE != SE_TYPE.NONE) {
			return manageReference.GetAudioSource( enumSE );
		}

		return null;
	}

	private void Awake()
	{
		if(manageReference == null) {
			manageReference = new ReferenceManager();
		}

		manageReference.reference_count++;

		// Parses nameInitialSE by exact enum name and overrides any enumSE value set in the
		// inspector.
		object	deserialized_object = System.Enum.Parse(typeof(SE_TYPE), nameInitialSE);
		if(deserialized_object != null) {
			enumSE = (SE_TYPE)deserialized_object;
		}
		else {
			enumSE = SE_TYPE.NONE;
		}
	}

	private void Start()
	{
		if(componentLink != null && enumSE != SE_TYPE.NONE) {

			AudioSource	audio_source = manageReference.GetAudioSource(enumSE);

			// Exact type comparison, so a control whose type derives from one of these three gets
			// no sound assigned.
			if(componentLink.GetType() == typeof(UIButton)) {
				UIButton	ui_button = (UIButton)componentLink;
				ui_button.soundOnClick = audio_source;
			}
			else if(componentLink.GetType() == typeof(UIPanelTab)) {
				UIPanelTab	ui_radio_button = (UIPanelTab)componentLink;
				ui_radio_button.soundToPlay = audio_source;
			}
			else if(componentLink.GetType() == typeof(UIStateToggleBtn)) {
				UIStateToggleBtn	ui_state_toggle_button = (UIStateToggleBtn)componentLink;
				ui_state_toggle_button.soundToPlay = audio_source;
			}
		}
	}

	private void OnDestroy()
	{
		if(manageReference != null) {
			manageReference.reference_count--;
			// At zero the cached sound objects are destroyed and the static is cleared, so the
			// next Awake creates a fresh manager.
			if(manageReference.reference_count <= 0) {
				manageReference.Destroy();
				manageReference = null;
			}
		}
	}
}
