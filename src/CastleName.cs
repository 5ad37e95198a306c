/*
 * Draws a castle's label: alliance and user names on a 256×64 font canvas, two background bars
 * sized to the wider name, a national flag, and icon meshes switched by user and alliance flags.
 * Awake registers one draw delegate per name line, and SetStatus fills m_drawInfo, which those
 * delegates read. In this class the canvas is rendered only from Start through initialize, so
 * names and colours set by SetStatus before Start are the ones drawn.
 */
using UnityEngine;

public class CastleName : MonoBehaviour {
	protected const int CANVAS_W = 256;
	protected const int CANVAS_H = 64;
	protected const float BG_HEIGHT = 24f;
	protected const float FONT_SIZE = 20f;

	public SharedSystemFontScript m_font = null;
	public GameObject m_fontSpr = null;

	public GameObject m_iconBan = null;
	public GameObject m_iconAlliance1 = null;
	public GameObject m_iconAlliance2 = null;
	public GameObject m_iconBeginner = null;
	public GameObject m_iconReader = null;
	public GameObject m_iconArena = null;

	public CastleNameParts m_bgAlliance = null;
	public CastleNameParts m_bgUser = null;

	public NationalFlag m_nationalFlag = null;

	protected enum TextUnit {
		ALLIANCE,
		USER_NAME,
		MAX,
	}
	protected TextDataUnit[] m_textUnit = null;

	protected bool m_isInitialized = false;

	/// <summary>
	/// The draw delegates read this object. Its defaults apply until SetStatus overwrites them, and
	/// both flags stay false until then, which gives white text.
	/// </summary>
	protected class DrawInfo {
		public int index = 0;
		public bool is_mine = false;
		public bool is_enemy = false;
		public string userName = "にゃらん";
		public string allianceName = "ねこだいすき同盟";
	}
	protected DrawInfo m_drawInfo = null;

	public void SetStatus(
		SIM_Field_User usr,
		SIM_Field_Alliance aln,
		int index
	) {
		m_drawInfo.index = index;

		m_drawInfo.userName = usr.name;
		m_drawInfo.allianceName = aln.name;

		float sizeAlliance1 = 0f;
		float sizeAlliance2 = 0f;
		float sizeY = 0f;
		SimpleSpriteSystemFont sf = m_font.GetFont();
		// Both names are measured in the font, and both bars get the larger width, so the alliance
		// bar and the user bar line up.
		sf.GetStringSize( m_drawInfo.allianceName, out sizeAlliance1, out sizeY );
		sf.GetStringSize( m_drawInfo.userName, out sizeAlliance2, out sizeY );
		if( sizeAlliance2 > sizeAlliance1 ) {
			sizeAlliance1 = sizeAlliance2;
		}
		m_bgAlliance.Set( sizeAlliance1 );
		m_bgUser.Set( sizeAlliance1 );

		m_nationalFlag.Initialize( aln.nation, false );

		// An attr of 1 or 2 marks the castle as the player's own; 3 and every other value mark it
		// as enemy. After SetStatus, exactly one of is_mine and is_enemy is true.
		switch( usr.attr ) {
		case 1:
		case 2:
			m_drawInfo.is_mine = true;
			m_drawInfo.is_enemy = false;
			break;
		case 3:
			m_drawInfo.is_mine = false;
			m_drawInfo.is_enemy = true;
			break;
		default:
			m_drawInfo.is_mine = false;
			m_drawInfo.is_enemy = true;
			break;
		}
		if( aln.is_slave != 0 ) {
			meshEnable( m_iconAlliance1, true );
			meshEnable( m_iconAlliance2, false );
		}
		else {
			meshEnable( m_iconAlliance1, false );
			meshEnable( m_iconAlliance2, true );
		}
		// Only one status icon is shown, chosen by priority: beginner first, then leader, then an
		// arena award grade above 0; otherwise all are hidden.
		if( usr.is_beginner != 0 ) {
			meshEnable( m_iconBan, false );
			meshEnable( m_iconBeginner, true );
			meshEnable( m_iconReader, false );
			meshEnable( m_iconArena, false );
		}
		else if( usr.is_leader != 0 ) {
			meshEnable( m_iconBan, false );
			meshEnable( m_iconBeginner, false );
			meshEnable( m_iconReader, true );
			meshEnable( m_iconArena, false );
		}
		else if( usr.arena_award_grade > 0 ) {
			meshEnable( m_iconBan, false );
			meshEnable( m_iconBeginner, false );
			meshEnable( m_iconReader, false );
			meshEnable( m_iconArena, true );
		}else{
			meshEnable( m_iconBan, false );
			meshEnable( m_iconBeginner, false );
			meshEnable( m_iconReader, false );
			meshEnable( m_iconArena, false );
		}
	}

	protected void drawDlgt_ALLIANCE( SimpleSpriteSystemFont sf, Vector2 pos )
	{
		// Text is centred at x 128, the middle of the 256-wide canvas; the alliance line sits at y
		// 12 and the user line at y 37. Own castles get a light blue tint, enemies a light red,
		// and anything else stays white.
		pos.x = 128f;
		pos.y = 12f;
		Color col = Color.white;
		if( m_drawInfo.is_mine ) {
			col = new Color( 190f/255f, 220f/255f, 255f/255f );
		}
		else if( m_drawInfo.is_enemy ) {
			col = new Color( 255f/255f, 200f/255f, 200f/255f );
		}
		sf.AddText( pos, m_drawInfo.allianceName, col, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FONT_SIZE );
	}

	protected void drawDlgt_USER_NAME( SimpleSpriteSystemFont sf, Vector2 pos )
	{
		pos.x = 128f;
		pos.y = 37f;
		Color col = Color.white;
		if( m_drawInfo.is_mine ) {
			col = new Color( 190f/255f, 220f/255f, 255f/255f );
		}
		else if( m_drawInfo.is_enemy ) {
			col = new Color( 255f/255f, 200f/255f, 200f/255f );
		}
		sf.AddText( pos, m_drawInfo.userName, col, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FONT_SIZE );
	}

	protected Vector2 nextPosDlgt()
	{
		return Vector2.zero;
	}

	protected void initialize()
	{
		m_font.DrawText();

		MeshRenderer meshRenderer = m_fontSpr.GetComponent<MeshRenderer>();
		m_font.ChangeMaterial( meshRenderer, false );

		SimpleSprite sprite = m_fontSpr.GetComponent<SimpleSprite>();
		m_font.ChangeSpriteSizeUVs( sprite, CANVAS_W, CANVAS_H );
	}

	/// <summary>
	/// Only the MeshRenderer is toggled, so the GameObject stays active; objects without a renderer
	/// are skipped.
	/// </summary>
	protected void meshEnable( GameObject obj, bool f ) {
		MeshRenderer mesh = obj.GetComponent<MeshRenderer>();
		if( mesh ) {
			mesh.enabled = f;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
		m_textUnit[(int)TextUnit.ALLIANCE] = new TextDataUnit( (int)TextUnit.ALLIANCE, drawDlgt_ALLIANCE, nextPosDlgt );
		m_textUnit[(int)TextUnit.USER_NAME] = new TextDataUnit( (int)TextUnit.USER_NAME, drawDlgt_USER_NAME, nextPosDlgt );

		m_font.Create( CANVAS_W, CANVAS_H );
		m_font.AddTextDataUnit( m_textUnit[(int)TextUnit.ALLIANCE] );
		m_font.AddTextDataUnit( m_textUnit[(int)TextUnit.USER_NAME] );

		m_drawInfo = new DrawInfo();
	}
	
	// Use this for initialization
	void Start ()
	{
		initialize();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
