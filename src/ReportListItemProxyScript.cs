/*
 * Builds a report list row's body after a delay: enabling the item starts a frame counter, a later
 * Update instantiates the body prefab under the item's list container and hands it the report data
 * and tap callbacks, and disabling the item destroys the body again. Creating and destroying the
 * body both rescan the container so its element count stays current.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ReportListItemProxyScript : MonoBehaviour {
	public GameObject   m_PrefabBody;

	/* ======================================================== *
	 * 基本プロパティ
	 * ======================================================== */
	
	// 画面タップ callback
	public ReportListItemScript.Callback m_TapLocation;
	public ReportListItemScript.Callback m_TapReport;
	public ReportListItemScript.Callback m_TapSearch;
	
	public ReportDataAdapter	m_SimReport;
	public ReportApplicationScript.MODE	m_Mode;

	/* ======================================================== *
	 * 内部状態
	 * ======================================================== */
	
	protected GameObject m_InstanceBody = null;
	/// <summary>
	/// Frame counter: -1 means idle, and a positive value means counting toward body creation.
	/// </summary>
	protected int		 m_EnableCt = -1;
	
	
	public void OnEnable()
	{
		m_EnableCt = 1;
	}
	
	public void OnDisable()
	{
		m_EnableCt = -1;
		DestroyBody();
	}
	
	
	//コンポーネント全体を管理
	void Update()
	{
		//セットアップ
		if(m_EnableCt > 0){
			// Enabling sets 1, then Updates raise it to 2, 3 and 4, so the body is built on the
			// third Update after OnEnable.
			m_EnableCt++;
			//一定以上カウントが経ったらbodyを生成
			if(m_EnableCt > 3){
				m_EnableCt = -1;
				CreateBody();
				//中身が入ってから、クリッピングの計算を再度行う
				var own_header_script = this.GetComponent<UIListItemContainer>();
				if(own_header_script.Clipped){
					// Reassigning the same rect makes the container recompute clipping now that
					// the body's children exist.
					own_header_script.ClippingRect = own_header_script.ClippingRect;
				}
				}//if
			}//if
		}//Update
		
		
		// 本体を生成する
		public void CreateBody()
	{
		if( null == m_SimReport ) {
			return;
		}

		// A body that already exists is kept, so repeated calls build only one.
		if(null != m_InstanceBody){
			return; // 作成済み
		}//if
		
		// 親オブジェクトに対する、listitemcontainerを取得する
		UIListItemContainer	own_container = this.GetComponent<UIListItemContainer>();
		if( null == own_container ) {
			return; // 親エレメントがいないので、中止
		}
		
		//listItmeからインスタンスを生成し、listItemの位置を補正する
		m_InstanceBody = Instantiate(m_PrefabBody) as GameObject;
		m_InstanceBody.SetActive(true);
		m_InstanceBody.transform.parent = own_container.transform;
		m_InstanceBody.transform.localPosition = Vector3.zero;
		
		ReportListItemScript body_script = m_InstanceBody.GetComponentInChildren<ReportListItemScript>();
		body_script.Set( m_SimReport, m_TapReport, m_TapLocation, m_TapSearch, m_Mode );
		
		// 要素数を更新
		if(UIManager.Exists()){
			own_container.ScanChildren();
		}
		
	}
	
	// 本体を破棄する
	public void DestroyBody()
	{
		if(null == m_InstanceBody){
			return; // 存在しない
		}
		Destroy(m_InstanceBody);
		m_InstanceBody = null;
		
		//親のスペースを開ける
		if(UIManager.Exists()){
			// コンテナを取得する
			UIListItemContainer own_container = this.GetComponent<UIListItemContainer>();
			if(null != own_container ){
				// 要素数を更新
				own_container.ScanChildren();
			}
		}
	}
}
