/*
 * Moves the transform once at Start by the difference between the standard orthographic size and a
 * size scaled by the screen's width-to-height ratio. Each axis's offset is signed by the chosen
 * direction, and the x offset is dropped on devices whose aspect is below 1.5.
 */
using UnityEngine;

/// <summary>
/// iPad用の位置オフセットです。
/// スマートフォンとタブレットで似たような比率にしたいときに使います。
/// </summary>
[AddComponentMenu("")]
public class IPadPositionAdjuster : MonoBehaviour {

  public enum Direction {
    YSign = 0,
    Up,
    Down,
  }
	public Direction m_OffsetDirection;

	public enum DirectionX {
    None = 0,
    XSign = 1,
		Left = 2,
		Right = 3,
	}
	public DirectionX m_OffsetDirectionX;

	// Use this for initialization
	void Start () {
		Vector3		pos;

		pos = transform.position;

		float screenDefault = 320f;	// 表示の見た目を変えたいときはここを変える
		float screenUnit = 320f * AppGlobal.GetDeviceAspect();
	
		float dOrthoSize = AppGlobal.GetStandardOrthographicSize();
		// Standard size times width divided by height.
		float nOrthoSize = (AppGlobal.GetStandardOrthographicSize() * AppGlobal.GetScreenWidth()) / AppGlobal.GetScreenHeight();
		float dOrthoDiff = dOrthoSize - screenDefault;
		float nOrthoDiff = nOrthoSize - screenUnit;

    // Y
		float offset = dOrthoDiff - nOrthoDiff;
		switch (m_OffsetDirection) {
		default:
    case Direction.YSign:
			// Math.Sign returns 0 at y = 0, so an object on the axis is not moved.
			offset *= System.Math.Sign(pos.y);
			break;
		case Direction.Up:
			break;
		case Direction.Down:
			offset *= -1.0f;
			break;
		}

    // X
		float offsetX = dOrthoDiff - nOrthoDiff;
		switch (m_OffsetDirectionX) {
		default:
    case DirectionX.XSign:
			offsetX *= System.Math.Sign(pos.x);
			break;
    case DirectionX.None:
      offsetX = 0f;
      break;
		case DirectionX.Left:
			offsetX *= -1.0f;
			break;
		case DirectionX.Right:
			break;
		}


    // iPad Air用カリング
    float thresholdAspect = 1.5f;
    float deviceAspect = AppGlobal.GetDeviceAspect();
    // Applies whatever m_OffsetDirectionX is set to.
    if (deviceAspect < thresholdAspect) {
      offsetX = 0f;
    }

    pos.y += offset;
    pos.x += offsetX;

		transform.position = pos;

	}
}
