/*
 * Shows one award as a medal sprite: the award's type picks the animation, its grade picks the
 * second PlayAnim argument, and the sprite is paused at once.
 */
using UnityEngine;

public class ProfileMedalScript : MonoBehaviour
{
	public PackedSprite m_Medal;

	public SIM_Award m_Award = new SIM_Award();
	
	private int TypeFromID(int type)
	{
		// Unknown values fall back to 0, the same as type 1; type 4 gives 3 and type 9 gives 0.
		switch(type){
		case 1:		// 攻撃
		default:
			return 0;
		case 2:		// 防衛
			return 1;
		case 3:		// 文化
			return 2;
		case 4:		// 貿易
			return 3;
		case 5:		// 忍軍
			return 4;
		case 6:		// TOP1000
			return 5;
		case 7:		// ネームド
			return 6;
		case 8:		// ～年賞~
			return 7;
		}
	}
	
	private int FrameFromGrade(int grade)
	{
		switch(grade){
		case 1:		// 銅
		default:
			return 0;
		case 2:		// 銀
			return 1;
		case 3:		// 金
			return 2;
		case 4:		// 金(枠)
			return 3;
		}
	}

    public void Set(SIM_Award award)
    {
		if (award == null)
		{
			return;
		}
        m_Award = award;

		m_Medal.PlayAnim(TypeFromID(award.type), FrameFromGrade(award.grade));
		m_Medal.PauseAnim();
    }
}
