/*
 * Shows one on-screen debug text sprite built on SpriteText, controlled through static methods
 * that reach the most recently awakened instance via m_instance. IsPrepared returns false as
 * written, so the text, position, color and size setters return before touching the sprite. Color
 * and size are still stored first, so the getters report the last value set. OnDestroy clears
 * m_instance, after which the static setters return at once.
 */
using UnityEngine;

public class DebugPrint : SpriteText
{
	protected static DebugPrint	m_instance;
	protected static int	PRINT_MESH_MAX = 100;

	protected int		m_usedNum;

	protected Mesh[]	m_meshes;
	protected Mesh		m_currentMesh;
	protected Mesh		m_oldMesh;

	protected Color		m_currentColor = Color.white;
	protected float		m_currentFontSize = 24.0f;

	#region public
	/// <summary>
	/// Calls are stripped at compile time unless LORMENIA_DEBUG is defined, so arguments are not even
	/// evaluated in other builds.
	/// </summary>
	[System.Diagnostics.Conditional("LORMENIA_DEBUG")]
	public static void SetText(string str){
		if(!IsPrepared()) return;
		m_instance.Text = str;
	}
	/// <summary>
	/// This overload has an empty body, so it has no effect even when LORMENIA_DEBUG is defined.
	/// </summary>
	[System.Diagnostics.Conditional("LORMENIA_DEBUG")]
	public static void SetText(string str, float xx, float yy){
	}

	[System.Diagnostics.Conditional("LORMENIA_DEBUG")]
	public static void SetPosition(Vector3 pos){
		if(!IsPrepared()) return;
		m_instance.transform.position = pos;
	}

	[System.Diagnostics.Conditional("LORMENIA_DEBUG")]
	public static void SetFontColor(Color col){
		if(m_instance == null) return;
		m_instance.m_currentColor = col;
		if(!IsPrepared()) return;
		m_instance.SetColor(col);
	}
	/// <summary>
	/// Reads m_instance without a null check, so it needs a live instance.
	/// </summary>
	public static Color GetFontColor(){
		return m_instance.m_currentColor;
	}

	[System.Diagnostics.Conditional("LORMENIA_DEBUG")]
	public static void SetFontSize(float sz){
		if(m_instance == null) return;
		m_instance.m_currentFontSize = sz;
		if(!IsPrepared()) return;
		m_instance.SetCharacterSize(sz);
	}
	public static float GetFontSize(){
		return m_instance.m_currentFontSize;
	}

	[System.Diagnostics.Conditional("LORMENIA_DEBUG")]
	public static void SetDefault(){
	}

	public static bool IsPrepared(){
		return false;
	}

	public static int Draw(){return 0;}
    #endregion

#region general
	/// <summary>
	/// Advances m_usedNum and makes that slot of m_meshes both the current mesh and the inherited
	/// mesh. Returns 1 and holds the count at PRINT_MESH_MAX once that value is reached, otherwise
	/// 0.
	/// </summary>
	protected int setNext(){
		int err = 0;
		if(++m_usedNum >= PRINT_MESH_MAX){
			m_usedNum = PRINT_MESH_MAX;
			err = 1;
		}
		m_currentMesh = m_meshes[m_usedNum];
		mesh = m_currentMesh;
		return err;
	}
    #endregion

    #region for MonoBehaviour
    protected override void Awake()
	{
		m_instance = this;
		base.Awake();
	}

	private void LateUpdate(){
	}

	public override void OnDestroy(){
		base.OnDestroy();
		m_instance = null;
	}
    #endregion
}
