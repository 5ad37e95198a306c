/*
 * Extends UIButton with a click sound fetched from SEManager, dimmed text when the button shows
 * its disabled state, and a one-shot tutorial arrow. Awake captures the label's starting color,
 * which SetState later dims or restores. SetTutorialArrow attaches an arrow and a value-changed
 * handler that removes both on the first tap.
 */
using UnityEngine;

public class CommonButton : UIButton
{
	public string m_SoundNameOnClick = "SE_00_SELECT";
	public	bool			m_TextColorDisabled = true;
	protected Color			m_DefaultTextColor;
	protected GameObject	m_TutorialArrow;

	protected override void Awake()
	{
		base.Awake();
		if( spriteText != null )
		{
			m_DefaultTextColor = spriteText.Color;
		}
	}

	public override void Start()
	{
		base.Start();
		// Outside play mode no SEManager lookup is made, so soundOnClick ends up null; a missing
		// or destroyed instance also tests false.
		GameObject se = Application.isPlaying ? SEManager.GetSEInstance( m_SoundNameOnClick ) : null;
		soundOnClick = se ? se.GetComponent<AudioSource>() : null;
	}

	public override void SetState(int index)
	{
		base.SetState(index);

		if( m_TextColorDisabled && spriteText != null )
		{
			if( index == 3 )	// disabled index
			{
				Color col = m_DefaultTextColor;
				// Multiplying scales alpha too: white (1,1,1,1) becomes (0.75,0.75,0.75,0.75), so
				// the next line puts alpha back to 1.
				col *= 0.75f;	// 暗めにして
				col.a = m_DefaultTextColor.a;	// alphaだけは元に戻しておく
				spriteText.SetColor( col );
			}
			else if( spriteText.Color != m_DefaultTextColor )
			{
				spriteText.Color = m_DefaultTextColor;
			}
		}
	}

	// チュートリアル用矢印を作る
	public void SetTutorialArrow()
	{
		// Returning early means repeated calls never stack arrows or register the handler twice.
		if( m_TutorialArrow != null )
		{
			return;
		}
		m_TutorialArrow	= Instantiate( ResourceManager.Load("SIM/UI/TutorialArrow" ) ) as GameObject;
		m_TutorialArrow.transform.parent = this.transform;

		// anchorごとに位置をセットする
		Vector2 anchor_pos = new Vector2();
		// Offsets are fractions of width and height from the anchor point; every case lands on the
		// horizontal centre, with y 0 for upper, 0.5 for middle and 1 for bottom anchors.
		switch( Anchor )
		{
		case	ANCHOR_METHOD.UPPER_LEFT :	// 上左
			anchor_pos = new Vector2( 0.5f, 0.0f );
			break;
		case	ANCHOR_METHOD.UPPER_CENTER :	// 上中央
			anchor_pos = new Vector2( 0.0f, 0.0f );
			break;
		case	ANCHOR_METHOD.UPPER_RIGHT :	// 上右
			anchor_pos = new Vector2( -0.5f, 0.0f );
			break;
		case	ANCHOR_METHOD.MIDDLE_LEFT :	// 左中央
			anchor_pos = new Vector2( 0.5f, 0.5f );
			break;
		case	ANCHOR_METHOD.MIDDLE_RIGHT :	// 右中央
			anchor_pos = new Vector2( -0.5f, 0.5f );
			break;
		case	ANCHOR_METHOD.BOTTOM_LEFT :	// 下左
			anchor_pos = new Vector2( 0.5f, 1.0f );
			break;
		case	ANCHOR_METHOD.BOTTOM_CENTER :	// 下中央
			anchor_pos = new Vector2( 0.0f, 1.0f );
			break;
		case	ANCHOR_METHOD.BOTTOM_RIGHT :	// 下右
			anchor_pos = new Vector2( -0.5f, 1.0f );
			break;
		case	ANCHOR_METHOD.TEXTURE_OFFSET :
		default :	// 中央
			anchor_pos = new Vector2( 0.0f, 0.5f );
			break;
		}
		Vector3 pos = new Vector3();
		// For UPPER_LEFT on a 100 by 40 button this gives (50, 0, -0.1).
		pos.x = anchor_pos.x * width;
		pos.y = anchor_pos.y * height;
		pos.z = -0.1f;
		m_TutorialArrow.transform.localPosition = pos;

		this.AddValueChangedDelegate( OnBtnTapped );
	}
	private void OnBtnTapped( IUIObject obj )
	{
		if( m_TutorialArrow != null )
		{
			GameObject.Destroy( m_TutorialArrow );
			m_TutorialArrow = null;
		}
		// Because the handler removes itself, a later SetTutorialArrow call registers it again.
		this.RemoveValueChangedDelegate( OnBtnTapped );
	}
}
