/*
 * Test screen that renders two strings into one 256x1024 FontRenderTexture and shows each string
 * on its own child sprite, while a parent sprite shows the whole canvas. drawTexture creates the
 * texture, Render draws the strings one above the other and points each child at its region
 * through UVs, and SetTexture maps the parent. Keyboard callbacks change the strings and wrap
 * widths, and align_cb cycles the alignment; none of them redraws, so changes appear only after
 * redraw_cb rebuilds the texture. GetEncode guesses a text encoding from raw bytes.
 */
using System;
using System.Text;
using UnityEngine;

public class DrawFontTest : MonoBehaviour {
	protected const float CANVAS_W = 256;
	protected const float CANVAS_H = 1024;

	public int ID;

	public int m_drawCount;
	public GameObject m_parent;
	public GameObject m_child1;
	public GameObject m_child2;
	public SimpleKeyboard m_keyboard;

	public SpriteText m_alignText;

	private FontRenderTexture m_font;

	private string m_u8str;

	public string m_drawStr1 =
		"23% chance of activation.\n ATK increased for attacks.\n Damage is also applied to nearby enemies.\n Damage varies by Cost and INT of Commander.\n Outcome will improve when a L-size Monster uses the skill.";

	public string m_drawStr2 =
		"【戦闘開始時】\n戦闘開始時、隣接する味方全員に攻撃力増加効果を確率で付与する。\n判定は１体毎に行なう。\n効果は4ターン持続する。";

	public float m_fontSize = 20.0f;
	private FontRenderTexture.EAlign m_align;

	private float m_wrapWidth1 = 242.0f;
	private float m_wrapWidth2 = 113.0f;

	public void CreateTexture(int width, int height)
	{
		m_font.CreateTexture(width,height);
	}

	/// <summary>
	/// Style comes from ID: 1 is bold, 2 is italic and anything else is plain, all at m_fontSize.
	/// Each string then gets its own color.
	/// </summary>
	protected void Render(string str1, string str2){
		m_font.BeginDraw();
		m_font.SetFontColorARGB(255, 255, 255, 255);
		if(ID == 1){
			m_font.SetFontBold(m_fontSize);
		}else if(ID == 2){
			m_font.SetFontItalic(m_fontSize);
		}else{
			m_font.SetFontSize(m_fontSize);
		}

		m_font.SetAlign(m_align);

		float w = 0;
		float h = 0;
		float y = 0;
		// str1
		string s = getU8Str(str1);
		m_font.SetWrappingWidth(m_wrapWidth1);

		m_font.SetFontColorARGB(255, 0, 255, 255);
		m_font.GetStringSize(s, out w, out h);
		m_font.DrawString(s, 0, 0);

		MeshRenderer mr = m_child1.GetComponent<MeshRenderer>();
		mr.material.mainTexture = m_font.texture;
		SimpleSprite ss = m_child1.GetComponent<SimpleSprite>();
		ss.SetSize(w, h);

		// UVs are fractions of the canvas, clamped to 1. Text is drawn from the top while the UV
		// origin is at the bottom, so the rectangle starts at 1-v. For w=128 and h=256: u=0.5,
		// v=0.25, and the rect is (0, 0.75, 0.5, 0.25).
		float u = (w/CANVAS_W);
		float v = (h/CANVAS_H);
		if(u > 1.0f)u = 1.0f;
		if(v > 1.0f)v = 1.0f;
		ss.SetUVs(new Rect(0, 1-v, u, v));
		y += h;

		// str2
		s = getU8Str(str2);
		m_font.SetWrappingWidth(m_wrapWidth2);

		m_font.SetFontColorARGB(255, 255, 0, 255);
		m_font.GetStringSize(s, out w, out h);
		m_font.DrawString(s, 0, y);

		mr = m_child2.GetComponent<MeshRenderer>();
		mr.material.mainTexture = m_font.texture;
		ss = m_child2.GetComponent<SimpleSprite>();
		ss.SetSize(w, h);

		u = (w/CANVAS_W);
		v = (h/CANVAS_H);

		if(u > 1.0f)u = 1.0f;
		if(v > 1.0f)v = 1.0f;
		// uu is the bottom edge of the second block as a fraction of the canvas. With a first
		// height of 256 and a second of 128, uu=0.375, so the rect starts at 0.625 with height
		// 0.125, just under the first block.
		float uu = (y+h)/CANVAS_H;
		ss.SetUVs(new Rect(0, 1-uu, u, v));

		m_font.EndDraw();
	}
	public void SetTexture()
	{
		MeshRenderer mr = m_parent.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		mr.material.mainTexture = m_font.texture;
		SimpleSprite ss = m_parent.GetComponent<SimpleSprite>();
		ss.SetSize(CANVAS_W, CANVAS_H);
		ss.SetUVs(new Rect(0, 0, 1, 1));
	}
	/// <summary>
	/// Encodes to UTF-8 and decodes again, so a well-formed string comes back unchanged. The
	/// byte-order-mark flag adds no bytes, because GetBytes does not emit a preamble.
	/// </summary>
	protected string getU8Str(string src){
		UTF8Encoding	encod = new UTF8Encoding (true);
		byte[] bytes = encod.GetBytes(src);
		
		return encod.GetString(bytes);
	}
	protected void drawTexture()
	{
		m_font = FontRenderTexture.Create();
		CreateTexture(256,1024);
		Render(m_drawStr1, m_drawStr2);
		SetTexture();
	}
	protected void child1_act(string str)
	{
		m_drawStr1 = str;
	}
	protected void child2_act(string str)
	{
		m_drawStr2 = str;
	}
	protected void child1_cb()
	{
		m_keyboard.SetDefaultText(m_drawStr1);
		m_keyboard.Open(true, child1_act);
	}

