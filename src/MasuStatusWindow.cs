/*
 * Shows a status panel for one selected map cell. SetStatus resets the DrawInfo record and fills
 * it from the field, its owner and the two alliances. It also sets the button states, the flags
 * and the tutorial arrow, then calls m_sysFont.DrawText. Awake must run first: it creates
 * m_drawInfo and the arrow, and it hands ten draw delegates to m_sysFont. Those delegates read
 * only m_drawInfo, so the record must be filled before DrawText is called. While m_isShow is set,
 * Update rewrites the countdown text every frame for protected or ruin cells.
 */
using UnityEngine;
using System;

public class MasuStatusWindow : MonoBehaviour {
    /// <summary>
    /// Each value indexes both m_textUnit and m_sysFontAnchor, so the anchor array must hold one
    /// object per slot in this order. MAX is only the slot count, ten here, used to size
    /// m_textUnit.
    /// </summary>
    protected enum TextUnit : int{
        PROTECTION=0,
        LEVEL,
        LAND_NAME,
        COORDINATE,
        WOOD,
        STONE,
        IRON,
        USER_NAME,
        ALLIANCE,
        PARENT,
        MAX
    };
    /// <summary>
    /// One 512x512 canvas size is shared by Create (cast to int), ChangeSpriteSizeUVs and every
    /// SysFontAnchor.Draw call, so changing one value means changing all of them together.
    /// </summary>
    protected const float CANVAS_W = 512.0f;
    protected const float CANVAS_H = 512.0f;
    public SharedSystemFontScript m_sysFont;
    public GameObject m_sysFontSprite;
    /// <summary>
    /// Indexed by TextUnit in every draw delegate. Awake switches off each anchor's MeshRenderer,
    /// so anchors never render their own meshes.
    /// </summary>
    public GameObject[] m_sysFontAnchor;
    public GameObject m_iconProtection;
    public GameObject m_iconRuin;
    /// <summary>
    /// The SpriteText on this object is rewritten by Update. The PROTECTION delegate switches its
    /// mesh on only for protected or ruin cells.
    /// </summary>
    public GameObject	m_countTime;
    public UIButton m_detailButton;
    public UIButton m_attackButton;
    public UIButton m_closeButton;
    public UIButton m_coordButton;
    public UIButton m_plateAlliance;
    public UIButton m_plateAllianceParent;
    public UIButton m_plateName;
    public NationalFlag m_flagAlliance;
    public NationalFlag m_flagAllianceP;
    /// <summary>
    /// Built in Awake from a prefab and parented to the attack button. SetStatus shows it only when
    /// isTutorial is true.
    /// </summary>
    protected GameObject m_ttrlArrow = null;
    protected TextDataUnit[] m_textUnit;
    /// <summary>
    /// Created once in Awake, then reset and refilled by every SetStatus call.
    /// </summary>
    protected DrawInfo m_drawInfo;
    protected bool m_isShow=false;
    /// <summary>
    /// The last field passed to SetStatus. deleteBookmark compares its id; before the first
    /// SetStatus it is null and deleteBookmark does nothing.
    /// </summary>
    protected SIM_Field m_field;
    /// <summary>
    /// Holds a copy of everything the draw delegates print, so drawing never reads the server
    /// objects directly.
    /// </summary>
    protected class DrawInfo {
        public int x = 0;
        public int y = 0;
        public int level = 1;
        public int wood = 0;
        public int stone = 0;
        public int iron = 0;
        public int ruins_lev = 0;
        public string landName = String.Empty;
        public string userName = String.Empty;
        public string allianceName = String.Empty;
        public string masterAllianceName = String.Empty;
        /// <summary>
        /// Holds the end time fed to GetSecondsRemaining. A ruin sets it first, and a protection
        /// time overwrites it, so a protected ruin counts down the protection.
        /// </summary>
        public long countTime = 0;
        public bool isProtect = false;
        public bool isRuins = false;
        public bool isAllianceRuins = false;
        /// <summary>
        /// When false, the wood, stone and iron lines print "-" instead of numbers.
        /// </summary>
        public bool isResource = false;
        public DrawInfo() { }

