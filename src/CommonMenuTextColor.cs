using UnityEngine;

#if OVERWRITE_UNITY_DEBUG
#endif

[AddComponentMenu("Scripts/CommonMenu/TextColor")]
public class CommonMenuTextColor : MonoBehaviour
{
	public enum FONT_COLOR
	{
		WHITE,
		RED,
		BLUE,
		YELLOW,
		GRAY,
		DUMMY_FF3F3F,
		GREEN,
		DUMMY_00FFEF,
		BLACK,
		MAX,
	};
	public FONT_COLOR enumFontColor = FONT_COLOR.WHITE;
	public bool isTextTypeNumber;

	public bool isFontSizeCommon = true;

	public static Color[] colorSystemCustom = {
		MakeColorByte(0xFF, 0xFF, 0xFF, 0xFF),
		MakeColorByte(0xFF, 0x00, 0x00, 0xFF),
		MakeColorByte(0x47, 0xf2, 0xee, 0xff),
		MakeColorByte(0xFF, 0xd8, 0x00, 0xFF),
		MakeColorByte(0x95, 0x95, 0x95, 0xFF),
		MakeColorByte(0xff, 0x3f, 0x3f, 0xFF),
		MakeColorByte(0x00, 0xff, 0x00, 0xFF),
		MakeColorByte(0x00, 0xff, 0xef, 0xff),
		MakeColorByte(0x00, 0x00, 0x00, 0xFF),
	};
	public static float fontSizeCommon = 20f;
	public static float fontSizeNumber = 18f;
	public static Color MakeColorByte(byte _r, byte _g, byte _b, byte _a)
	{
		return new Color((float)_r / 0xff, (float)_g / 0xff, (float)_b / 0xff, (float)_a / 0xff);
	}

	void Start()
	{
		this.HackTextColor();
	}

	public void HackTextColor()
	{
		Color max_new_color = GetColor(this.enumFontColor);

		SpriteText max_sprite_text = base.GetComponent<SpriteText>();
		if(max_sprite_text != null)
		{
			max_sprite_text.Color = max_new_color;

			if(this.isFontSizeCommon)
			{
				if(this.isTextTypeNumber)
				{
					max_sprite_text.SetCharacterSize(CommonMenuTextColor.fontSizeNumber);
				}
				else
				{
					max_sprite_text.SetCharacterSize(CommonMenuTextColor.fontSizeCommon);
				}
				if(Vector3.zero != base.transform.lossyScale)
				{
					base.transform.localScale = new Vector3(1f / base.transform.lossyScale.x, 1f / base.transform.lossyScale.y, 1f / base.transform.lossyScale.z);
				}
			}
			
			return;
		}

		//! hacky system font
		SystemText_Active2Script max_mask_system_text = base.GetComponent<SystemText_Active2Script>();
		if(max_mask_system_text != null)
		{
			max_mask_system_text.m_Color = max_new_color;
			max_mask_system_text.Text = max_mask_system_text.Text;
		}
	}
	public static Color GetColor(FONT_COLOR _enum_color)
	{
		return colorSystemCustom[(int)_enum_color];
	}
}
