/*
 * Turns a SIM_News snapshot into a bar of notification icons and a scrolling news ticker. Set
 * reads each category count into an array ordered like ICON and hides icons whose count is zero.
 * It lays out the visible icons left to right, wrapping into rows, and passes the info array to
 * SetNewsInformation. The board and world-board icons share one slot, as do the arena and
 * debris-arena icons, and the matching-board count is added into the alliance icon. The ticker
 * keeps a deep copy of its messages; each MoveNews call scrolls the text left and moves to the
 * next message once it has left the screen. LateUpdate switches the ruins icons' frames from flags
 * that Set stores.
 */
using System;
using UnityEngine;



[Serializable]
public class UINews{
	public enum ICON : int{
		WARNING = 0,	//	0:警告
		MAIL,			//	1:メール
		BOARD,			//	2:掲示板
		WORLD_BOARD,	//	3:ワールド情勢通知
		JOIN_BOARD,		//	4:加盟募集通知
		SUPPORT,		//	5:返報
		REPORT,			//	6:戦闘報告
		RUINS,			//	7:廃墟撤去交渉通達あり
		RUINS_ALLIANCE,	//	8:同盟廃墟撤去交渉通達あり
		ALLIANCE,		//	9:近隣連合戦争開催通知
		PRESENT,		//	10:プレゼント
		CHAT,			//	11:チャット返事
		ARENA,			//	12:アリーナチャレンジ
		DEB_ARENA,		//	13:残骸仕掛けてきた
		BBS_REQ,		//	14:マッチング掲示板通知
		MAX,
		/// <summary>
		/// GUILD and OPTION reuse the values of ALLIANCE (9) and SUPPORT (5), so they are aliases
		/// rather than slots of their own; MAX stays 15.
		/// </summary>
		GUILD = ALLIANCE,
		OPTION = SUPPORT,
	};

	/// <summary>
	/// Indexed directly by ICON values, so entries must follow enum order. Set reaches index 13
	/// (DEB_ARENA) but never reads index 14, because BBS_REQ is skipped.
	/// </summary>
	public UIButton[] m_Icons;	//	左からの位置はめんどそうなんで固定

	public bool m_ClearRuins;
	public bool m_ClearRuinsAlliance;

	public SystemFontRenderManager m_SFRManagerObject;
	public GameObject m_SystemFontUvPrefab;

	public Vector2 m_IconSpace = new Vector2(70.0f, -64.0f);
	public int m_IconLineNumber = 13;

	public GameObject m_BarInfoObject;
	public GameObject m_NewsIconsObject;
	
	

//----------------------------------------------------------