        /// <summary>
        /// Needed because SetStatus sets isRuins, isAllianceRuins, isProtect and countTime only
        /// under conditions. Without this reset, a protected cell followed by a plain one would
        /// keep showing protection.
        /// </summary>
        public void Init(){
            this.x = 0;
            this.y = 0;
            this.level = 1;
            this.wood = 0;
            this.stone = 0;
            this.iron = 0;
            this.ruins_lev = 0;
            this.landName = String.Empty;
            this.userName = String.Empty;
            this.allianceName = String.Empty;
            this.masterAllianceName = String.Empty;
            this.countTime = 0;
            this.isProtect = false;
            this.isRuins = false;
            this.isAllianceRuins=false;
            this.isResource=false;
        }
    }
    
    public void Hide(){
        this.gameObject.SetActive(false);
        this.m_isShow=false;
    }

    /// <summary>
    /// On every show, hands the text sprite's MeshRenderer and SimpleSprite to m_sysFont with the
    /// 512x512 canvas size.
    /// </summary>
    public void Show() {
        this.gameObject.SetActive(true);
        this.m_isShow=true;
        MeshRenderer mr = m_sysFontSprite.GetComponent<MeshRenderer>();
        m_sysFont.ChangeMaterial(mr, true);
        
        SimpleSprite ss = m_sysFontSprite.GetComponent<SimpleSprite>();
        m_sysFont.ChangeSpriteSizeUVs(ss, CANVAS_W, CANVAS_H);
    }

    
    public bool IsShow(){
        return this.m_isShow;
    }
    

	public void SetPosition(Vector3 pos){
		this.transform.position = pos;
	}

    /// <summary>
    /// Sets the manager as the invoke target of all seven buttons. There is no null check, so every
    /// one of those button fields must be assigned.
    /// </summary>
    public void SetupInstance(MonoBehaviour manager) {
        setButtonInvoke(m_attackButton,manager);
        setButtonInvoke(m_closeButton, manager);
        setButtonInvoke(m_coordButton, manager);
        setButtonInvoke(m_detailButton, manager);
        setButtonInvoke(m_plateAlliance, manager);
        setButtonInvoke(m_plateAllianceParent, manager);
        setButtonInvoke(m_plateName, manager);
    }

    protected void setButtonInvoke(UIButton btn, MonoBehaviour manager) {
        btn.scriptWithMethodToInvoke = manager;
    }

