/*
 * Shows the logo for m_nextTime seconds, then fades to black over 0.2 s and loads the title 0.3 s
 * later. TapLogo starts the same fade early. The clock stops while an error dialog is open, and
 * m_nextSequence stops the fade from starting twice.
 */
using UnityEngine;

/// <summary>
/// ロゴコントロール
/// </summary>
public class LogoControl : MonoBehaviour
{
	public Camera	m_camera;
	protected float m_time;
	protected bool	m_nextSequence;
	public float 	m_nextTime 		= 2.0f;


	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
	}


	/// <summary>
	/// 開始
	/// </summary>
	void Start()
	{
		m_camera.orthographicSize = AppGlobal.GetStandardOrthographicSize();
		FadeManager.BlackIn(0.2f);
		m_time = 0;
		BGMManager.Stop();
	}
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		#region ポップアップ表示中は更新処理を停止する
		if(!ErrorDialog.IsOpen()){
			m_time += Time.deltaTime;
		}
		#endregion ポップアップ表示中は更新処理を停止する

		if(m_nextSequence){
			if(m_time > 0.3f){//フェードアウト
				SceneManager.LoadLevel("title");
			}
		}else{			
			if(m_time > m_nextTime){
				FadeManager.BlackOut(0.2f);
				m_nextSequence = true;
				m_time = 0;
			}
		}
	}
	/// <summary>
	/// Does nothing if the fade has already started or an error dialog is open.
	/// </summary>
	private void TapLogo(){
		if(m_nextSequence == true){
			return;
		}

		if(ErrorDialog.IsOpen()){
			return;
		}
		FadeManager.BlackOut(0.2f);
		m_nextSequence = true;
		m_time = 0;
	}

}
