/*
 * Lays out a resizable window from a three-by-three grid of sprites: four fixed corners, four
 * edges that stretch, and a center. Awake records each part's starting local position and measures
 * the corner and edge sprites to get the smallest size and the step by which each axis grows.
 * CreateWindow puts every part back at its recorded position, then stretches the edges, moves the
 * far-side parts outward, and re-centers the result through the adjustment object. Start builds
 * the window only if CreateWindow has not already run, and Size then holds the built dimensions.
 */
using UnityEngine;
using System.Collections.Generic;

public class NinePartsWindow : MonoBehaviour
{
	public bool m_IsBgPlate = false;

	public GameObject m_AdjustmentObject;
	public GameObject m_AdjustmentBgScaleObject;
	public GameObject m_BgPlate;

	public bool m_WindowOpenSE = false;

	public Vector2 m_WindowSize = new Vector2(368f, 220f);

	/// <summary>
	/// Indexed by WINDOW_PARTS_KIND. A slot may be empty where a loop checks for null, but Awake
	/// reads the sprite size of UL, UR, DL, UC and CL without a check.
	/// </summary>
	public GameObject[] m_WindowParts = new GameObject[(int)WINDOW_PARTS_KIND.WPK_MAX];
	Vector3[] m_WindowPartsLocalPosition = new Vector3[(int)WINDOW_PARTS_KIND.WPK_MAX];

	/// <summary>
	/// Corners only: UL plus UR width by UL plus DL height.
	/// </summary>
	protected Vector2 m_SmallestSize;
	protected Vector2 m_RealSize;
	public Vector2 Size {
		get{return m_RealSize;}
	}

	/// <summary>
	/// Width of one UC tile, which is the step the window width grows by, so widths are rounded up
	/// to whole tiles.
	/// </summary>
	protected float m_WidthGreaterSize;
	protected float m_HeightGreaterSize;
 
//---プライベート変数----------//
	Vector3 m_FirstPosition;
	public Vector3 FirstPosition {
		get{return m_FirstPosition;}
	}
	
	Vector3 m_BgPlateLocalPosition;

	bool m_IsCreated = false;
	//----------------------------//
	public bool IsCreated { get { return m_IsCreated; } }

	enum WINDOW_PARTS_KIND{
		WPK_UL,
		WPK_UC,
		WPK_UR,
		WPK_CL,
		WPK_CC,
		WPK_CR,
		WPK_DL,
		WPK_DC,
		WPK_DR,
		WPK_MAX,
	}

