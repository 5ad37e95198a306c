/*
 * Draws a small overview map. Markers are placed by turning world coordinates into chip positions,
 * then scaling the 230496x153664 world down to a 300x200 map. SetStatus clears the old base and
 * tower markers, moves the now-position and castle markers, and creates one child per base and per
 * tower. New markers copy the map's current mesh visibility, and Visible toggles it for the whole
 * hierarchy.
 */
using UnityEngine;

public class SimpleMap : MonoBehaviour {
    protected const float WORLD_W = 230496.0f;
    protected const float WORLD_H = 153664.0f;
    protected const float MAP_W = 300.0f;
    protected const float MAP_H = 200.0f;

    public GameObject m_castle;
    public GameObject m_nowPos;
    public GameObject m_bases;
    public GameObject m_towers;
    public GameObject m_baseChild;
    public GameObject m_towerChild;

    void Awake () {
    }

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Only castle and base town types are drawn; other types are skipped. When several castles are
	/// listed, the last one sets the marker.
	/// </summary>
	public void SetStatus(SIM_SimpleMap smap ) {
        destroyChildren(m_bases);
        destroyChildren(m_towers);
        
        UpdateNowPos(smap.center_x, smap.center_y);

        for (int jj = 0; jj < smap.towns.Length; jj++) {
            SIM_SimpleMap.Town town = smap.towns[jj];
            switch (town.type) {
                case ServerWebAccessMain.TYPE_COMPLEX_CASTLE:		// 城
                    Vector3 cv = calcChipPos(town.lx, town.ly);
                    m_castle.transform.localPosition = calcMapPos(cv.x, cv.y, -0.1f);
                    break;
                case ServerWebAccessMain.TYPE_COMPLEX_BASE:		// 砦
                    instantiateChild(m_bases, m_baseChild, town.lx, town.ly, "base", jj);
                    break;
                default:
                    break;
            }
        }
        for (int jj = 0; jj < smap.towers.Length; jj++) {
            SIM_SimpleMap.Tower tower = smap.towers[jj];
            instantiateChild(m_towers, m_towerChild, tower.lx, tower.ly, "tower", jj);
        }
	}

    public void Visible(bool f) {
        MeshRenderer m = gameObject.GetComponent<MeshRenderer>();
        if (m) {
            m.enabled = f;
        }
        meshEnableChild(this.transform, f);

    }

    public void UpdateNowPos(int lx, int ly) {
        Vector3 chp = calcChipPos(lx, ly);
        m_nowPos.transform.localPosition = calcMapPos(chp.x, chp.y, -0.2f);
    }

    /// <summary>
    /// A linear scale. For example, chip x 115248 maps to 115248 × 300 / 230496 = 150, the middle
    /// of the map.
    /// </summary>
    protected Vector3 calcMapPos(float lx, float ly, float zz) {
        return new Vector3((float)lx * MAP_W / WORLD_W, (float)ly * MAP_H / WORLD_H, zz);
    }

    /// <summary>
    /// Shifts the chip position down 16 units before scaling, for every marker.
    /// </summary>
    protected Vector3 calcChipPos(int lx, int ly) {
        Vector3 chp = WorldCameraControl.calcChipPos(lx, ly);
        chp.y -= 16.0f;
        return chp;
    }

    /// <summary>
    /// GameObject.Destroy takes effect at the end of the frame, so the old children still exist
    /// while SetStatus adds the new ones.
    /// </summary>
    protected void destroyChildren(GameObject obj) {
        foreach(Transform child in obj.transform){
            GameObject.Destroy(child.gameObject);
        }
    }

    protected void instantiateChild(GameObject parent, GameObject prefab, int lx, int ly, string name, int num) {
        GameObject g = Instantiate(prefab) as GameObject;
        Vector3 cp = calcChipPos(lx, ly);
        
        g.transform.parent = parent.transform;
        g.transform.position = Vector3.zero;
        g.transform.localPosition=calcMapPos(cp.x, cp.y, 0.0f);
        g.transform.name = name + num.ToString();
        
        
        // A marker added while the map is hidden inherits the map's disabled renderer, so it stays
        // hidden until Visible(true).
        MeshRenderer m = this.gameObject.GetComponent<MeshRenderer>();
        if (m) {
            MeshRenderer m2 = g.GetComponent<MeshRenderer>();
            if (m2) {
                m2.enabled = m.enabled;
            }
        }
    }
    
    /// <summary>
    /// Recurses through every descendant, not only direct children.
    /// </summary>
    protected void meshEnableChild(Transform t, bool f) {
        foreach (Transform child in t) {
            MeshRenderer m = child.gameObject.GetComponent<MeshRenderer>();
            if (m) {
                m.enabled = f;
            }
            meshEnableChild(child,f);
        }
    }

}
