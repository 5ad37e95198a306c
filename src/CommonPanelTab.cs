/*
 * In play mode, takes its click sound from SEManager by m_SoundNameOnClick; when
 * m_TextColorDisabled is set, dims the label to 75% of the colour captured in Awake for state 2
 * and restores that colour for any other state.
 */
using UnityEngine;

public class CommonPanelTab : UIPanelTab
{
	public string m_SoundNameOnClick = "SE_00_SELECT";
	
	protected Color m_DefaultTextColor = new Color();
	public bool m_TextColorDisabled = true;

	protected override void Awake()
	{
		base.Awake();

		// store the default color;
		if (spriteText != null)
			m_DefaultTextColor = spriteText.Color;
	}

	public override void Start()
	{
		base.Start();

		GameObject seObject = Application.isPlaying ? SEManager.GetSEInstance(m_SoundNameOnClick) : null;
		soundToPlay = seObject ? seObject.GetComponent<AudioSource>() : null;
	}

	public override void SetState( int index )
	{
		base.SetState(index);
		
		if (m_TextColorDisabled && spriteText != null)
		{
			if (index == 2)
			{
				Color SetColor = m_DefaultTextColor;
				// Multiplying a Color scales all four channels, so (0.8, 0.4, 0.2, 1) becomes
				// (0.6, 0.3, 0.15, 0.75); the next line puts alpha back so only brightness drops.
				SetColor *= 0.75f;
				SetColor.a = m_DefaultTextColor.a;
				spriteText.SetColor(SetColor);
			}
			else
			{
				if (spriteText.Color != m_DefaultTextColor) spriteText.Color = m_DefaultTextColor;
			}
		}
	}
}
