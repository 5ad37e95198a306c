using System;
using UnityEngine;
#if OVERWRITE_UNITY_DEBUG
using Debug = FriendlyConsole;
#endif

public class SkitMessageWindowScript : MonoBehaviour
{
	public GameObject		m_SharedSystemFont3Prefab;
	public PackedSprite		m_NamePlate;
	public UIButton			m_OkButton;
	public UIButton			m_SkipButton;

	private string			m_NameText = string.Empty;
	private string			m_MessageText = string.Empty;
	private SharedSystemFont3Script	m_SharedSystemFont;
	private Rect			m_NameRect;
	private Rect			m_MessageRect;
	private GameObject		m_NameGameObject;
	private GameObject		m_MessageGameObject;
	private float			m_MessageSpeed;
	private int				m_MessageCounter;
	private int				m_MessageLength;
	private float			m_MessageNewTime;
	private float			m_MessageOldTime;
	private bool			m_MessageSkip;
	private Action			m_MessageEndAction;
	private int				m_ShakeSwing;
	private float			m_ShakeTime;
	private Action			m_ShakeEndAction;

	private void Awake ()
	{
		GameObject windowGameObject = instantiateBaseWindow (transform);

		m_SharedSystemFont = createSharedSystemFont (1024, 256);

		m_NameGameObject = SkitCreateSystemFontObject.Create (out m_NameRect, "Name", 512, 32, m_NamePlate.gameObject, m_SharedSystemFont);
		m_NameGameObject.renderer.enabled = false;

		m_MessageGameObject = SkitCreateSystemFontObject.Create (out m_MessageRect, "Message", 926, 128, windowGameObject, m_SharedSystemFont);
		m_MessageGameObject.transform.Translate (15.0f, -16.0f, 0.0f);
		m_MessageGameObject.renderer.enabled = false;

		Reset ();
	}

	private void FixedUpdate ()
	{
		if ((m_MessageCounter < m_MessageLength) ||
		   (m_MessageLength <= 0))
		{
			m_MessageNewTime += Time.deltaTime;
			float delta = m_MessageNewTime - m_MessageOldTime;
			if (m_MessageSkip || (delta >= m_MessageSpeed))
			{
				m_MessageOldTime = m_MessageNewTime;
				if (m_MessageSpeed > 0.0f)
				{
					m_MessageCounter = Mathf.Min (m_MessageCounter + 1, m_MessageLength);
				}
				else
				{
					m_MessageCounter = m_MessageLength;
				}
				var displayMessageText = m_MessageText.Substring (0, m_MessageCounter);
				m_SharedSystemFont.DrawBegin ();
				m_SharedSystemFont.SetText (
					m_NameRect,
					m_NameText,
					Color.white,
					FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE,
					SimpleSpriteSystemFont.FontStyle.Bold);
				m_SharedSystemFont.SetText (
					m_MessageRect,
					displayMessageText,
					Color.white,
					FontRenderTexture.EAlign.ALIGN_LEFT_TOP,
					SimpleSpriteSystemFont.FontStyle.Italic);
				m_SharedSystemFont.DrawEnd ();
				m_NameGameObject.renderer.enabled = true;
				m_MessageGameObject.renderer.enabled = true;
			}
			if (m_MessageCounter >= m_MessageLength)
			{
				m_OkButton.gameObject.SetActive (true);
				m_SkipButton.gameObject.SetActive (false);
			}
		}
		if (m_ShakeTime > 0)
		{
			m_ShakeTime -= Time.deltaTime;
			if (m_ShakeTime < 0.0f)
			{
				m_ShakeTime = 0.0f;
				if (m_ShakeEndAction != null)
				{
					m_ShakeEndAction ();
					m_ShakeEndAction = null;
				}
			}
			float angle = m_ShakeTime * 360.0f * 4.0f;
			float result = Mathf.Sin (angle * Mathf.Deg2Rad) * m_ShakeSwing;
			var position = transform.localPosition;
			transform.localPosition = new Vector3 (position.x, result, position.z);
		}
	}

	private GameObject instantiateBaseWindow (Transform parentTransform)
	{
		UnityEngine.Object resource = ResourceManager.Load ("Window/Window04");
		GameObject foreGameObject = Instantiate (resource) as GameObject;
		foreGameObject.transform.parent = parentTransform;
		foreGameObject.transform.position = parentTransform.position;
		foreGameObject.transform.Translate (0.0f, 96.0f, 0.0f);

		NinePartsWindow ninePartsWindow = foreGameObject.GetComponent<NinePartsWindow> ();
		ninePartsWindow.m_WindowSize = new Vector2 (960.0f, 192.0f);
		return foreGameObject;
	}

	private SharedSystemFont3Script createSharedSystemFont (int textAreaSizeX, int textAreaSizeY)
	{
		GameObject gameObject = Instantiate (m_SharedSystemFont3Prefab) as GameObject;
		SharedSystemFont3Script sharedSystemFont = gameObject.GetComponent<SharedSystemFont3Script> ();
        
		sharedSystemFont.Create (textAreaSizeX, textAreaSizeY);
		gameObject.transform.parent = transform;
		gameObject.transform.position = transform.position;
		return sharedSystemFont;
	}

	public void SetName (string name, bool longPlate)
	{
		m_NameText = name;
		int pattern = longPlate ? 1 : 0;
		SpriteUtility.SetPattern (m_NamePlate, pattern);
		float x = longPlate ? 264 : 132;
		m_NameGameObject.SetActive (true);
		m_NameGameObject.transform.localPosition = new Vector3 (x, 0, -0.1f);
	}

	public void SetNameOff ()
	{
		m_NameGameObject.SetActive (false);
	}

	public void SetMessage (string message, float speed, Action endAction)
	{
		m_MessageText = message;
		m_MessageText = m_MessageText.Replace ("<BR>", "\n");
		m_MessageSpeed = speed;
		m_MessageCounter = 0;
		if (m_MessageEndAction != null)
		{
			m_MessageEndAction ();
		}
		m_MessageEndAction = endAction;

		var newText = m_MessageText;
		newText = newText.Replace ("COLOR CODE", string.Empty);
		newText = newText.Replace ("FONT SIZE", string.Empty);
		m_MessageLength = newText.Length;
	}

	public void SetShake (int swing, float time, Action endAction)
	{
		m_ShakeSwing = swing;
		m_ShakeTime = time;
		if (m_ShakeEndAction != null)
		{
			m_ShakeEndAction ();
		}
		m_ShakeEndAction = endAction;
	}

	public void Reset ()
	{
		m_MessageOldTime = 0.0f;
		m_MessageNewTime = 0.0f;
		m_MessageSkip = false;
		m_OkButton.gameObject.SetActive (false);
		m_SkipButton.gameObject.SetActive (true);
	}

	private void TapWindow ()
	{
		m_MessageSkip = true;
		m_SkipButton.gameObject.SetActive (false);
	}

	private void TapButton ()
	{
		if (m_MessageEndAction != null)
		{
			m_MessageEndAction ();
			m_MessageEndAction = null;
		}
		m_OkButton.gameObject.SetActive (false);
	}
}