    /// <summary>
    /// fld must not be null. usr, alliance and malliance may be null, which leaves that name empty
    /// and gives the flag nation 0. m_flagAlliance, m_flagAllianceP and m_ttrlArrow are used
    /// without null checks.
    /// </summary>
    public void SetStatus(SIM_Field fld, SIM_Field_User usr, SIM_Field_Alliance alliance, SIM_Field_Alliance malliance,bool isTutorial,bool isPreparation,bool isRegistered){
        this.m_field = fld;
		this.m_drawInfo.Init();

		m_drawInfo.x = fld.x;
		m_drawInfo.y = fld.y;
        m_drawInfo.level = fld.lev;
        // Starts as true; only cliffs and the BRIDE_KIND_DIRECTIONAL_R0 bridge subtype turn it off
        // below.
        m_drawInfo.isResource = true;
        // A positive ruins_lev marks a ruin. A nonzero ruins_al_flg adds the alliance-ruin flag,
        // which switches the label to its yellow form.
        if (fld.ruins_lev > 0){
            m_drawInfo.isRuins = true;
            if (fld.ruins_al_flg!=0){
                m_drawInfo.isAllianceRuins=true;
            }
            m_drawInfo.ruins_lev = fld.ruins_lev;
            m_drawInfo.countTime=fld.ruins_limit_tm;

        }
        // Checked after the ruin block on purpose. With a ruin limit of 500 and protection_tm 900,
        // countTime ends as 900 and both flags are true; the PROTECTION delegate tests isProtect
        // first, so the protection label wins.
        if (fld.protection_tm > 0) {
            m_drawInfo.isProtect = true;
            m_drawInfo.countTime = fld.protection_tm;
        }
        UIButton.CONTROL_STATE detail_control = UIButton.CONTROL_STATE.NORMAL;

        // Only the two user field types and user badland disable the detail button. Every other
        // type leaves it enabled.
        switch (fld.type){
        case ServerWebAccessMain.TYPE_USER_FIELD:
        case ServerWebAccessMain.TYPE_USER_FIELD_SP:
        case ServerWebAccessMain.TYPE_USER_BADLAND:
            detail_control = UIButton.CONTROL_STATE.DISABLED;
            break;
        case ServerWebAccessMain.TYPE_CLIFF:
            detail_control = UIButton.CONTROL_STATE.NORMAL;
            m_drawInfo.isResource=false;
            break;
        case ServerWebAccessMain.TYPE_BRIDE:
            detail_control = UIButton.CONTROL_STATE.NORMAL;
            if (fld.sub_type==ServerWebAccessMain.BRIDE_KIND_DIRECTIONAL_R0){
                m_drawInfo.isResource = false;
            }
            break;
        default:
            detail_control = UIButton.CONTROL_STATE.NORMAL;
            break;
        }
        // Preparation overrides the per-type result and disables the button for every field type.
        if (isPreparation) {
            detail_control = UIButton.CONTROL_STATE.DISABLED;
        }
        if (m_detailButton != null) {
            m_detailButton.SetControlState(detail_control);
        }
        
        UIButton.CONTROL_STATE coord_control = UIButton.CONTROL_STATE.NORMAL;
        if (fld.ruins_hint > 0) {
            coord_control = UIButton.CONTROL_STATE.NORMAL;
        } else {
            coord_control = UIButton.CONTROL_STATE.DISABLED;
        }
        if (isPreparation) {
            coord_control = UIButton.CONTROL_STATE.DISABLED;
        }


        // The attack button is disabled only during preparation.
        UIButton.CONTROL_STATE attack_control = UIButton.CONTROL_STATE.NORMAL;
        if ( isPreparation ) {
            attack_control = UIButton.CONTROL_STATE.DISABLED;
        }
        if (m_attackButton != null) {
            m_attackButton.SetControlState(attack_control);
        }
        
        // An unnamed field gets a generic name, looked up by type (and by sub_type for bridges)
        // together with its coordinates. TYPE_SPACE, unknown types and the starting value all
        // share the same table id.
        if (fld.name == string.Empty) {
            ushort mlt_id = 1433;
            switch (fld.type) {
                case ServerWebAccessMain.TYPE_SPACE:		// 空き地
                default:
                mlt_id = 1433;
                break;
            case ServerWebAccessMain.TYPE_ROCK:			// 岩
                mlt_id = 1434;
                break;
            case ServerWebAccessMain.TYPE_CLIFF:			// 崖
                mlt_id = 1436;
                break;
            case ServerWebAccessMain.TYPE_BRIDE:		// 橋
                // ツリーフォート旗坂 サブタイプ対応
                switch (fld.sub_type) {
                    case ServerWebAccessMain.BRIDE_KIND_DIRECTIONAL_R0:
                    default:	// 通常の橋
                        mlt_id = 1437;
                        break;
                    case ServerWebAccessMain.BRIDE_KIND_TREEFORT_BRIDGE:	// ツリーフォート橋
                        mlt_id = 1439;
                        break;
                    case ServerWebAccessMain.BRIDE_KIND_TREEFORT_BANNER:	// ツリーフォート旗坂
                        mlt_id = 1440;
                        break;
                    case ServerWebAccessMain.BRIDE_KIND_TROOP_ANTENNA:		// ツリーフォート兵舎
                        mlt_id = 1438;
                        break;
                    case ServerWebAccessMain.BRIDE_KIND_DIRECTIONAL_R1:	// 	大規模街道
                        mlt_id = 1441;
                        break;
                }
                break;
            case ServerWebAccessMain.TYPE_USER_BADLAND:	// 闇野
                mlt_id = 1442;
                break;
            }
            this.m_drawInfo.landName = AppGlobal.GetLandName(mlt_id, m_drawInfo.x, m_drawInfo.y);
        }else{
            this.m_drawInfo.landName = fld.name;
        }

        if (usr != null){
            this.m_drawInfo.userName = usr.name;
        }else{
            this.m_drawInfo.userName = string.Empty;
        }
        
        if (alliance != null){
            this.m_drawInfo.allianceName = alliance.name;
            m_flagAlliance.Initialize(alliance.nation, false);
        }else{
            this.m_drawInfo.allianceName = string.Empty;
            m_flagAlliance.Initialize(0, false);
        }
        if (malliance != null){
            this.m_drawInfo.masterAllianceName = malliance.name;
            m_flagAllianceP.Initialize(malliance.nation, false);
        }else{
            this.m_drawInfo.masterAllianceName = string.Empty;
            m_flagAllianceP.Initialize(0, false);
        }

        // Resource amounts come from the material table keyed by level and vari, not from fld.
        // They are stored even when isResource is false; the draw delegates then print "-".
        SIM_FieldMaterial.Item fldMat = AppGlobal.GetFieldMaterial(fld.lev, fld.vari);
        this.m_drawInfo.wood = fldMat.wood;
        this.m_drawInfo.stone = fldMat.stone;
        this.m_drawInfo.iron = fldMat.iron;
        if (isTutorial){
            m_ttrlArrow.SetActive(true);
        }else{
            m_ttrlArrow.SetActive(false);
        }
        
        // DrawText runs only after every DrawInfo field is set. SetRegistered comes last and
        // changes only the coord button's enabled flag.
        this.m_sysFont.DrawText();
        SetRegistered(isRegistered);
    }

