/*
 * Runs the city placement session in which an existing facility is moved or a new one is built. A
 * placeholder copy is added to CityFacility, follows the finger in Update, and snaps to the grid.
 * The blink grid and OK button show whether the cell under it can be used. ReadyMove (move mode)
 * or ReadyPut (new build) starts a session, and SetMoveModeSetting enables Update and slides the
 * frame menus out. The OK and cancel handlers start coroutines that send a server request, then
 * poll m_NetAccess until a response delegate clears it. EndMoveChip tears down one placement, and
 * EndMoveChipProc ends the whole session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CityMoveChip : MonoBehaviour
{
	/// <summary>
	/// Instantiated once per ReadyPut and built around the copy's object and footprint size.
	/// </summary>
	public CityBlinkGrid m_BlinkGridPrefab;
	public GameObject m_MoveIconPrefab;
	/// <summary>
	/// Label prefab for the "+N%" text; SetBonusArea creates a new instance each time and
	/// EraseBonusArea destroys it.
	/// </summary>
	public GameObject m_BonusPercentagePrefab;
	/// <summary>
	/// Awake fetches these three from the same GameObject, so City, CityArea and CityFacility must
	/// sit beside this component.
	/// </summary>
	private City m_City;
	private CityFacility m_Facility;
	private CityArea m_Area;
	/// <summary>
	/// The real facility being moved. It is null during a new build and while move mode waits for a
	/// tap, and ReadyMove returns early while it is set.
	/// </summary>
	private CityFacility.Data m_MoveFacilityOriginal;
	/// <summary>
	/// Temporary facility that follows the finger; its m_Position holds the candidate grid cell
	/// that the OK handlers and server requests read. EndMoveChip removes it.
	/// </summary>
	private CityFacility.Data m_MoveFacilityCopy;
	/// <summary>
	/// Side length of the square footprint in cells, from size_w; a tile at (x,z) covers
	/// x..x+size-1 and z..z+size-1.
	/// </summary>
	private int m_MoveChipSize;
	private MOVE_MODE m_MoveMode;
	/// <summary>
	/// Seconds for which input is ignored after a touch began on the frame UI; the countdown runs
	/// only while no finger is down.
	/// </summary>
	private float m_InvalidTouchSecond;
	/// <summary>
	/// Touch count from the previous frame, used to spot a new touch (0 going to 1 or more).
	/// </summary>
	private int m_TouchCount;
	private GameObject m_ConfirmWindow;
	private CityBlinkGrid m_BlinkGrid;
	private CityMoveIcons m_MoveIcons;
	/// <summary>
	/// True while a server request is in flight; coroutines wait on it, the OK and cancel handlers
	/// ignore presses while it is set, and the response delegates clear it.
	/// </summary>
	private bool m_NetAccess;
	/// <summary>
	/// Set by a response delegate when the transfer fails or the server returns a nonzero res_code.
	/// </summary>
	private bool m_NetAccessError;
	/// <summary>
	/// True when the placed tile id is in ROAD_BONUS_LIST; SetBonusPercentage then adds the road
	/// bonus when the copy is next to a road.
	/// </summary>
	private bool m_RoadBonusEnable;
	/// <summary>
	/// Gates dragging in Update and stops PushFinalJudgeOk from starting a second build request.
	/// </summary>
	private bool m_MoveEnable;
	/// <summary>
	/// Encoded cells of roads placed locally but not yet sent; PushCancelButton flushes them in one
	/// request. Only the new-build ReadyPut overload creates it, and PushCancelButton reads it only
	/// in new-build mode.
	/// </summary>
	private List<int> m_RoadAddPositionList;
	private List<BonusAreaList> m_BonusAreaList;
	private SpriteText m_BonusPercentage;
	/// <summary>
	/// Edge-scroll band width in pixels; Awake rescales this and the next two values by the screen
	/// size ratio.
	/// </summary>
	public float m_ScreenScrollJudgeWidth = 160f;
	/// <summary>
	/// Extra margin kept clear at the top before the upper scroll band begins.
	/// </summary>
	public float m_ScreenScrollInvalidU = 64f;
	/// <summary>
	/// Extra margin kept clear at the bottom before the lower scroll band begins.
	/// </summary>
	public float m_ScreenScrollInvalidD = 96f;
	/// <summary>
	/// Scales how far into the band the finger is into a camera scroll step, and also sets the
	/// clamp limit (judge width × this).
	/// </summary>
	public float m_ScreenScrollMulSpeed = 0.125f;
	/// <summary>
	/// These guards make each back-key handler get pushed once and popped once, however many times
	/// register or unregister is called.
	/// </summary>
	protected bool m_RegisterdIconBackKey;
	protected bool m_RegisterdModeBackKey;

	/// <summary>
	/// For a placed tile id, lists the facility ids that grant it a bonus. SetBonusArea uses only
	/// the first entry whose m_Facility matches.
	/// </summary>
	private BonusSetting[] BONUS_SETTING_LIST = new BonusSetting[]
	{
		new BonusSetting(10100, new int[]
		{
			1000,
			1010,
			10600
		}),
		new BonusSetting(10110, new int[]
		{
			1000,
			1010,
			10600
		}),
		new BonusSetting(10120, new int[]
		{
			1000,
			1010,
			10600
		}),
		new BonusSetting(10200, new int[]
		{
			1100,
			1110,
			10600
		}),
		new BonusSetting(10210, new int[]
		{
			1100,
			1110,
			10600
		}),
		new BonusSetting(10220, new int[]
		{
			1100,
			1110,
			10600
		}),
		new BonusSetting(10300, new int[]
		{
			1200,
			1210,
			10600
		}),
		new BonusSetting(10310, new int[]
		{
			1200,
			1210,
			10600
		}),
		new BonusSetting(10320, new int[]
		{
			1200,
			1210,
			10600
		}),
		new BonusSetting(11000, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(11010, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(11100, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(11110, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(11600, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(11610, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(11620, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(30800, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(30900, new int[]
		{
			10600,
			11300,
			11400
		}),
		new BonusSetting(20400, new int[]
		{
			21200
		}),
		new BonusSetting(20500, new int[]
		{
			21200
		}),
		new BonusSetting(20510, new int[]
		{
			21200
		}),
		new BonusSetting(20600, new int[]
		{
			21200
		}),
		new BonusSetting(20610, new int[]
		{
			21200
		}),
		new BonusSetting(20700, new int[]
		{
			21200
		}),
		new BonusSetting(20710, new int[]
		{
			21200
		}),
		new BonusSetting(20800, new int[]
		{
			21200
		}),
		new BonusSetting(20810, new int[]
		{
			21200
		})
	};

	/// <summary>
	/// Tile ids that also get the road bonus when placed next to a road.
	/// </summary>
	private int[] ROAD_BONUS_LIST = new int[]
	{
		10100,
		10110,
		10120,
		10200,
		10210,
		10220,
		10300,
		10310,
		10320,
		11000,
		11010,
		11100,
		11110,
		11600,
		11610,
		11620,
		30800,
		30900
	};

	/// <summary>
	/// One row of BONUS_SETTING_LIST: the placed tile id and the facility ids that boost it.
	/// </summary>
	public class BonusSetting
	{
		public int m_Facility;
		public int[] m_Bonus;

		public BonusSetting(int facility, int[] bonus)
		{
			this.m_Facility = facility;
			this.m_Bonus = bonus;
		}
	}

	/// <summary>
	/// Pairs an overlay object with the facility it marks, so SetBonusPercentage can test overlap
	/// and EraseBonusArea can destroy the overlay.
	/// </summary>
	public class BonusAreaList
	{
		public GameObject m_Object;
		public CityFacility.Data m_FacilityData;

		public BonusAreaList(GameObject go, CityFacility.Data data)
		{
			this.m_Object = go;
			this.m_FacilityData = data;
		}
	}

	/// <summary>
	/// MM_INVALID while idle, MM_NEW_BUILD while placing a new tile, MM_MOVE while relocating
	/// existing facilities.
	/// </summary>
	private enum MOVE_MODE : byte
	{
		MM_INVALID,
		MM_NEW_BUILD,
		MM_MOVE
	}

	/// <summary>
	/// Pushes a new back-key frame so the device back key acts like the cancel icon; ReadyPut calls
	/// this for each placement, and the flag keeps repeat calls from stacking frames.
	/// </summary>
	private void RegisterBackKeyIconDlgt()
	{
		if (!this.m_RegisterdIconBackKey)
		{
			this.m_RegisterdIconBackKey = true;
			QuitManager.PushBackDelegate();
			QuitManager.RegisterBackDelegate(new Action(this.PushCancelButton));
		}
	}

	protected void UnregisterBackKeyIconDlgt()
	{
		if (this.m_RegisterdIconBackKey)
		{
			this.m_RegisterdIconBackKey = false;
			// A new Action with the same target and method compares equal to the registered one,
			// so this removes the delegate added at registration.
			QuitManager.UnregisterBackDelegate(new Action(this.PushCancelButton));
			QuitManager.PopBackDelegate();
		}
	}

	/// <summary>
	/// While the move-mode confirm window is shown, the back key maps to
	/// PushConfirmWindowBackButton and ends the session.
	/// </summary>
	private void RegisterBackKeyModeDlgt()
	{
		if (!this.m_RegisterdModeBackKey)
		{
			this.m_RegisterdModeBackKey = true;
			QuitManager.PushBackDelegate();
			QuitManager.RegisterBackDelegate(new Action(this.PushConfirmWindowBackButton));
		}
	}

	protected void UnregisterBackKeyModeDlgt()
	{
		if (this.m_RegisterdModeBackKey)
		{
			this.m_RegisterdModeBackKey = false;
			QuitManager.UnregisterBackDelegate(new Action(this.PushConfirmWindowBackButton));
			QuitManager.PopBackDelegate();
		}
	}

	private void Awake()
	{
		this.m_City = base.GetComponent<City>();
		this.m_Area = base.GetComponent<CityArea>();
		this.m_Facility = base.GetComponent<CityFacility>();
		Vector2 screenSizeRatio = AppGlobal.GetScreenSizeRatio();
		// Turns the design pixel thresholds into values for this screen; with a ratio of 0.5, for
		// example, the 160 band becomes 320.
		this.m_ScreenScrollJudgeWidth /= screenSizeRatio.x;
		this.m_ScreenScrollInvalidU /= screenSizeRatio.y;
		this.m_ScreenScrollInvalidD /= screenSizeRatio.y;
	}

	private void Start()
	{
		// Stays disabled until SetMoveModeSetting enables it, so Update runs only during a
		// placement session.
		base.enabled = false;
	}

	private void OnDestroy()
	{
		// Pops any back-key frames still pushed if the object is destroyed mid-session.
		this.UnregisterBackKeyIconDlgt();
		this.UnregisterBackKeyModeDlgt();
	}

	private void Update()
	{
		bool scrollX = false;
		bool scrollY = false;
		Vector3 scrollPosition = TouchManager.GetScrollPosition();
		int touchCount = TouchManager.GetTouchCount();
		// A touch that starts on the frame UI blocks input for 0.7 s, so a press on a menu does
		// not also pick or drag a tile.
		if (this.m_TouchCount == 0 && touchCount >= 1 && this.m_InvalidTouchSecond <= 0f)
		{
			Vector3 tapPosition1st = TouchManager.GetTapPosition1st();
			if (this.m_City.FrameUI.CheckGuiHit(tapPosition1st))
			{
				this.m_InvalidTouchSecond = 0.7f;
			}
		}
		// The countdown runs only while no finger is down, so holding a finger keeps the block in
		// place.
		if (touchCount == 0 && this.m_InvalidTouchSecond > 0f)
		{
			this.m_InvalidTouchSecond -= Time.deltaTime;
			if (this.m_InvalidTouchSecond <= 0f)
			{
				this.m_InvalidTouchSecond = 0f;
			}
		}
		this.m_TouchCount = touchCount;
		if (this.m_InvalidTouchSecond > 0f)
		{
			return;
		}
		// In move mode the first single tap chooses the facility. ReadyMove rejects unmovable ones
		// without setting the original, so the next tap can try again.
		if (this.m_MoveMode == MOVE_MODE.MM_MOVE && this.m_MoveFacilityOriginal == null && TouchManager.IsSingleTap())
		{
			Vector3 tapWorldPos;
			if (this.m_Area.GetPositionFromScreen(TouchManager.GetTapPosition(), out tapWorldPos))
			{
				this.ReadyMove(this.m_Area.GetFacility(tapWorldPos));
			}
		}
		if (this.m_MoveFacilityCopy != null && this.m_MoveEnable)
		{
			if (this.m_TouchCount == 1)
			{
				Vector3 scrollDelta = Vector3.zero;
				// Edge scroll example with width 1280 and band 160: a finger at x=40 gives -120,
				// times -0.125 gives 15, within the clamp of ±20. A finger at x=1260 gives
				// 1260-1120=140, which becomes -17.5.
				if (scrollPosition.x < this.m_ScreenScrollJudgeWidth)
				{
					scrollDelta.x = scrollPosition.x - this.m_ScreenScrollJudgeWidth;
					scrollX = true;
				}
				else if (scrollPosition.x > Screen.width - this.m_ScreenScrollJudgeWidth)
				{
					scrollDelta.x = scrollPosition.x - (Screen.width - this.m_ScreenScrollJudgeWidth);
					scrollX = true;
				}
				// The vertical bands sit inside the bottom and top margins; the bottom band ends
				// at InvalidD+width and the top band starts at height-InvalidU-width.
				if (scrollPosition.y < this.m_ScreenScrollInvalidD + this.m_ScreenScrollJudgeWidth)
				{
					scrollDelta.y = scrollPosition.y - (this.m_ScreenScrollInvalidD + this.m_ScreenScrollJudgeWidth);
					scrollY = true;
				}
				else if (scrollPosition.y > Screen.height - this.m_ScreenScrollInvalidU - this.m_ScreenScrollJudgeWidth)
				{
					scrollDelta.y = scrollPosition.y - (Screen.height - this.m_ScreenScrollInvalidU - this.m_ScreenScrollJudgeWidth);
					scrollY = true;
				}
				if (scrollX || scrollY)
				{
					scrollDelta *= -this.m_ScreenScrollMulSpeed;
					// When only one axis is in a band, the other axis gets the negated finger drag
					// for this frame added in.
					if (scrollY && !scrollX)
					{
						scrollDelta.x -= TouchManager.GetScrollDeltaLength().x;
					}
					if (scrollX && !scrollY)
					{
						scrollDelta.y -= TouchManager.GetScrollDeltaLength().y;
					}
					// With the defaults this limit is 160 × 0.125 = 20 per frame on each axis,
					// measured before the Awake rescale.
					float maxScroll = this.m_ScreenScrollJudgeWidth * this.m_ScreenScrollMulSpeed;
					scrollDelta.x = Mathf.Clamp(scrollDelta.x, -maxScroll, maxScroll);
					scrollDelta.y = Mathf.Clamp(scrollDelta.y, -maxScroll, maxScroll);
					this.m_City.m_Camera.Scroll(scrollDelta);
					this.m_City.m_Camera.CheckScrollLimit();
				}
			}
			if (TouchManager.IsScrolling())
			{
				// This loop runs at most once; its breaks act as an early exit when the screen
				// point misses the area.
				while (scrollX || scrollY || TouchManager.GetScrollDeltaLength().sqrMagnitude > 0f)
				{
					Vector3 worldPos;
					if (!this.m_Area.GetPositionFromScreen(scrollPosition, out worldPos))
					{
						break;
					}
					// Shifts the finger point back by a quarter of the footprint size (size 2
					// gives 0.5, size 3 gives 0.75) before snapping, the same offset ReadyPut
					// applies.
					float centerOffset = (float)this.m_MoveChipSize * 0.5f * 0.5f;
					worldPos.x -= centerOffset;
					worldPos.z -= centerOffset;
					int x;
					int z;
					CityArea.GetGridPosition(worldPos, out x, out z, this.m_MoveChipSize);
					worldPos = CityArea.GetPosition(x, z);
					int sizeOffset = this.m_MoveChipSize - 1;
					// The height is taken over the whole footprint range, not just the corner
					// cell.
					worldPos.y = this.m_Area.GetGridAreaHeight(x, x + sizeOffset, z, z + sizeOffset);
					this.m_MoveFacilityCopy.m_Object.transform.position = worldPos;
					// The snapped cell is stored in the copy so OK, the blink grid and the server
					// request all use the same cell.
					this.m_MoveFacilityCopy.m_Position[0] = (short)x;
					this.m_MoveFacilityCopy.m_Position[1] = (short)z;
					this.SetBlinkGridColor(x, z);
					this.SetMoveIconPosition(worldPos);
					this.SetBonusPercentage(worldPos);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Called with null, it enters move mode and waits for Update to pass in a tapped facility. A
	/// facility must be in normal status, in an open cell and have is_move set. It is then hidden
	/// and marked stealth, and ReadyPut places the copy on its own cell without centring. The mode
	/// is set before ReadyPut so ReadyPut and SetMoveModeSetting see MM_MOVE. The original is
	/// assigned last, so failed checks leave it null.
	/// </summary>
	public void ReadyMove(CityFacility.Data facility = null)
	{
		if (this.m_MoveFacilityOriginal != null)
		{
			return;
		}
		this.m_MoveMode = MOVE_MODE.MM_MOVE;
		this.m_MoveEnable = true;
		if (facility != null)
		{
			if (facility.m_Status != CityFacility.STATUS.STATUS_NORMAL)
			{
				return;
			}
			if (!CityAreaEx.IsOpen((int)facility.m_Position[0], (int)facility.m_Position[1]))
			{
				return;
			}
			CityTileDataBase.Type cityTileType = AppGlobal.GetCityTileType((int)facility.m_Id);
			if (cityTileType.is_move == 0)
			{
				return;
			}
			facility.m_Object.SetActive(false);
			facility.m_Status = CityFacility.STATUS.STATUS_STEALTH;
			this.ReadyPut(cityTileType, CityArea.GetPosition((int)facility.m_Position[0], (int)facility.m_Position[1]), (int)facility.m_Level, false);
			this.m_City.m_Camera.Control = false;
		}
		this.m_MoveFacilityOriginal = facility;
	}

	/// <summary>
	/// Starts a new build: it sets the mode, starts an empty pending-road list, and places the copy
	/// at the world point under the screen centre.
	/// </summary>
	public void ReadyPut(CityTileDataBase.Type settings, int level = 1)
	{
		this.m_MoveMode = MOVE_MODE.MM_NEW_BUILD;
		this.m_MoveEnable = true;
		this.m_RoadAddPositionList = new List<int>();
		this.m_RoadAddPositionList.Clear();
		Vector3 screenCenterPos;
		this.m_Area.GetPositionFromScreen(new Vector3((float)(Screen.width / 2), (float)(Screen.height / 2), 0f), out screenCenterPos);
		this.ReadyPut(settings, screenCenterPos, level, true);
	}

	/// <summary>
	/// Adds the copy through m_Facility.Add at the snapped cell and marks it with move-mode status;
	/// id 10000 gets a road pattern with no connections. It wires the icon buttons by object name
	/// and computes the road-bonus flag. SetBonusArea must run before SetBonusPercentage because it
	/// creates the list and the label. The icons must exist before SetBlinkGridColor, which toggles
	/// their OK button.
	/// </summary>
	public void ReadyPut(CityTileDataBase.Type settings, Vector3 pos, int level = 1, bool set_center = true)
	{
		this.m_MoveChipSize = settings.size_w;
		if (set_center)
		{
			float centerOffset = (float)this.m_MoveChipSize * 0.5f * 0.5f;
			pos.x -= centerOffset;
			pos.z -= centerOffset;
		}
		int x;
		int z;
		CityArea.GetGridPosition(pos, out x, out z, this.m_MoveChipSize);
		TouchManager.SetFacilityMoving(true);
		int dataIndex = this.m_Facility.Add(x, z, settings.id, level, false);
		this.m_MoveFacilityCopy = this.m_Facility.DataList[dataIndex];
		this.m_MoveFacilityCopy.m_Status = CityFacility.STATUS.STATUS_USE_MOVE_MODE;
		if (settings.id == 10000)
		{
			this.m_Facility.SetRoadPattern(this.m_MoveFacilityCopy, (byte)CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
		}
		Vector3 putPos = pos;
		int sizeOffset = this.m_MoveChipSize - 1;
		putPos.y = this.m_Area.GetGridAreaHeight(x, x + sizeOffset, z, z + sizeOffset);
		this.m_MoveFacilityCopy.m_Object.transform.position = putPos;
		Transform[] componentsInChildren = this.m_MoveFacilityCopy.m_Object.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			// Moves the copy and all of its children onto layer 14.
			transform.gameObject.layer = 14;
		}
		this.RegisterBackKeyIconDlgt();
		this.m_MoveIcons = ((GameObject)UnityEngine.Object.Instantiate(this.m_MoveIconPrefab)).GetComponent<CityMoveIcons>();
		this.m_MoveIcons.gameObject.transform.parent = base.gameObject.transform;
		this.SetMoveIconPosition(putPos);
		UIButton[] componentsInChildren2 = this.m_MoveIcons.gameObject.GetComponentsInChildren<UIButton>();
		foreach (UIButton button in componentsInChildren2)
		{
			string name = ((UnityEngine.Object)button).name;
			if (name != null)
			{
				if (!(name == "FacilityMoveOk"))
				{
					if (name == "FacilityMoveCancel")
					{
						button.scriptWithMethodToInvoke = this;
						button.methodToInvoke = "PushCancelButton";
					}
				}
				else
				{
					button.scriptWithMethodToInvoke = this;
					button.methodToInvoke = "PushOkButton";
				}
			}
		}
		// Both modes hide the storage button.
		switch (this.m_MoveMode)
		{
		case MOVE_MODE.MM_MOVE:
			this.m_MoveIcons.m_StorageButton.gameObject.SetActive(false);
			break;
		case MOVE_MODE.MM_NEW_BUILD:
			this.m_MoveIcons.m_StorageButton.gameObject.SetActive(false);
			break;
		}
		this.m_RoadBonusEnable = false;
		for (int j = 0; j < this.ROAD_BONUS_LIST.Length; j++)
		{
			if (settings.id == this.ROAD_BONUS_LIST[j])
			{
				this.m_RoadBonusEnable = true;
				break;
			}
		}
		this.SetBonusArea(settings.id);
		this.SetBonusPercentage(putPos);
		this.m_BlinkGrid = (UnityEngine.Object.Instantiate(this.m_BlinkGridPrefab) as CityBlinkGrid);
		this.m_BlinkGrid.Create(this.m_MoveFacilityCopy.m_Object, this.m_MoveChipSize);
		this.SetBlinkGridColor(x, z);
		this.SetMoveModeSetting();
	}

	/// <summary>
	/// Rebuilds the bonus overlays for the placed tile id. In the first matching BONUS_SETTING_LIST
	/// row, each facility with a nonzero level or normal status, a listed id and an open cell gets
	/// an overlay. The overlay prefab is chosen by chip size as two digits, so size 3 loads
	/// "cty_bonusgrid_03". The label is created even when no row matches, so SetBonusPercentage
	/// always has one to toggle.
	/// </summary>
	private void SetBonusArea(int tile_id)
	{
		this.EraseBonusArea();
		this.m_BonusAreaList = new List<BonusAreaList>();
		this.m_BonusAreaList.Clear();
		foreach (BonusSetting bonusSetting in this.BONUS_SETTING_LIST)
		{
			if (tile_id != bonusSetting.m_Facility)
			{
				continue;
			}
			foreach (CityFacility.Data data in this.m_Facility.DataList)
			{
				if (data.m_Level != 0 || data.m_Status == CityFacility.STATUS.STATUS_NORMAL)
				{
					int[] m_Bonus = bonusSetting.m_Bonus;
					foreach (int bonusId in m_Bonus)
					{
						if (data.m_Id == bonusId)
						{
							if (CityAreaEx.IsOpen(CityAreaEx.GetNo((int)data.m_Position[0], (int)data.m_Position[1])))
							{
								string path = "SIM/City/BonusGrid/cty_bonusgrid_" + data.m_ChipSize.ToString("d2");
								GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load(path)) as GameObject;
								gameObject.transform.parent = data.m_Object.transform;
								gameObject.transform.localPosition = Vector3.zero;
								gameObject.transform.localRotation = Quaternion.identity;
								// After parenting, the world position is reset to the facility's
								// grid origin cell.
								gameObject.transform.position = CityArea.GetPosition((int)data.m_Position[0], (int)data.m_Position[1]);
								this.m_BonusAreaList.Add(new BonusAreaList(gameObject, data));
							}
						}
					}
				}
			}
			break;
		}
		GameObject percentageObject = UnityEngine.Object.Instantiate(this.m_BonusPercentagePrefab) as GameObject;
		SceneManager.AppendSceneRoot(percentageObject);
		this.m_BonusPercentage = percentageObject.GetComponent<SpriteText>();
		this.m_BonusPercentage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Safe to call repeatedly; it nulls both references after destroying them.
	/// </summary>
	private void EraseBonusArea()
	{
		if (this.m_BonusAreaList != null)
		{
			foreach (BonusAreaList bonusAreaList in this.m_BonusAreaList)
			{
				UnityEngine.Object.Destroy(bonusAreaList.m_Object);
			}
			this.m_BonusAreaList = null;
		}
		if (this.m_BonusPercentage != null)
		{
			UnityEngine.Object.Destroy(this.m_BonusPercentage.gameObject);
			this.m_BonusPercentage = null;
		}
	}

	/// <summary>
	/// Only MM_MOVE builds the confirm window, and only once per session. Both modes then slide the
	/// left, right and down menus out, hide the news icons and enable Update. MM_INVALID returns
	/// before any of this.
	/// </summary>
	public void SetMoveModeSetting()
	{
		switch (this.m_MoveMode)
		{
		case MOVE_MODE.MM_MOVE:
			if (this.m_ConfirmWindow == null)
			{
				this.RegisterBackKeyModeDlgt();
				this.m_ConfirmWindow = (UnityEngine.Object.Instantiate(ResourceManager.Load("Window/UnderConfirmWindow")) as GameObject);
				this.m_ConfirmWindow.transform.parent = base.transform;
				string message = MLTable.GetString(1263);
				this.m_ConfirmWindow.GetComponentInChildren<SimpleSpriteSystemFont>().ChangeText(Vector2.zero, message);
				Vector3 position = this.m_ConfirmWindow.transform.position;
				// Places the window at the bottom edge of the orthographic view.
				position.y = -AppGlobal.GetStandardOrthographicSize();
				this.m_ConfirmWindow.transform.position = position;
				Vector3 okButtonPosition = Vector3.zero;
				UIButton cancelButton = null;
				UIButton[] componentsInChildren = this.m_ConfirmWindow.GetComponentsInChildren<UIButton>();
				foreach (UIButton button in componentsInChildren)
				{
					string name = ((UnityEngine.Object)button).name;
					if (name != null)
					{
						if (!(name == "OkButton"))
						{
							if (name == "CancelButton")
							{
								cancelButton = button;
							}
						}
						else
						{
							// The OK button is hidden and its position saved, so the cancel button
							// can take its place as a single back button.
							button.gameObject.SetActive(false);
							okButtonPosition = button.transform.position;
						}
					}
				}
				if (cancelButton != null)
				{
					cancelButton.Text = "BUTTON_BACK";
					cancelButton.scriptWithMethodToInvoke = this;
					cancelButton.methodToInvoke = "PushConfirmWindowBackButton";
					cancelButton.transform.position = okButtonPosition;
				}
			}
			break;
		case MOVE_MODE.MM_NEW_BUILD:
			break;
		default:
			return;
		}
		this.m_City.FrameUI.MoveOutside(new SimUI.MENU_DIRECTION[]
		{
			SimUI.MENU_DIRECTION.MD_LEFT,
			SimUI.MENU_DIRECTION.MD_RIGHT,
			SimUI.MENU_DIRECTION.MD_DOWN
		});
		this.m_City.FrameUI.SetHideNewsIcons(true);
		base.enabled = true;
	}

	private void SetMoveIconPosition(Vector3 pos)
	{
		Vector3 screenPosition = this.GetScreenPosition(pos);
		this.m_MoveIcons.gameObject.transform.position = screenPosition;
	}

	/// <summary>
	/// Adds a_val from level data for each overlay whose facility overlaps the copy, or b_val when
	/// the tile category is 1. It then adds the level-1 a_val of tile 10000 when the road bonus
	/// applies and the copy borders a road. For example, overlaps worth 5 and 10 plus a road bonus
	/// of 3 show "+18%". A total of 0 hides the label; otherwise it sits above the footprint centre
	/// at the tile's height.
	/// </summary>
	private void SetBonusPercentage(Vector3 pos)
	{
		int bonus = 0;
		foreach (BonusAreaList bonusAreaList in this.m_BonusAreaList)
		{
			if (CityFacilityCollision.IsInArea(this.m_MoveFacilityCopy, bonusAreaList.m_FacilityData))
			{
				CityTileDataBase.Type cityTileType = AppGlobal.GetCityTileType((int)bonusAreaList.m_FacilityData.m_Id);
				CityTileDataBase.Level cityTileLevel = AppGlobal.GetCityTileLevel((int)bonusAreaList.m_FacilityData.m_Id, (int)bonusAreaList.m_FacilityData.m_Level);
				bonus += ((cityTileType.category != (short)1) ? ((int)cityTileLevel.a_val) : ((int)cityTileLevel.b_val));
			}
		}
		if (this.m_RoadBonusEnable && this.m_Area.IsNextToRoadEnable(this.m_MoveFacilityCopy))
		{
			CityTileDataBase.Level cityTileLevel2 = AppGlobal.GetCityTileLevel(10000, 1);
			bonus += (int)cityTileLevel2.a_val;
		}
		if (bonus == 0)
		{
			this.m_BonusPercentage.gameObject.SetActive(false);
		}
		else
		{
			Vector3 labelPos = pos + CityFacility.GetCenterPosition(this.m_MoveFacilityCopy.m_ChipSize);
			labelPos.y += this.m_MoveFacilityCopy.m_Height;
			this.m_BonusPercentage.gameObject.transform.position = this.GetScreenPosition(labelPos);
			this.m_BonusPercentage.Text = "+" + bonus.ToString() + "%";
			this.m_BonusPercentage.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Converts a world point into coordinates centred on the screen and scaled by the larger of
	/// 960/width and 640/height. At 1920×1080 the scale is max(0.5, 0.593) = 0.593, so the
	/// top-right corner maps to about (569, 320).
	/// </summary>
	public Vector3 GetScreenPosition(Vector3 pos)
	{
		float scaleX = 960f / (float)AppGlobal.GetScreenWidth();
		float scaleY = 640f / (float)AppGlobal.GetScreenHeight();
		float scale = Mathf.Max(scaleY, scaleX);
		Vector3 screenPos = this.m_Facility.m_CameraObject.camera.WorldToScreenPoint(pos);
		screenPos.x = (screenPos.x - (float)AppGlobal.GetScreenWidth() * 0.5f) * scale;
		screenPos.y = (screenPos.y - (float)AppGlobal.GetScreenHeight() * 0.5f) * scale;
		screenPos.z = 0f;
		return screenPos;
	}

	/// <summary>
	/// The footprint spans x..x+size-1 and z..z+size-1; size 2 at (4,6) checks 4..5 and 6..7. It
	/// turns green only when every cell is empty and open, and the OK button is shown only when
	/// green.
	/// </summary>
	public void SetBlinkGridColor(int grid_x, int grid_z)
	{
		int minX = grid_x;
		int maxX = grid_x + this.m_MoveChipSize - 1;
		int minZ = grid_z;
		int maxZ = grid_z + this.m_MoveChipSize - 1;
		// CheckEmpty runs first, so IsOpen is consulted only for an empty footprint.
		bool placeable = this.m_Area.CheckEmpty(minX, maxX, minZ, maxZ);
		if (placeable)
		{
			placeable = CityAreaEx.IsOpen(minX, maxX, minZ, maxZ);
		}
		this.m_BlinkGrid.Status = ((!placeable) ? CityBlinkGrid.BLINK_GRID_STATUS.BGS_RED : CityBlinkGrid.BLINK_GRID_STATUS.BGS_GREEN);
		this.m_MoveIcons.m_OkButton.gameObject.SetActive(placeable);
	}

	/// <summary>
	/// Stops dragging, then sends one request. Tile 10000 uses a road build that adds the new cell
	/// and removes the old one; other tiles use a tile move from the original cell to the copy's
	/// cell. On success it moves the original in the area data and to the copy's world position,
	/// then ends the placement. On error it waits until the error dialog closes with OK. It relies
	/// on m_MoveFacilityOriginal being set, which holds in move mode whenever a copy exists.
	/// </summary>
	public IEnumerator RegisterMoveTile()
	{
		this.m_MoveEnable = false;
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req;
		if (this.m_MoveFacilityCopy.m_Id == 10000)
		{
			int[] add_roads = new int[]
			{
				CityFacility.CalculateRoadPosition((int)this.m_MoveFacilityCopy.m_Position[0], (int)this.m_MoveFacilityCopy.m_Position[1])
			};
			int[] sub_roads = new int[]
			{
				CityFacility.CalculateRoadPosition((int)this.m_MoveFacilityOriginal.m_Position[0], (int)this.m_MoveFacilityOriginal.m_Position[1])
			};
			req = SimCityRoadBuild.callDelegate(true, new ServerWebRequest.ResponseDelegate(this.RoadBuild_dlgt), AppGlobal.fieldID, add_roads, sub_roads);
		}
		else
		{
			req = SimCityTileMove.callDelegate(true, new ServerWebRequest.ResponseDelegate(this.TileMove_dlgt), AppGlobal.fieldID, (int)this.m_MoveFacilityOriginal.m_Position[0], (int)this.m_MoveFacilityOriginal.m_Position[1], (int)this.m_MoveFacilityCopy.m_Position[0], (int)this.m_MoveFacilityCopy.m_Position[1]);
		}
		ServerWebAccessMain.Request(req);
		this.m_NetAccess = true;
		this.m_NetAccessError = false;
		while (this.m_NetAccess)
		{
			yield return null;
		}
		if (!this.m_NetAccessError)
		{
			Vector3 pos = this.m_MoveFacilityCopy.m_Object.transform.position;
			this.m_Area.MoveFacility(this.m_MoveFacilityOriginal, (int)this.m_MoveFacilityCopy.m_Position[0], (int)this.m_MoveFacilityCopy.m_Position[1]);
			this.m_MoveFacilityOriginal.m_Object.transform.position = pos;
			this.ChangeTransitionAfterPushButton();
		}
		else
		{
			while (ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK)
			{
				yield return null;
			}
		}
		yield break;
	}

	/// <summary>
	/// Sends a build at the copy's cell with the item id; the flag after the id is 1 when the build
	/// status is OK_USE_CP, otherwise 0. On success it adds the real facility with level 0,
	/// increments the tile type count and ends the session. On error it waits for the dialog, then
	/// re-enables dragging so the player can retry.
	/// </summary>
	public IEnumerator RegisterBuildTile(CityFacility.Data item)
	{
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityTileBuild.callDelegate(true, new ServerWebRequest.ResponseDelegate(this.TileBuild_dlgt), AppGlobal.fieldID, (int)this.m_MoveFacilityCopy.m_Position[0], (int)this.m_MoveFacilityCopy.m_Position[1], (int)item.m_Id, (this.m_City.GetBuildStatus(false, null) != City.BUILD_STATUS.OK_USE_CP) ? 0 : 1, 0);
		ServerWebAccessMain.Request(req);
		this.m_NetAccess = true;
		this.m_NetAccessError = false;
		while (this.m_NetAccess)
		{
			yield return null;
		}
		if (!this.m_NetAccessError)
		{
			this.m_Area.AddFacility((int)item.m_Position[0], (int)item.m_Position[1], (int)item.m_Id, 0, true);
			CityFacility.GetTileTypeCount(item.m_Id).count++;
			this.EndMoveChipProc();
		}
		else
		{
			while (ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK)
			{
				yield return null;
			}
			this.m_MoveEnable = true;
		}
		yield break;
	}

	/// <summary>
	/// Sends all pending road changes in one request. The pending list is cleared whether or not it
	/// succeeds, and the session ends only on success.
	/// </summary>
	public IEnumerator RegisterBuildRoadTile(int[] add_roads = null, int[] sub_roads = null)
	{
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityRoadBuild.callDelegate(true, new ServerWebRequest.ResponseDelegate(this.RoadBuild_dlgt), AppGlobal.fieldID, add_roads, sub_roads);
		ServerWebAccessMain.Request(req);
		this.m_NetAccess = true;
		this.m_NetAccessError = false;
		while (this.m_NetAccess)
		{
			yield return null;
		}
		this.m_RoadAddPositionList.Clear();
		if (!this.m_NetAccessError)
		{
			this.EndMoveChipProc();
		}
		else
		{
			while (ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK)
			{
				yield return null;
			}
		}
		yield break;
	}

	/// <summary>
	/// Presses are ignored during a request or when there is no copy. A red grid, or a move that
	/// leaves the tile on its original cell, just ends the current placement. A road in new-build
	/// mode is checked against the count limit and then resources; the resources message wins
	/// because it is checked second. On success the cost is charged locally, the cell is queued and
	/// the road is added locally without a request, and the copy stays so more roads can be placed.
	/// Other new tiles open a confirm window.
	/// </summary>
	public void PushOkButton()
	{
		if (this.m_NetAccess)
		{
			return;
		}
		if (this.m_MoveFacilityCopy == null)
		{
			return;
		}
		if (this.m_BlinkGrid.Status != CityBlinkGrid.BLINK_GRID_STATUS.BGS_RED && (this.m_MoveFacilityOriginal == null || this.m_MoveFacilityOriginal.m_Position[0] != this.m_MoveFacilityCopy.m_Position[0] || this.m_MoveFacilityOriginal.m_Position[1] != this.m_MoveFacilityCopy.m_Position[1]))
		{
			MOVE_MODE moveMode = this.m_MoveMode;
			if (moveMode != MOVE_MODE.MM_MOVE)
			{
				if (moveMode == MOVE_MODE.MM_NEW_BUILD)
				{
					if (this.m_MoveFacilityCopy.m_Id == 10000)
					{
						TileTypeCount tileTypeCount = CityFacility.GetTileTypeCount(10000);
						string text = null;
						if (tileTypeCount.count >= tileTypeCount.count_max)
						{
							text = MLTable.GetString(340);
						}
						if (!AppGlobal.IsBuildEnoughResources(10000, 1))
						{
							text = MLTable.GetString(52);
						}
						if (text != null)
						{
							this.m_City.FrameUI.m_SimWindow.Open(text, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK, false);
							this.m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushRoadErrorOk");
							return;
						}
						tileTypeCount.count++;
						CityTileDataBase.Level cityTileLevel = AppGlobal.GetCityTileLevel(10000, 1);
						AppGlobal.wood.SetValue(AppGlobal.wood.ValueNow - cityTileLevel.wood);
						AppGlobal.stone.SetValue(AppGlobal.stone.ValueNow - cityTileLevel.stone);
						AppGlobal.iron.SetValue(AppGlobal.iron.ValueNow - cityTileLevel.iron);
						int gridX = (int)this.m_MoveFacilityCopy.m_Position[0];
						int gridZ = (int)this.m_MoveFacilityCopy.m_Position[1];
						this.m_RoadAddPositionList.Add(CityFacility.CalculateRoadPosition(gridX, gridZ));
						this.m_Area.AddFacility(gridX, gridZ, (int)this.m_MoveFacilityCopy.m_Id, 0, false);
						// The new road now occupies the cell, so recolouring here turns the grid
						// red until the copy is dragged away.
						this.SetBlinkGridColor(gridX, gridZ);
					}
					else
					{
						CityTileDataBase.Type cityTileType = AppGlobal.GetCityTileType((int)this.m_MoveFacilityCopy.m_Id);
						ushort messageId = (this.m_City.GetBuildStatus(false, null) != City.BUILD_STATUS.OK_USE_CP) ? (ushort)40 : (ushort)41;
						string message = MLTable.GetString(messageId);
						// Fills the [VALUE_01] and [SHISETSU_01] placeholders in the message with
						// the reserve price and the tile name.
						message = message.Replace("[VALUE_01]", AppGlobal.ItemPrice.build_additional_reserve.ToString());
						this.m_City.FrameUI.m_SimWindow.Open(message.Replace("[SHISETSU_01]", cityTileType.name), GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
						this.m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushFinalJudgeOk");
						this.m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "PushFinalJudgeCancel");
					}
				}
			}
			else
			{
				base.StartCoroutine(this.RegisterMoveTile());
			}
			return;
		}
		this.ChangeTransitionAfterPushButton();
	}

	/// <summary>
	/// m_MoveEnable stops a second build request if OK is pressed again before the first finishes.
	/// </summary>
	public void PushFinalJudgeOk()
	{
		if (!this.m_MoveEnable)
		{
			return;
		}
		this.m_MoveEnable = false;
		base.StartCoroutine(this.RegisterBuildTile(this.m_MoveFacilityCopy));
		this.m_City.FrameUI.m_SimWindow.Close();
	}

	public void PushFinalJudgeCancel()
	{
		this.m_City.FrameUI.m_SimWindow.Close();
	}

	public void PushRoadErrorOk()
	{
		this.m_City.FrameUI.m_SimWindow.Close();
	}

	/// <summary>
	/// In new-build mode with queued roads, cancel sends them all in one request instead of
	/// dropping them; otherwise it ends the placement.
	/// </summary>
	public void PushCancelButton()
	{
		if (this.m_NetAccess)
		{
			return;
		}
		if (this.m_MoveMode == MOVE_MODE.MM_NEW_BUILD && this.m_RoadAddPositionList.Count != 0)
		{
			int[] roads = this.m_RoadAddPositionList.ToArray();
			base.StartCoroutine(this.RegisterBuildRoadTile(roads, null));
		}
		else
		{
			this.ChangeTransitionAfterPushButton();
		}
	}

	public void PushConfirmWindowBackButton()
	{
		this.EndMoveChipProc();
	}

	/// <summary>
	/// Shows the original again at its cell, recomputes its road pattern and returns it to normal
	/// status, then removes the copy and destroys the icons and overlays. It does not leave the
	/// mode; after a successful move, move mode waits for the next tap.
	/// </summary>
	public void EndMoveChip()
	{
		TouchManager.SetFacilityMoving(false);
		if (this.m_MoveFacilityOriginal != null)
		{
			this.m_MoveFacilityOriginal.m_Object.SetActive(true);
			this.m_Area.SetRoadPattern((int)this.m_MoveFacilityOriginal.m_Position[0], (int)this.m_MoveFacilityOriginal.m_Position[1], CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
			this.m_MoveFacilityOriginal.m_Status = CityFacility.STATUS.STATUS_NORMAL;
		}
		if (this.m_MoveFacilityCopy != null)
		{
			this.m_Facility.Remove(this.m_MoveFacilityCopy);
		}
		this.m_MoveFacilityOriginal = (this.m_MoveFacilityCopy = null);
		this.m_BlinkGrid = null;
		if (this.m_MoveIcons != null)
		{
			this.UnregisterBackKeyIconDlgt();
			UnityEngine.Object.Destroy(this.m_MoveIcons.gameObject);
			this.m_MoveIcons = null;
		}
		this.EraseBonusArea();
	}

	/// <summary>
	/// In move mode only the current placement ends and camera control comes back, so the session
	/// continues until the back button is pressed. In new-build mode the whole session ends.
	/// </summary>
	public void ChangeTransitionAfterPushButton()
	{
		switch (this.m_MoveMode)
		{
		case MOVE_MODE.MM_MOVE:
			this.EndMoveChip();
			this.m_City.m_Camera.Control = true;
			break;
		case MOVE_MODE.MM_NEW_BUILD:
			this.EndMoveChipProc();
			break;
		}
	}

	/// <summary>
	/// Disables Update first, then tears down the placement, the back-key frame and the confirm
	/// window, and brings the menus back. Level icons are restored only for move mode, so the mode
	/// is read before it is reset to MM_INVALID. The city returns to normal mode unless it is in an
	/// error state.
	/// </summary>
	public void EndMoveChipProc()
	{
		base.enabled = false;
		this.EndMoveChip();
		this.UnregisterBackKeyModeDlgt();
		UnityEngine.Object.Destroy(this.m_ConfirmWindow);
		this.m_ConfirmWindow = null;
		this.m_City.FrameUI.MoveInside(new SimUI.MENU_DIRECTION[]
		{
			SimUI.MENU_DIRECTION.MD_LEFT,
			SimUI.MENU_DIRECTION.MD_RIGHT,
			SimUI.MENU_DIRECTION.MD_DOWN
		});
		this.m_City.FrameUI.SetHideNewsIcons(false);
		if (this.m_MoveMode == MOVE_MODE.MM_MOVE)
		{
			this.m_Facility.SetDisplayFacilityLevelIcon(true);
		}
		this.m_MoveMode = MOVE_MODE.MM_INVALID;
		this.m_MoveEnable = false;
		if (this.m_City.Mode != City.EXEC_MODE.EM_ERROR)
		{
			this.m_City.Mode = City.EXEC_MODE.EM_NORMAL;
		}
	}

	/// <summary>
	/// A failed transfer puts the city in error mode; a nonzero res_code shows an error dialog
	/// instead. Both set the error flag, and m_NetAccess is cleared last in every case so the
	/// waiting coroutine resumes.
	/// </summary>
	private CIResponse TileMove_dlgt(ServerWebRequest req)
	{
		SimCityTileMove.Response response = new SimCityTileMove.Response();
		if (req.isDone && req.error == null)
		{
			response.Parse(req.stReturn);
			if (response.res_code != 0)
			{
				this.m_City.DisplayErrorDialog(response, false, City.EXEC_MODE.EM_WAIT_ERROR);
				this.m_NetAccessError = true;
			}
		}
		else
		{
			this.m_City.Mode = City.EXEC_MODE.EM_ERROR;
			this.m_NetAccessError = true;
		}
		this.m_NetAccess = false;
		return response;
	}

	/// <summary>
	/// Handles results the same way as TileMove_dlgt, but for the build request.
	/// </summary>
	public CIResponse TileBuild_dlgt(ServerWebRequest req)
	{
		SimCityTileBuild.Response response = new SimCityTileBuild.Response();
		if (req.isDone && req.error == null)
		{
			response.Parse(req.stReturn);
			if (response.res_code != 0)
			{
				this.m_City.DisplayErrorDialog(response, false, City.EXEC_MODE.EM_WAIT_ERROR);
				this.m_NetAccessError = true;
			}
		}
		else
		{
			this.m_City.Mode = City.EXEC_MODE.EM_ERROR;
			this.m_NetAccessError = true;
		}
		this.m_NetAccess = false;
		return response;
	}

	public CIResponse RoadBuild_dlgt(ServerWebRequest req)
	{
		SimCityRoadBuild.Response response = new SimCityRoadBuild.Response();
		if (req.isDone && req.error == null)
		{
			response.Parse(req.stReturn);
			if (response.res_code == 0)
			{
				// On success the server's road state is applied and the human appear points are
				// rebuilt from it.
				this.m_Area.SetRoadEnable(response.road.road_enable);
				this.m_Facility.m_HumanManager.InitializeAppearPoint();
			}
			else
			{
				this.m_City.DisplayErrorDialog(response, false, City.EXEC_MODE.EM_WAIT_ERROR);
				this.m_NetAccessError = true;
			}
		}
		else
		{
			this.m_City.Mode = City.EXEC_MODE.EM_ERROR;
			this.m_NetAccessError = true;
		}
		this.m_NetAccess = false;
		return response;
	}
}
