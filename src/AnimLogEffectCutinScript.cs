/*
 * Sets up one skill cut-in. Init parents the given image under the animation node, renders the
 * skill name into the name node's SimpleSpriteSystemFont, and plays a pair of side-specific clips
 * on the two nodes. The text calls run after InitializeTextSettings and between BeginDraw and
 * EndDraw.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectCutinScript : MonoBehaviour 
{

	public GameObject m_AnimationNode = null;
	public GameObject m_SkillNameNode = null;
	
	public void Init(GameObject image, string name, Report.BTL_SIDE_KIND side)
	{
		if( image != null )
		{
			//イメージデータ作成.
			image.transform.parent = m_AnimationNode.transform;
			// Resetting local position and scale after reparenting places the image at the
			// animation node's origin, at the node's scale. With a null image, only the text and
			// the animations are set up.
			image.transform.localPosition = Vector3.zero;
			image.transform.localScale = Vector3.one;
			image.SetActive( true );
		}

		//スキル名テキスト作成.
		SimpleSpriteSystemFont fontRenderer = m_SkillNameNode.GetComponent<SimpleSpriteSystemFont>();
		if( fontRenderer != null )
		{
			var fontSize = fontRenderer.m_FontSize;
			var wrappingWidth = fontRenderer.m_WrappingWidth;
			
			var textAreaSize = fontRenderer.m_TextAreaSize;
			
			Vector2 center = new Vector2( textAreaSize.x * 0.5f, textAreaSize.y * 0.5f );

			// The shadow is offset by a tenth of the font size on both axes, for example 4 units
			// at font size 40. The outline copies use fixed offsets of half a unit to one unit.
			Vector2 offset0 = new Vector2( fontSize * 0.1f, fontSize * 0.1f );
			Vector2 offset1 = new Vector2(  1.0f,  0.5f );
			Vector2 offset2 = new Vector2( -1.0f, -0.5f );
			Vector2 offset3 = new Vector2(  0.5f,  1.0f );
			Vector2 offset4 = new Vector2( -0.5f, -1.0f );
			Color colorShadow = new Color( 0.25f, 0.25f, 0.25f, 1.0f );
			Color colorOutline= new Color( 0.5f, 0.5f, 0.5f, 1.0f );
			Color colorRegular= Color.white;

			fontRenderer.InitializeTextSettings();

			fontRenderer.BeginDraw();

				fontRenderer.AddText( center + offset0, name, colorShadow,
									  FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, fontSize, wrappingWidth );

				fontRenderer.AddText( center + offset1, name, colorOutline,
									 FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, fontSize, wrappingWidth );
				fontRenderer.AddText( center + offset2, name, colorOutline,
									 FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, fontSize, wrappingWidth );
				fontRenderer.AddText( center + offset3, name, colorOutline,
									 FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, fontSize, wrappingWidth );
				fontRenderer.AddText( center + offset4, name, colorOutline,
									 FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, fontSize, wrappingWidth );

				// The white copy is added last, after the shadow and the four outline copies, and
				// all six are centred on the middle of the text area.
				fontRenderer.AddText( center, name, colorRegular,
									  FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, fontSize, wrappingWidth );

			fontRenderer.EndDraw();
		}

		//アニメーション節と分けないと録画できない.
		if( side == Report.BTL_SIDE_KIND.ATTACK )
		{
			// The attack side plays the _01 clips; any other side plays the _02 clips.
			m_AnimationNode.animation.Play( "skill_character_01" );	//画像.
			m_SkillNameNode.animation.Play( "skill_name_01" );		//名前.
		}
		else
		{
			m_AnimationNode.animation.Play( "skill_character_02" );	//画像.
			m_SkillNameNode.animation.Play( "skill_name_02" );		//名前.
		}
	}
}