	protected void child2_cb()
	{
		m_keyboard.SetDefaultText(m_drawStr2);
		m_keyboard.Open(true, child2_act);
	}

	protected void redraw_cb()
	{
		// The old texture is released first because drawTexture creates a new FontRenderTexture
		// and replaces m_font.
		m_font.DestroyTexture();
		drawTexture();
	}

	protected void align_cb()
	{
		int i = (int)m_align;
		// ２回足しているのは、戻りを加味しているため。1を足して、-9してから9で割る。
		i = (int)m_align+1+9;
		// Steps to the next alignment value and wraps to 0 after 8: value 3 gives 13 % 9 = 4, and
		// value 8 gives 18 % 9 = 0.
		i %= 9;
		m_align = (FontRenderTexture.EAlign)i;
		m_alignText.Text = m_align.ToString().Replace("ALIGN_", string.Empty);
	}

	protected void width1_act(string str)
	{
		// float.Parse uses the current culture and throws on text that is not a number, such as an
		// empty entry.
		m_wrapWidth1 = float.Parse(str);
	}
	protected void width2_act(string str)
	{
		m_wrapWidth2 = float.Parse(str);
	}

	protected void width1_cb()
	{
		m_keyboard.SetDefaultText(m_wrapWidth1.ToString());
		m_keyboard.Open(true, width1_act);
	}

	protected void width2_cb()
	{
		m_keyboard.SetDefaultText(m_wrapWidth2.ToString());
		m_keyboard.Open(true, width2_act);
	}

