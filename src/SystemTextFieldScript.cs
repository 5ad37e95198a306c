/*
 * Shows an editable text box drawn through a shared system-font texture and edited with an
 * on-screen keyboard. Awake sizes the font texture to the power of two that covers the box and
 * registers a text unit whose draw callback renders m_Text, or asterisks in password mode, at an
 * anchor set by the alignment. TapEdit opens the keyboard once. Update polls the keyboard each
 * frame; when it reports done or inactive, Update clips the typed text by length and by box
 * height, redraws, closes the keyboard and calls Commit. Commit notifies an inspector-named
 * method, then a plain delegate, then a text-rewriting delegate whose result goes back through the
 * Text setter.
 */
using UnityEngine;
using System;
using System.Text;

[AddComponentMenu("")]
public class SystemTextFieldScript : MonoBehaviour
{
    public int m_Width;         // 幅
    public int m_Height;        // 高さ

    public int m_MaxLength;             // 0 = 制限なし
    public string m_Text;
    public bool m_password;    // パスワードモード
    public FontRenderTexture.EAlign m_Align;
    public bool m_Multiline;            // 複数行
    public UnityEngine.Color m_Color = Color.white;         // フォント色
    public float m_FontSize = 20;
    public float m_HalfFontWidth = 11;        // フォント半角分の幅(全角は×２)
    public float m_LetterDistance = 0.25f;      // 文字間（倍率 0.25 標準)
    public float m_LineDistance = 4;             // 二行目座標ずらし, 0.1f固定なので４で０．４
    public bool m_ClipRegion = true;            // 表示範囲で切る

    public MonoBehaviour scriptWithMethodToInvoke = null;      // 入力されたときに呼ばれるスクリプト
    public string methodToInvoke = string.Empty;               // 呼ばれるメソッド名

    public delegate void ValueChangedDelegate();
    public delegate string ValueChangeTextDelegate(String str);
    
    public SimpleKeyboard m_Keyboard;   // 入力キーボード
    public SharedSystemFontScript m_Font;    // テキスト表示用共通モジュール
    public SimpleSprite m_Sprite;
    protected TextDataUnit m_TextUnit;

    /// <summary>
    /// True while the keyboard belongs to this field. It stops TapEdit from reopening, stops Close
    /// from closing twice, and makes Update poll the keyboard.
    /// </summary>
    protected bool m_Opened;

    protected ValueChangedDelegate m_dlgtValueChanged;
    protected ValueChangeTextDelegate m_dlgtValueChangeText;

    public string Text
    {
        set
        {
            m_Text = value;
            // The value is clipped to the box height first and then to m_MaxLength before
            // redrawing. Update applies the same two clips in the opposite order.
            m_Text = ClipInRegion(m_Text);
            m_Text = MaxClip(m_Text);

            DrawText();
        }
        get
        {
            return m_Text;
        }
    }

    public void SetValueChangedDelegate(ValueChangedDelegate dlgt)
    {
        // Holds a single delegate, so a later call replaces the earlier one and passing null turns
        // the notification off.
        m_dlgtValueChanged = dlgt;
    }
    public void SetValueChangeTextDelegate(ValueChangeTextDelegate dlgt)
    {
        m_dlgtValueChangeText = dlgt;
    }

    // キーボードを閉じる
    private void Close()
    {
        // Acts only when open, so the back-handler unregister and pop here stay paired with the
        // push and register done in TapEdit, in reverse order.
        if( m_Opened )
        {
            m_Opened = false;
            m_Keyboard.Close();
            QuitManager.UnregisterBackDelegate(OnBack);
            QuitManager.PopBackDelegate();
        }
    }
    
    void OnBack()
    {

    }

    public void TapEdit()
    {
        if (m_Opened) return;
        m_Opened = true;

        // The keyboard starts pre-filled with the current text, so editing continues from what is
        // shown.
        m_Keyboard.SetDefaultText(m_Text);
        m_Keyboard.Open(m_Multiline);
        
        QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(OnBack);
    }


