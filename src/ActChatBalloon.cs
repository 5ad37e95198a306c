/*
 * Shows a chat balloon and its text for a fixed timed cycle, then hides it. Awake hides the
 * object. Open sets the text, zeroes the timer and shows the object. Update runs only while the
 * object is active and maps elapsed seconds to one alpha shared by balloon and text: 0.1 s
 * fade-in, 2 s hold, 0.2 s fade-out, then deactivation.
 */
using UnityEngine;

[AddComponentMenu( "Scripts/Act/Ui/ChatBalloon" )]
public class ActChatBalloon : MonoBehaviour
{

		[SerializeField]
		protected PackedSprite		spriteBalloon = null;
		[SerializeField]
		protected SpriteText		textMessage   = null;

		protected float	secondProgress;
		private const float	SECOND_FADE_IN   = 0.1f;
		private const float	SECOND_WAIT      = 2f;
		private const float	SECOND_FADE_OUT  = 0.2f;

		protected void Awake()
		{
				gameObject.SetActive(false);
		}

		protected void Update()
		{
				if ( secondProgress <= SECOND_FADE_IN)
				{
						SetAlpha( secondProgress / SECOND_FADE_IN );
				}
				else if ( secondProgress <= SECOND_FADE_IN + SECOND_WAIT)
				{
						SetAlpha( 1f );
				}
				else if ( secondProgress <= SECOND_FADE_IN + SECOND_WAIT + SECOND_FADE_OUT )
				{
						// Fade-out example: at 2.2 s the alpha is 1 - (2.2 - 0.1 - 2) / 0.2 = 0.5,
						// and the whole cycle lasts 2.3 s.
						SetAlpha( 1f - ( secondProgress - SECOND_FADE_IN - SECOND_WAIT) / SECOND_FADE_OUT );
				}
				else
				{
						SetAlpha( 1f );
						gameObject.SetActive( false );
				}
				// The timer advances after the alpha is applied, so the first frame after Open
				// draws at alpha 0.
				secondProgress += Time.deltaTime;
		}

		protected void SetAlpha( float _num_alpha )
		{
				// The text also takes the balloon's RGB, not just its alpha; the alpha is clamped
				// to 0..1 before both are set.
				Color color = spriteBalloon.color;
				color.a = Mathf.Clamp( _num_alpha, 0f, 1f );
				spriteBalloon.SetColor( color );
				textMessage.SetColor( color );
				textMessage.UpdateMesh();
		}

		public void SetScale( float _scale_x, float _scale_y )
		{
				gameObject.transform.localScale = new Vector3( _scale_x, _scale_y, 1f );
				textMessage.transform.localScale = new Vector3( _scale_x, _scale_y, 1f );
		}

		public void Open(string _message)
		{
				SetAlpha( 0f );
				textMessage.Text = _message;

				secondProgress = 0f;
				gameObject.SetActive( true );
		}
}
