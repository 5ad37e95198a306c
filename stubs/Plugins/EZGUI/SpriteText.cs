// Stand-in for the EZ GUI plugin: a text label. It keeps its text, colour, size and anchor and
// measures text from the character size; no mesh is built and nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public enum Anchor_Pos
	{
		Upper_Left,
		Upper_Center,
		Upper_Right,
		Middle_Left,
		Middle_Center,
		Middle_Right,
		Lower_Left,
		Lower_Center,
		Lower_Right
	}

	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1.0f;
	public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
	public bool isClone;
	public bool m_TranslateText;

	protected Mesh mesh;
	[SerializeField]
	protected bool m_hidden;

	public string Text
	{
		get { return text; }
		set { text = value == null ? "" : value; }
	}

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	/// <summary>
	/// The height of one line: one character size.
	/// </summary>
	public float LineSpan
	{
		get { return characterSize; }
	}

	public float TotalWidth
	{
		get { return GetWidth(text); }
	}

	protected virtual void Awake()
	{
	}

	public virtual void OnDestroy()
	{
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	/// <summary>
	/// Width of the longest line, taking each character as half the character size wide.
	/// </summary>
	public float GetWidth(string str)
	{
		if (str == null)
			return 0;
		int longest = 0;
		foreach (string line in str.Split('\n'))
		{
			if (line.Length > longest)
				longest = line.Length;
		}
		return longest * characterSize * 0.5f;
	}

	public int GetDisplayLineCount()
	{
		return text.Length == 0 ? 0 : text.Split('\n').Length;
	}

	public void UpdateMesh()
	{
	}

	public void Hide(bool tf)
	{
		m_hidden = tf;
	}
}
