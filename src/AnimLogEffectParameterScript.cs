/*
 * Shows one buff or debuff popup. Init picks an up or down frame for the stat icon, spells the
 * buff value with digit sprites, hides unused digit slots and plays the up or down sound. For
 * decreases, the attached animation's vertical offset is flipped and restarted, so the popup moves
 * the other way.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectParameterScript : MonoBehaviour {
    public PackedSprite		m_Type;
    public PackedSprite[]	m_Numbers;

    protected bool			m_Plus;
	
	protected AnimLogPropAnimationScript 	m_Anim;
	
	/// <summary>
	/// Init is expected to run before Start, as ParamEffect does right after instantiating. m_Plus
	/// starts false, so a Start that ran first would flip the offset even for an increase. Before
	/// Start, the m_Anim check makes Init's call a no-op.
	/// </summary>
	private void InvertY()
	{
		if(m_Anim && !m_Plus)
		{
			m_Anim.offset_y *= -1;
			m_Anim.Restart();
		}
	}
	
	private void Start()
	{
		m_Anim = GetComponent<AnimLogPropAnimationScript>();
		InvertY();
	}

	public void Init(AnimLogComponentsScript components, AnimLog.BufferData buff)
	{
        if ( (buff.m_Kind == Report.BTL_BUF_ACT_KIND.ADD) || (buff.m_Kind == Report.BTL_BUF_ACT_KIND.ICON_ADD))
        {
            m_Plus = true;
        }
        else
        {
            m_Plus = false;
            InvertY();
        }

		int typeAnim = 0;
        switch (buff.m_Type)
        {
            case Report.BTL_BUF_TYPE.ATTACK:
                if (m_Plus) typeAnim = 4;
                else       typeAnim = 0;
                break;
            case Report.BTL_BUF_TYPE.DEFENCE:
                if (m_Plus) typeAnim = 5;
                else       typeAnim = 1;
                break;
            case Report.BTL_BUF_TYPE.INTELLI:
                if (m_Plus) typeAnim = 6;
                else       typeAnim = 2;
                break;
            case Report.BTL_BUF_TYPE.SPEED:
                if (m_Plus) typeAnim = 7;
                else       typeAnim = 3;
                break;
        }

        // The sign is dropped because the sprite row shows direction. m_Val -1500 gives 1.5, the
        // string "1.5", and sprites 1, 10 (the dot) and 5.
        float add = System.Math.Abs(buff.m_Val) / 1000.0f;

        string addStr = add.ToString(System.Globalization.CultureInfo.InvariantCulture);
        m_Type.PlayAnim(0, typeAnim);
        m_Type.PauseAnim();

		int plusMinus = 0;
		if(m_Plus)
		{
			plusMinus = 1;
		}
		else
		{
			plusMinus = 0;
		}

        // Characters beyond the available digit sprites are not shown, and the second loop hides
        // the sprites left over.
        int count = System.Math.Min(addStr.Length, m_Numbers.Length);
        int c = 0;
        for (; c < count; c++)
        {
            int sprite = 0;
            if (addStr[c] == '.')
            {
                sprite = 10;
            }
            else
            {
                sprite = System.Convert.ToInt32(addStr[c].ToString());
            }
            m_Numbers[c].PlayAnim(plusMinus, sprite);
            m_Numbers[c].PauseAnim();
        }

        for (; c < m_Numbers.Length; c++)
        {
            m_Numbers[c].gameObject.SetActive(false);
        }

		if(m_Plus)
		{
			components.m_Properties.Sounds.m_SE_EffectUp.Play();
		}
		else
		{
			components.m_Properties.Sounds.m_SE_EffectDown.Play();
		}
	}
}
