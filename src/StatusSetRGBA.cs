using UnityEngine;

/// <summary>
/// ステータス[MonoBehaviour].
/// SpriteのRGBAを指定する
/// </summary>
public class StatusSetRGBA : MonoBehaviour
{
	/// <summary>
	/// 親クラス
	/// </summary>
	public SpriteBase	sp_base;

	/// <summary>
	/// Red
	/// </summary>
	public float		r;

	/// <summary>
	/// Green
	/// </summary>
	public float		g;

	/// <summary>
	/// Blue
	/// </summary>
	public float		b;

	/// <summary>
	/// alpha
	/// </summary>
	public float		a;

	/// <summary>
	/// 起動
	/// </summary>
	void Start()
	{
		// Without a sprite the fields are ignored.
		if(sp_base == null)
		{
			return;
		}

		// Components are 0 to 1 floats, applied once at start.
		sp_base.SetColor(new UnityEngine.Color(r, g, b, a));
	}
}