	public void Set( SIM_News news ){
		// Order must match the ICON values, since every later lookup is icon_set[(int)ICON.X].
		int[] icon_set = new int[]{
			news.enemy ,
			news.mail ,
			news.bbs ,
			news.world_bbs ,
			news.join_bbs ,
			news.support ,
			news.report ,
			news.ruins ,
			news.ruins_alliance ,
			news.alliance ,
			news.present ,
			news.chat ,
			news.arena ,
			news.debris_arena ,
			news.bbs_req ,
		};
		// Layout cursor: x grows by m_IconSpace.x per icon and wraps to 0 once it passes
		// (m_IconSpace.x * m_IconLineNumber) - half a space. With 70 and 13 the limit is 875, so
		// the 13th icon pushes x to 910 and the next row starts 64 lower.
		Vector3 now_pos = Vector3.zero;

		// マッチング掲示板通知を連合戦の表示にくっつける
		if ( icon_set[(int)ICON.BBS_REQ] >= 0 ) {	// マッチング掲示板
			// 連合戦
			if ( icon_set[(int)ICON.ALLIANCE] >= 0 ) {
				icon_set[(int)ICON.ALLIANCE] = icon_set[(int)ICON.BBS_REQ] + icon_set[(int)ICON.ALLIANCE];
			} else {
				icon_set[(int)ICON.ALLIANCE] = icon_set[(int)ICON.BBS_REQ];
			}
		} else {
			if ( icon_set[(int)ICON.ALLIANCE] < 0 ) {
				icon_set[(int)ICON.ALLIANCE] = 0;
			}
		}

		for ( int i = 0 ; i < (int)ICON.MAX ; i++ ) {

			// The world-board icon takes the board's slot, so there is no gap between them.
			// Visibility is decided from news.bbs and news.world_bbs, but the number shown comes
			// from icon_set.
			if ( i == (int)ICON.BOARD ) {
				// リスト取ったのがワールドならば、リスト取って黄色アイコンを付ける
				// 同時に来たら、緑アイコンを優先
				int id = -1;
				if ( news.bbs != 0 ) {
					id = (int)ICON.BOARD;
					SetHide( m_Icons[(int)ICON.WORLD_BOARD],true );
				} else if ( news.world_bbs != 0 ) {
					id = (int)ICON.WORLD_BOARD;
					SetHide( m_Icons[(int)ICON.BOARD],true );
				} else {
					SetHide( m_Icons[(int)ICON.BOARD],true );
					SetHide( m_Icons[(int)ICON.WORLD_BOARD],true );
					continue;
				}
				if ( id >= 0 ) {
					UIButton icon = m_Icons[id];
					SetHide( icon, false );
					icon.transform.localPosition = now_pos;
					SpriteText sp = icon.gameObject.GetComponentInChildren<SpriteText>();
					if ( sp != null ) {
						sp.Text = icon_set[id].ToString();
					}
					now_pos.x += m_IconSpace.x;
					if ( now_pos.x > (m_IconSpace.x * m_IconLineNumber) - m_IconSpace.x * 0.5f ) {
						now_pos.x = 0.0f;
						now_pos.y += m_IconSpace.y;
					}
				}
			} else if ( i == (int)ICON.WORLD_BOARD ) {
				continue;
			} else if ( i == (int)ICON.ARENA ) {
				// デブリアリーナリストならば、アリーナリストアイコンは出さない
				int id = -1;
				if ( news.debris_arena != 0 ) {
					id = (int)ICON.DEB_ARENA;
					SetHide( m_Icons[(int)ICON.ARENA],true );
				} else if ( news.arena != 0 ) {
					id = (int)ICON.ARENA;
					SetHide( m_Icons[(int)ICON.DEB_ARENA],true );
				} else {
					SetHide( m_Icons[(int)ICON.ARENA],true );
					SetHide( m_Icons[(int)ICON.DEB_ARENA],true );
					continue;
				}
				if ( id >= 0 ) {
					UIButton icon = m_Icons[id];
					SetHide( icon, false );
					icon.transform.localPosition = now_pos;
					SpriteText sp = icon.gameObject.GetComponentInChildren<SpriteText>();
					if ( sp != null ) {
						sp.Text = icon_set[id].ToString();
					}
					now_pos.x += m_IconSpace.x;
					if ( now_pos.x > (m_IconSpace.x * m_IconLineNumber) - m_IconSpace.x * 0.5f ) {
						now_pos.x = 0.0f;
						now_pos.y += m_IconSpace.y;
					}
				}
			} else if ((int)ICON.DEB_ARENA == i) {
				continue;
			}else if ((int)ICON.BBS_REQ == i) {
				continue;
			} else {
			
				UIButton icon = m_Icons[i];
				// Only an exact zero hides the icon; any other value, including a negative one, is
				// shown as text.
				if ( icon_set[i] == 0 ) {
					SetHide( icon, true );
					continue;
				} else {
					SetHide( icon, false );
				}

				icon.transform.localPosition = now_pos;

				SpriteText sp = icon.gameObject.GetComponentInChildren<SpriteText>();
				if ( sp != null ) {
					sp.Text = icon_set[i].ToString();
				}

				now_pos.x += m_IconSpace.x;
				if ( now_pos.x > (m_IconSpace.x * m_IconLineNumber) - m_IconSpace.x * 0.5f ) {
					now_pos.x = 0.0f;
					now_pos.y += m_IconSpace.y;
				}
			}
		}

		// LateUpdate reads these flags every frame to pick the ruins icons' frames.
		m_ClearRuins = (news.is_clear_ruins!=0) ? (true) : (false);
		m_ClearRuinsAlliance = (news.is_clear_ruins_alliance!=0) ? (true) : (false);

		// An empty info array or a null first entry clears the bar.
		if( (news.info!=null) && (news.info.Length>0) && (news.info[0]!=null) ){
			SetNewsInformation(news.info);
		}
		else{
			SetNewsInformation(null);
		}
		

	}