	void Awake(){
		m_FirstPosition = transform.position;

		for(int i=0;i<(int)WINDOW_PARTS_KIND.WPK_MAX;i++){
			// These recorded positions let CreateWindow undo earlier shifts, so calling it again
			// does not add offsets on top of old ones.
			if(m_WindowParts[i])
				m_WindowPartsLocalPosition[i] = m_WindowParts[i].transform.localPosition;
		}

		if(m_BgPlate){
			m_BgPlateLocalPosition = m_BgPlate.transform.localPosition;
			m_BgPlate.GetComponent<UIButton>().width = 1280;
		}

		//ウィンドウの初期サイズ作成
		m_SmallestSize.x = m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UL].GetComponent<PackedSprite>().width + m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UR].GetComponent<PackedSprite>().width;
		m_SmallestSize.y = m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UL].GetComponent<PackedSprite>().height + m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DL].GetComponent<PackedSprite>().height;

		m_WidthGreaterSize = m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC].GetComponent<PackedSprite>().width;
		m_HeightGreaterSize = m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL].GetComponent<PackedSprite>().height;
	}
	
	// Use this for initialization
	protected virtual void Start(){
		if(!m_IsCreated){
			CreateWindow(m_WindowSize.x,m_WindowSize.y);
		}
	}
	
	// Update is called once per frame
	void Update(){
	}
	
	public void CreateWindow(){
		CreateWindow(m_WindowSize.x,m_WindowSize.y);
	}

	void PlaceSpriteX(GameObject obj,int numObj){
		// The scale is the tile count plus a small overlap, and the small offset hides seams. The
		// offset adds to the position, so it stays correct only because CreateWindow resets
		// positions first.
		obj.transform.localScale = new Vector3(numObj + 0.005f,1,1);
		obj.transform.localPosition += new Vector3(- 0.05f, 0,0);
	}

	void PlaceSpriteY(GameObject obj,int numObj){
		obj.transform.localScale = new Vector3(1,numObj + 0.005f,1);
		obj.transform.localPosition += new Vector3(0,+ 0.05f,0);
	}

	public void CreateWindow(float size_x,float size_y){
		m_RealSize = m_SmallestSize;

		m_AdjustmentObject.transform.localPosition = Vector3.zero;

		for(int i=0;i<(int)WINDOW_PARTS_KIND.WPK_MAX;i++){
			if(m_WindowParts[i])
				m_WindowParts[i].transform.localPosition = m_WindowPartsLocalPosition[i];
		}

		List<GameObject> objList = new List<GameObject>();
		objList.Clear();
		
		if(size_x <= m_SmallestSize.x){
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC].SetActive(false);
		}else{
			// The loop rounds the extra width up to whole tiles, with at least one. Example:
			// corners 32 plus 32, so the smallest width is 64; a step of 16 and size_x 100 give
			// extra 20 and then 4, ending at num 3 and x 48, so the real width is 112.
			float extra_x = size_x - m_SmallestSize.x - m_WidthGreaterSize;

			float x = m_WidthGreaterSize;
			int num = 1;
			while(extra_x > 0){
				extra_x -= m_WidthGreaterSize;
				x += m_WidthGreaterSize;
				num ++;
			}

			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC].SetActive(true);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC].SetActive(true);
			PlaceSpriteX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC],num);
			PlaceSpriteX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC],num);

			m_RealSize.x += x;

			// Growth goes rightward, so the right column moves by the added width.
			Vector3 setpos = new Vector3(x,0,0);

			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UR].transform.localPosition += setpos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DR].transform.localPosition += setpos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].transform.localPosition += setpos;
		}

		if(size_y <= m_SmallestSize.y){
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].SetActive(false);
		}else{
			// The y values are negative because growth goes downward. The count works like the
			// width count.
			float y = -m_HeightGreaterSize;
			float extra_y = size_y - m_SmallestSize.y - m_HeightGreaterSize;
			int num = 1;
			while(extra_y > 0){
				extra_y -= m_HeightGreaterSize;
				y -= m_HeightGreaterSize;
				num ++;
			}

			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL].SetActive(true);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].SetActive(true);
			PlaceSpriteY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL],num);
			PlaceSpriteY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR],num);

			m_RealSize.y += -y;

			Vector3 setpos = new Vector3(0,y,0);

			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DL].transform.localPosition += setpos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DR].transform.localPosition += setpos;
			// DC goes with the bottom row, which moves down with DL and DR.
			objList.Add(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC]);

			foreach(GameObject obj in objList){
				obj.transform.localPosition += setpos;
			}
		}

		// Moves the whole window back by half of what it grew: left by half the added width and up
		// by half the added height. In the example, 48 extra pixels of width shift it by -24.
		m_AdjustmentObject.transform.localPosition = new Vector3((m_RealSize.x - m_SmallestSize.x) * -0.5f,(m_RealSize.y - m_SmallestSize.y) * 0.5f ,m_AdjustmentObject.transform.localPosition.z);
			
		if(m_AdjustmentBgScaleObject != null){
			if(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CC] == null){
				m_AdjustmentBgScaleObject.SetActive(false);
			}else{
				m_AdjustmentBgScaleObject.transform.localScale = Vector3.one;

				int num =  m_AdjustmentBgScaleObject.transform.GetChildCount();
				for(int i=0;i<num;i++){
					Transform childObj = m_AdjustmentBgScaleObject.transform.GetChild(i);
					childObj.transform.localScale = Vector3.one;
					UIButton adjuestmentParts = childObj.GetComponent<UIButton>();

					if(adjuestmentParts != null){
						adjuestmentParts.autoResize = true;
						// Each child button is sized to the full built size, not to the center
						// tile alone.
						adjuestmentParts.SetSize(m_RealSize.x,m_RealSize.y);
					}
				}
			}
		}

		if(m_BgPlate != null){
			m_BgPlate.SetActive(m_IsBgPlate);
		}
		
		if(m_WindowOpenSE){
			GameObject obj = SEManager.GetSEInstance("SE_00_WINDOW");
			if(obj){
				obj.GetComponent<AudioSource>().Play();
			}
		}
		// Start checks this flag, so a window built earlier is not built again with m_WindowSize.
		m_IsCreated = true;
	}
	
	public void DestroyWindow(){
		// Goes through every transform in the hierarchy, including this object, and destroys those
		// whose names end with "(Clone)", which Unity gives to instantiated copies.
		foreach(Transform childtransform in gameObject.GetComponentsInChildren<Transform>()){
			if(childtransform.gameObject.name.EndsWith("(Clone)")){
				Destroy(childtransform.gameObject);
			}
		}
	}
	
	public void SetPosition(Vector3 pos){
		transform.localPosition = pos;
		// Puts the plate back at the local position recorded in Awake after the window moves.
		if(m_BgPlate)
			m_BgPlate.transform.localPosition = m_BgPlateLocalPosition;
	}

	public void SetFirstPosition(){
		SetPosition(m_FirstPosition);
	}
	
	public bool IsExist(int xx,int yy){
		// The test spans the full size on each side of the world position, not half, and points on
		// the edge count as inside. Example: at x 0 with width 100, any xx from -100 to 100
		// passes.
		if(xx < transform.position.x - m_RealSize.x ||
		   transform.position.x + m_RealSize.x < xx ||
		   yy <  transform.position.y - m_RealSize.y ||
		   transform.position.y + m_RealSize.y < yy){
			return false;
		}
		return true;
	}
	
	public Vector2 GetULPosition(){
		Vector2 pos = new Vector2(transform.position.x,transform.position.y);
		// Subtracts half the size on both axes from the world position.
		pos -= m_RealSize * 0.5f;
		return pos;
	}
}