    /// <summary>
    /// A registered field disables the coord button through controlIsEnabled. The Unity object test
    /// skips an unassigned or destroyed button.
    /// </summary>
    public void SetRegistered(bool isRegistered) {
        if (m_coordButton) {
            m_coordButton.controlIsEnabled = !isRegistered;
        }
    }

    /// <summary>
    /// Re-enables the coord button only when the removed id matches the field currently shown.
    /// Other ids are ignored.
    /// </summary>
    public void deleteBookmark(int fieldid) {
        if (m_field != null && m_field.id == fieldid) {
            SetRegistered(false);
        }
    }

    /// <summary>
    /// Objects without a MeshRenderer are left untouched.
    /// </summary>
    protected void meshEnable(GameObject obj, bool f){
        MeshRenderer m = obj.GetComponent<MeshRenderer>();
        if (m){
            m.enabled = f;
        }
    }


    /// <summary>
    /// The three branches are exclusive, checked in order: protection, then ruin, then neither. The
    /// protection icon, ruin icon and countdown mesh are switched to match, and all three are
    /// hidden in the last case.
    /// </summary>
    private void drawDlgt_PROTECTION(SimpleSpriteSystemFont sf, Vector2 pos){
        pos.x = 146.0f;
        pos.y = 56.0f;
        if ( this.m_drawInfo.isProtect){
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION], MLTable.GetString(1308), CANVAS_W, CANVAS_H);

            
            this.meshEnable(m_iconProtection, true);
            this.meshEnable(m_iconRuin, false);
            this.meshEnable(m_countTime, true);
        }else if( this.m_drawInfo.isRuins){
            if(m_drawInfo.isAllianceRuins){
                // With ruins_lev 3 the label is "LV.3" followed by a table string. Alliance ruins
                // use a different table string and are drawn in opaque yellow (1,1,0,1).
                SysFontAnchor.DrawColor(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION], "LV." + this.m_drawInfo.ruins_lev.ToString() + MLTable.GetString(1937), CANVAS_W, CANVAS_H,new Color(1.0f,1.0f,0.0f,1.0f));
            }else{
                SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION], "LV." + this.m_drawInfo.ruins_lev.ToString() + MLTable.GetString(1309), CANVAS_W, CANVAS_H);
            }

            this.meshEnable(m_iconProtection, false);
            this.meshEnable(m_iconRuin, true);
            this.meshEnable(m_countTime, true);

        }else{
            
	        this.meshEnable(m_iconProtection, false);
	        this.meshEnable(m_iconRuin, false);
            this.meshEnable(m_countTime, false);
        }
    }

    private void drawDlgt_LEVEL(SimpleSpriteSystemFont sf, Vector2 pos){
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.LEVEL], "LV." + this.m_drawInfo.level.ToString(), CANVAS_W, CANVAS_H);
    }

    private void drawDlgt_LAND_NAME(SimpleSpriteSystemFont sf, Vector2 pos){
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.LAND_NAME], this.m_drawInfo.landName, CANVAS_W, CANVAS_H);
    }

    /// <summary>
    /// Prints the cell coordinates and the straight-line distance from the map position of
    /// AppGlobal.fieldID, to two decimals. For example, with that position at (10,20) and the cell
    /// at (13,24), the difference is (3,4), so the text ends " (13,24) [5.00]".
    /// </summary>
    private void drawDlgt_COORDINATE(SimpleSpriteSystemFont sf, Vector2 pos){
        int fidm=AppGlobal.fieldID;
        Vector2 o=new Vector2((float)ServerUtility.MapFieldId2Lx(fidm),(float)ServerUtility.MapFieldId2Ly(fidm));
        Vector2 p=new Vector2((float)m_drawInfo.x,(float)m_drawInfo.y);
        float mag=(p-o).magnitude;
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.COORDINATE], 
                MLTable.GetString(1310)+
                " (" + this.m_drawInfo.x.ToString()+ ","+this.m_drawInfo.y.ToString() + ")" +
			" ["+mag.ToString("f2")+"]", CANVAS_W, CANVAS_H);
    }

    /// <summary>
    /// The wood, iron and stone delegates share this pattern: the number when isResource is true,
    /// "-" otherwise.
    /// </summary>
    private void drawDlgt_WOOD(SimpleSpriteSystemFont sf, Vector2 pos){
        string s = string.Empty;
        if(m_drawInfo.isResource){
            s = this.m_drawInfo.wood.ToString();
        }else{
            s = "-";
        }
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.WOOD], s, CANVAS_W, CANVAS_H);
    }
    private void drawDlgt_IRON(SimpleSpriteSystemFont sf, Vector2 pos){
        string s = string.Empty;
        if(m_drawInfo.isResource){
            s = this.m_drawInfo.iron.ToString();
        }else{
            s = "-";
        }
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.IRON], s, CANVAS_W, CANVAS_H);
    }
    private void drawDlgt_STONE(SimpleSpriteSystemFont sf, Vector2 pos){
        string s = string.Empty;
        if(m_drawInfo.isResource){
            s = this.m_drawInfo.stone.ToString();
        }else{
            s = "-";
        }
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.STONE], s, CANVAS_W, CANVAS_H);
    }

    /// <summary>
    /// An empty name skips the Draw call entirely. The same holds for the alliance and parent lines
    /// below.
    /// </summary>
    private void drawDlgt_USER_NAME(SimpleSpriteSystemFont sf, Vector2 pos){
        if ( this.m_drawInfo.userName != string.Empty){
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.USER_NAME], this.m_drawInfo.userName, CANVAS_W, CANVAS_H);
        }
    }
    private void drawDlgt_ALLIANCE(SimpleSpriteSystemFont sf, Vector2 pos){
        if ( this.m_drawInfo.allianceName != string.Empty){
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.ALLIANCE], this.m_drawInfo.allianceName, CANVAS_W, CANVAS_H);
        }
    }

    private void drawDlgt_PARENT(SimpleSpriteSystemFont sf, Vector2 pos){
        if ( this.m_drawInfo.masterAllianceName != string.Empty){
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PARENT], this.m_drawInfo.masterAllianceName, CANVAS_W, CANVAS_H);
        }
    }
    /// <summary>
    /// Returns zero for every unit, because placement comes from the anchor objects rather than a
    /// running position.
    /// </summary>
    private Vector2 nextPosDlgt(){
        return Vector2.zero;
    }

    /// <summary>
    /// Only the local z of the text sprite changes, to -0.3. x and y stay as placed in the scene.
    /// </summary>
    private void Awake(){
        Vector3 v = m_sysFontSprite.transform.localPosition;
        v.z = -0.3f;
        m_sysFontSprite.transform.localPosition = v;

        m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
        m_textUnit[(int)TextUnit.PROTECTION] = new TextDataUnit((int)TextUnit.PROTECTION, drawDlgt_PROTECTION, nextPosDlgt);
        m_textUnit[(int)TextUnit.LEVEL] = new TextDataUnit((int)TextUnit.LEVEL, drawDlgt_LEVEL, nextPosDlgt);
        m_textUnit[(int)TextUnit.LAND_NAME] = new TextDataUnit((int)TextUnit.LAND_NAME, drawDlgt_LAND_NAME, nextPosDlgt);
        m_textUnit[(int)TextUnit.COORDINATE] = new TextDataUnit((int)TextUnit.COORDINATE, drawDlgt_COORDINATE, nextPosDlgt);
        m_textUnit[(int)TextUnit.WOOD] = new TextDataUnit((int)TextUnit.WOOD, drawDlgt_WOOD, nextPosDlgt);
        m_textUnit[(int)TextUnit.IRON] = new TextDataUnit((int)TextUnit.IRON, drawDlgt_IRON, nextPosDlgt);
        m_textUnit[(int)TextUnit.STONE] = new TextDataUnit((int)TextUnit.STONE, drawDlgt_STONE, nextPosDlgt);
        m_textUnit[(int)TextUnit.USER_NAME] = new TextDataUnit((int)TextUnit.USER_NAME, drawDlgt_USER_NAME, nextPosDlgt);
	    m_textUnit[(int)TextUnit.ALLIANCE] = new TextDataUnit((int)TextUnit.ALLIANCE, drawDlgt_ALLIANCE, nextPosDlgt);
        m_textUnit[(int)TextUnit.PARENT] = new TextDataUnit((int)TextUnit.PARENT, drawDlgt_PARENT, nextPosDlgt);

        this.m_drawInfo = new DrawInfo();
        // Create must precede AddTextDataUnit. Units are added with IRON before STONE, unlike the
        // enum order; lookups use the enum index, so the slots are unaffected.
        m_sysFont.Create((int)CANVAS_W, (int)CANVAS_H);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.PROTECTION]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.LEVEL]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.LAND_NAME]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.COORDINATE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.WOOD]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.IRON]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.STONE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.USER_NAME]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.ALLIANCE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.PARENT]);

        foreach(GameObject g in m_sysFontAnchor){
            this.meshEnable(g, false);
        }
        // m_attackButton.gameObject is read before the null test, so an unassigned attack button
        // throws here. The arrow sits at the button's origin with local z -0.1.
        GameObject ngo = ResourceManager.Load("SIM/UI/TutorialArrow") as GameObject;
        m_ttrlArrow = Instantiate(ngo) as GameObject;
        
        GameObject parent = m_attackButton.gameObject;
        
        if (parent != null) {
            m_ttrlArrow.transform.parent = parent.transform;
            m_ttrlArrow.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
        }
    }
    
    /// <summary>
    /// Recomputes the remaining seconds from the stored end time every frame, so the countdown
    /// stays live without another SetStatus call.
    /// </summary>
    private void Update(){
        if(this.m_isShow){
            if(this.m_drawInfo.isProtect || this.m_drawInfo.isRuins){
                long secRem=ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.countTime);
                SpriteText sptx=this.m_countTime.GetComponent<SpriteText>();
                sptx.Text=ServerWebAccessMain.GetStringFromSecond(secRem);
                }
        }
    }
}