    protected void fontDrawDlgt(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        Vector2 offset;
        // The offset is a fraction of the box size that picks the anchor point. For example,
        // ALIGN_RIGHT_BOTTOM gives (1,1), so the anchor is (m_Width, m_Height); the centre and
        // every other unlisted alignment fall to (0.5,0.5).
        switch( m_Align )
        {
        default: offset = new Vector2(0.5f, 0.5f); break;
        case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:   offset = new Vector2(0, 0); break;
        case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:    offset = new Vector2(0, 1); break;
        case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:   offset = new Vector2(1, 0); break;
        case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:   offset = new Vector2(1, 1); break;

        case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE:
            offset = new Vector2(0, 0.5f);
            break;

        case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE:
            offset = new Vector2(1, 0.5f);
            break;
        }

        String str = m_Text;
        // Password mode draws one asterisk per character, so the length shows but the content does
        // not.
        if (m_password)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0, endi = m_Text.Length; i < endi; i ++)
            {
                sb.Append("*");
            }
            str = sb.ToString();
        }
        sf.AddText(new Vector2(this.m_Width * offset.x, this.m_Height * offset.y), str, m_Color, m_Align, m_FontSize, m_Width );
    }


    protected Vector2 fontNextPosDlgt()
    {
        return Vector2.zero;
    }
    
    // 2^n にする
    int RoundupPow2(int x)
    {
        // Zero and one are returned unchanged; without these checks the loop below would turn both
        // into 2.
        if (x == 0 ) return 0;
        if (x == 1 ) return 1;

        // For x above 1 the result is the smallest power of two not below x. x is decremented,
        // then p doubles once per halving while the quotient stays at least 1. With 100, x becomes
        // 99, the quotients 49, 24, 12, 6, 3 and 1 give p=64, and the result is 128. With 64 the
        // quotients of 63 stop at p=32, so the result is 64.
        x--;
        int p = 1;
        while ((x /= 2) >= 1)
        {
            p *= 2;
        }
        return p * 2;
    }

    void Awake()
    {
        // 幅と高さから必要なスプライトの大きさを確保
        int size = Math.Max(m_Width, m_Height);
        size = RoundupPow2(size);

        m_TextUnit = new TextDataUnit(0, fontDrawDlgt, fontNextPosDlgt);

        // The texture is created at the rounded square size before the text unit is added to it.
        m_Font.Create(size);
        m_Font.AddTextDataUnit(m_TextUnit);

        // If a child button exists, its hit area is matched to the box size.
        UIButton btn = GetComponentInChildren<UIButton>();
        if( btn != null )
        {
            btn.width = m_Width;
            btn.height = m_Height;
        }
    }

    void DrawText()
    {
        // Renders the font's units into its texture, then binds that material to the sprite and
        // sizes the sprite UVs to the box.
        m_Font.DrawText();
        // スプライトに適用
        MeshRenderer meshRenderer = m_Sprite.GetComponent<MeshRenderer>();
        m_Font.ChangeMaterial(meshRenderer, true);
        m_Font.ChangeSpriteSizeUVs(m_Sprite, m_Width, m_Height);
    }

    String MaxClip(String data)
    {
        if ( m_MaxLength == 0 ) return data;
        // For example, with m_MaxLength 5, "abcdefg" becomes "abcde"; Math.Min leaves strings of 5
        // or fewer characters unchanged.
        int len = Math.Min(data.Length, m_MaxLength);
        return data.Substring(0, len);
    }

    void Start()
    {
        DrawText();
    }

    String ClipInRegion(string str)
    {
        if (m_ClipRegion == false) return str;

        // The child font's text area gets this field's size and wrapping width, so the
        // measurements below match how the text will wrap in the box.
        SimpleSpriteSystemFont f = m_Font.gameObject.GetComponentInChildren<SimpleSpriteSystemFont>();
        f.TextArea.SetFontSize(m_FontSize);
        f.TextArea.SetFontItalic(m_FontSize);
        f.TextArea.SetFontBold(m_FontSize);
        f.TextArea.SetWrappingWidth(m_Width);
        f.m_WrappingWidth = m_Width;

        float w, h;
        f.GetStringSize(str, out w, out h);

        if (h <= m_Height)
        {
            return str;
        }

        // Binary search for the longest prefix that fits. Prefix length b is taken as fitting and
        // length e as too tall, and the loop stops when e is b+1. For 10 characters: mid 5 fits so
        // b=5, mid 7 is too tall so e=7, mid 6 fits so b=6, and 6 characters are kept.
        int b = 0;
        int e = str.Length;

        while (b + 1 < e)
        {
            int mid = (b + e) / 2;
            string s = str.Substring(0, mid);
            f.GetStringSize(s, out w, out h);
            if (h <= m_Height)
            {
                b = mid;
            }
            else
            {
                e = mid;
            }
        }

        return str.Substring(0, b);
    }


    void Update()
    {
        if (m_Opened)
        {
            // A keyboard that was dismissed is treated the same as one that finished, so the text
            // is committed either way.
            if( m_Keyboard.IsDone() || !m_Keyboard.IsActive() )
            {
                String str = m_Keyboard.GetText();
                str = MaxClip(str);
                str = ClipInRegion(str);

                // Assigned to the field directly rather than through Text, so the clipping is not
                // done a second time.
                this.m_Text = str;      // 保持
                DrawText();
                // Closing before Commit means the callbacks run with m_Opened false, so they can
                // call TapEdit again.
                Close();

                Commit();
            }
        }
    }
    
    // コールバック実行
    public void Commit()
    {
        if (scriptWithMethodToInvoke != null && !String.IsNullOrEmpty(methodToInvoke))
        {
            // MonoBehaviour.Invoke schedules the method by name with zero delay rather than
            // calling it directly here.
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
        }


        if (m_dlgtValueChanged != null)
        {
            m_dlgtValueChanged();
        }

        if (m_dlgtValueChangeText != null)
        {
            // The rewritten text goes through the setter, so it is clipped and redrawn; the setter
            // does not call Commit, so this does not repeat.
            this.Text = m_dlgtValueChangeText(this.m_Text);
        }
    }

    // 表示用の枠    
    void OnDrawGizmosSelected()
    {
        Vector3 pos1 = this.transform.position;
        Vector3 pos2 = this.transform.position;
        Vector3 pos3 = this.transform.position;
        Vector3 pos4 = this.transform.position;

        float wx = m_Width / 2;
        float hy = m_Height / 2;
        pos1 += new Vector3(-wx, -hy, 0);
        pos2 += new Vector3(-wx, hy, 0);
        pos3 += new Vector3(wx, hy, 0);
        pos4 += new Vector3(wx, -hy, 0);

        Gizmos.color = new Color(1.0f, 0f, 0.5f, 1.0f);
        Gizmos.DrawLine(pos1, pos2);
        Gizmos.DrawLine(pos2, pos3);
        Gizmos.DrawLine(pos3, pos4);
        Gizmos.DrawLine(pos4, pos1);
    }        

}