	// Use this for initialization
	void Start ()
	{
		m_alignText.Text = m_align.ToString().Replace("ALIGN_", string.Empty);
		drawTexture();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnDestroy(){
		m_font.DestroyTexture();
	}

	//2018.09.15 Unity 2017.4に上げるにあたって非推奨の仕様があったので引っ張ってきた
	private System.Text.Encoding GetEncode(byte[] bytes){
		// Guesses the encoding of raw bytes in stages: a binary check, pure ASCII, ISO-2022-JP
		// escape sequences (code page 50220), then byte-pattern scores for Shift-JIS, EUC-JP and
		// UTF-8. It returns null when it cannot decide. An empty array passes to the ASCII stage
		// and returns ASCII.
		int len = bytes.Length;
		byte b1, b2, b3, b4;

		//バイナリを判定
		{
			byte b;
			bool binary = false;
			for (int i = 0; i < len; i++)
			{
				b = bytes[i];
				// Bytes up to 0x06, 0x7f and 0xff mark the data as binary. A 0x00 followed by a
				// byte up to 0x7f returns UTF-16 at once, so 00 41 gives Unicode while 41 00 gives
				// null, because there the zero is last.
				if (b <= 0x06 || b == 0x7f || b == 0xff)
				{
					//'binary'
					binary = true;
					if (b == 0x00 && i < len - 1 && bytes[i + 1] <= 0x7f)
					{
						//smells like raw unicode
						return System.Text.Encoding.Unicode;
					}
				}
			}
			if (binary)
			{
				return null;
			}
		}

		bool asciiFlg = true;
		foreach (byte b in bytes)
		{
			if (b == 0x1b || 0x80 <= b)
			{
				asciiFlg = false;
				break;
			}
		}
		if (asciiFlg)
		{
			return System.Text.Encoding.ASCII;
		}

		//エスケープシーケンスを調べて判定
		for (int i = 0; i < len - 2; i++)
		{
			b1 = bytes[i];
			b2 = bytes[i + 1];
			b3 = bytes[i + 2];
			if (b1 == 0x1b)
			{
				if (b2 == 0x24 && b3 == 0x40)
				{
					return System.Text.Encoding.GetEncoding(50220);
				}
				else if (b2 == 0x24 && b3 == 0x42)
				{
					return System.Text.Encoding.GetEncoding(50220);
				}
				else if (b2 == 0x28)
				{
					if (b3 == 0x42 || b3 == 0x4a)
					{
						return System.Text.Encoding.GetEncoding(50220);
					}
				}
				if (b2 == 0x28 && b3 == 0x49)
				{
					return System.Text.Encoding.GetEncoding(50220);
				}
				if (i < len - 3)
				{
					b4 = bytes[i + 3];
					if (b2 == 0x24 && b3 == 0x28 && b4 == 0x44)
					{
						return System.Text.Encoding.GetEncoding(50220);
					}
					else
					if (i < len - 5 && b2 == 0x26 && b3 == 0x40 && b4 == 0x1b && bytes[i + 4] == 0x24 && bytes[i + 5] == 0x42)
					{
						return System.Text.Encoding.GetEncoding(50220);
					}
				}
			}
		}

		// A Shift-JIS lead byte (0x81-0x9f or 0xe0-0xfc) with a valid trail byte scores 2 and
		// skips the trail. The next two loops score EUC-JP and UTF-8 pairs and triples the same
		// way.
		int sjis = 0;
		int euc = 0;
		int utf8 = 0;
		for (int i = 0; i < len - 1; i++)
		{
			b1 = bytes[i];
			b2 = bytes[i + 1];
			if (((0x81 <= b1 && b1 <= 0x9f) || (0xe0 <= b1 && b1 <= 0xfc)) &&
				((0x40 <= b2 && b2 <= 0x7e) || (0x80 <= b2 && b2 <= 0xfc)))
			{
				sjis += 2;
				i++;
			}
		}
		for (int i = 0; i < len - 1; i++)
		{
			b1 = bytes[i];
			b2 = bytes[i + 1];
			if (((0xa1 <= b1 && b1 <= 0xfe) && (0xa1 <= b2 && b2 <= 0xfe)) ||
				(b1 == 0x8e && (0xa1 <= b2 && b2 <= 0xdf)))
			{
				euc += 2;
				i++;
			}
			else if (i < len - 2)
			{
				b3 = bytes[i + 2];
				if (b1 == 0x8f && (0xa1 <= b2 && b2 <= 0xfe) &&
					(0xa1 <= b3 && b3 <= 0xfe))
				{
					euc += 3;
					i += 2;
				}
			}
		}
		for (int i = 0; i < len - 1; i++)
		{
			b1 = bytes[i];
			b2 = bytes[i + 1];
			if ((b1 >= 0xc0 && b1 <= 0xdf) && (b2 >= 0x80 && b2 <= 0xbf))
			{
				utf8 += 2;
				i++;
			}
			else if (i < len - 2)
			{
				b3 = bytes[i + 2];
				if ((b1 >= 0xe0 && b1 <= 0xef) && (b2 >= 0x80 && b2 <= 0xbf) && (b3 >= 0x80 && b3 <= 0xbf))
				{
					utf8 += 3;
					i += 2;
				}
			}
		}
		// A score wins only when it is strictly greater than both others; any tie, including all
		// zeros, falls through to null.
		if (euc > sjis && euc > utf8)
		{
			//EUC
			return System.Text.Encoding.GetEncoding(51932);
		}
		else if (sjis > euc && sjis > utf8)
		{
			//SJIS
			return System.Text.Encoding.GetEncoding(932);
		}
		else if (utf8 > euc && utf8 > sjis)
		{
			//UTF8
			return System.Text.Encoding.UTF8;
		}
		return null;
	}
}