	/// <summary>
	/// Advances the cursor with the same wrap rule that Set uses inline.
	/// </summary>
	private void NextPos(ref Vector3 now_pos){

		now_pos.x += m_IconSpace.x;
		if ( now_pos.x > (m_IconSpace.x * m_IconLineNumber) - m_IconSpace.x * 0.5f ) {
			now_pos.x = 0.0f;
			now_pos.y += m_IconSpace.y;
		}			
	}


	/// <summary>
	/// Repositions icons from the active state of children found by name, without changing any
	/// counts. Each name must exist under m_NewsIconsObject, because the FindChild result is
	/// dereferenced. Each pair takes a single slot, as in Set.
	/// </summary>
	public void SetPosOnly(){

		Vector3 now_pos = Vector3.zero;
		
		if( m_NewsIconsObject.transform.FindChild("InfoIconWarning").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconWarning").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconMail").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconMail").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconBoard").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconBoard").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}
		else if( m_NewsIconsObject.transform.FindChild("InfoIconBoard_World").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconBoard_World").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconBoard_Join").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconBoard_Join").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconSupport").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconSupport").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconReport").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconReport").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconRuins").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconRuins").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}
		if( m_NewsIconsObject.transform.FindChild("InfoIconRuinsAlliance").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconRuinsAlliance").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}	

		if( m_NewsIconsObject.transform.FindChild("InfoIconAlliance").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconAlliance").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconPresent").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconPresent").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconChat").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconChat").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		if( m_NewsIconsObject.transform.FindChild("InfoIconDebArena").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconDebArena").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}else if( m_NewsIconsObject.transform.FindChild("InfoIconArena").gameObject.activeSelf ){
			m_NewsIconsObject.transform.FindChild("InfoIconArena").transform.localPosition = now_pos;
			NextPos(ref now_pos);
		}

		return;
	}

	/// <summary>
	/// Passes the inverse of hide as the active flag to AppUtil.ForceSetActiveRecursively.
	/// </summary>
	public void SetHide( UIButton button, bool hide = true ) {
		AppUtil.ForceSetActiveRecursively( button.gameObject, (hide == false) ? (true) : (false) );

	}

	/// <summary>
	/// Destroys the ticker text and drops the stored messages; m_Id keeps its last value.
	/// </summary>
	public void OnDestroy(){
		DeleteNews();
		m_NewsInfoData = null;
	}

	/// <summary>
	/// Frame 1 marks a pending clear and frame 0 marks none. Inactive icons are left untouched.
	/// </summary>
	public void LateUpdate () {
		UIButton icon;

		icon = m_Icons[(int)ICON.RUINS];
		if( icon.gameObject.activeSelf ){
			icon.SetCurFrame( (m_ClearRuins==true) ? (1) : (0) );
		}
		icon = m_Icons[(int)ICON.RUINS_ALLIANCE];
		if( icon.gameObject.activeSelf ){
			icon.SetCurFrame( (m_ClearRuinsAlliance==true) ? (1) : (0) );
		}

	}

	// 情報流し
	private long m_Id = -1;
	/// <summary>
	/// Deep copy of the last array accepted by SetNewsInformation; later arrays are compared
	/// against it by id.
	/// </summary>
	private SIM_News.Info[] m_NewsInfoData = null;
	/// <summary>
	/// Index into m_NewsInfoData of the message currently shown.
	/// </summary>
	private int m_DisplayNo = 0;
	/// <summary>
	/// Scroll speed in world units per second. It is multiplied by Time.deltaTime, so at 60 fps one
	/// call moves the text about 1.6 units.
	/// </summary>
	private const float INFORMATION_MOVE_SECOND =96.0f;
	/// <summary>
	/// World x where each message starts. Its negative is the point the text's right end must pass
	/// before the next message begins.
	/// </summary>
	private const float SCREEN_EDGE_X = 568.8889f;
	private GameObject m_NewsText = null;

	/// <summary>
	/// Null clears everything. An array with the same length and the same ids in order returns
	/// early, so the current scroll continues: [5,7] after [5,7] does nothing, while [7,5] restarts
	/// at index 0. A non-null array must hold at least one entry, because entry 0 is shown at once.
	/// </summary>
	public void SetNewsInformation( SIM_News.Info[] info ){

		if( info==null ){
			DeleteNews();
			m_NewsInfoData = null;
			m_Id = -1;
			return;
		}

		if( m_NewsInfoData!=null ){
			if(info.Length==m_NewsInfoData.Length){
				bool is_same = true;	// 同じと仮定
				for( int i=0; i<info.Length; ++i ){
					if(info[i].id!=m_NewsInfoData[i].id){
						is_same = false;
						break;	// 違うので抜ける
					}
				}
				if(is_same)return;
			}
			m_NewsInfoData=null;
		}

		m_NewsInfoData = new SIM_News.Info[info.Length];
		for( int i=0; i<info.Length; ++i ){
			m_NewsInfoData[i] = info[i].Clone() as SIM_News.Info;//	ディープコピー
		}
		m_DisplayNo=0;
		SetNews(m_NewsInfoData[m_DisplayNo]);

	}

	/// <summary>
	/// Also skips when the id equals the one on screen, which can keep the current text when a new
	/// list starts with the same id.
	/// </summary>
	public void SetNews(SIM_News.Info info){
		// 同じのが来たら切る
		if( info.id == m_Id )return;
		m_Id = info.id;
		string text = info.message;

		if( m_NewsText != null ){
			DeleteNews();
		}

		// Clearing the list before AddText leaves the new message as the only string the manager
		// holds when RenderString runs.
		m_SFRManagerObject.ClearStringList();
		m_NewsText = UnityEngine.Object.Instantiate(m_SystemFontUvPrefab) as GameObject;
		SimpleSpriteSystemFontUV sssfUV = m_NewsText.GetComponent<SimpleSpriteSystemFontUV>();
		sssfUV.Set( text, new Vector2(0,0) );
		sssfUV.m_FontSize = 20.0f;
		m_SFRManagerObject.AddText( sssfUV );
		
		SimpleSprite sp = m_NewsText.GetComponent<SimpleSprite>();
		sp.Anchor = SimpleSprite.ANCHOR_METHOD.UPPER_LEFT;

		m_NewsText.transform.parent = m_BarInfoObject.transform;
		Vector3 pos = new Vector3(0.0f, -70.0f, -0.1f);
		m_NewsText.transform.localPosition = pos;
		// The local placement sets y and z under the bar, and then only the world x is moved to
		// the right edge.
		pos = m_NewsText.transform.position;
		pos.x = SCREEN_EDGE_X;
		m_NewsText.transform.position = pos;

		m_SFRManagerObject.RenderString();
		return;
	}

	public void DeleteNews(){
		if( m_NewsText != null ){
			UnityEngine.Object.Destroy( m_NewsText );
			m_NewsText = null;
		}
	}

	/// <summary>
	/// Does nothing until SetNews has created text.
	/// </summary>
	public void MoveNews(){
		if( m_NewsText == null )return;//早期リターン

		Vector3 pos = m_NewsText.transform.position;
		pos.x -= INFORMATION_MOVE_SECOND * Time.deltaTime;
		m_NewsText.transform.position = pos;

		SimpleSprite sp = m_NewsText.GetComponent<SimpleSprite>();
		if( (pos.x + sp.width) < -SCREEN_EDGE_X ){
			// With two or more messages, the index wraps: with 3 messages, index 2 is followed by
			// 0. A single message is moved back to the right edge and scrolls again.
			if( m_NewsInfoData.Length >= 2){
				++m_DisplayNo;
				if( m_DisplayNo >= m_NewsInfoData.Length ){
					m_DisplayNo = 0;
				}
				// Cleared so that SetNews does not skip the next entry when its id equals the one
				// just shown.
				m_Id = -1;
				SetNews(m_NewsInfoData[m_DisplayNo]);
			}
			else{
				pos.x = SCREEN_EDGE_X;
				m_NewsText.transform.position = pos;
			}
		}
	}
}
