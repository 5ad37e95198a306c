/*
 * Turns a packed colour into a flash action. It asks the stage to flash, and ExecuteImpl reports
 * done only once the stage's callback has set m_FlashEnd.
 */
using UnityEngine;

public class SkitActionFlash : SkitAction
{
	private float m_BeforeTime;
	private float m_AfterTime;
	private bool m_FlashEnd;
	private Color m_Color = Color.white;

	public SkitActionFlash (uint color, float beforeTime, float afterTime)
	{
		// The uint is read as RGBA, one byte each with red in the high byte; for example,
		// 0xFF000080 gives red 1.0, green 0, blue 0 and alpha 128/255 ≈ 0.5.
		m_Color = new Color (
			(float)((color & 0xff000000) >> 24) / 255f,
			(float)((color & 0x00ff0000) >> 16) / 255f,
			(float)((color & 0x0000ff00) >> 8) / 255f,
			(float)((color & 0x000000ff) >> 0) / 255f);
		m_BeforeTime = beforeTime;
		m_AfterTime = afterTime;
	}

	protected override void ExecuteFirst ()
	{
		// The flag is cleared before pushing, so a replayed flash waits for its own callback
		// again.
		m_FlashEnd = false;
		Stage.PushFlash (m_Color, m_BeforeTime, m_AfterTime, () => { m_FlashEnd = true; });
	}

	protected override bool ExecuteImpl ()
	{
		return m_FlashEnd;
	}
}
