/*
 * Shows one obtained monster card in a popup and records which button the player chose.
 * SetInitData opens a MonsterCardWindowScript child, sets up the repeat, sell and dungeon buttons,
 * and plays a jingle that depends on rarity. The card window calls Action when it closes, which
 * hides the buttons and records OK. Start sets Status to NONE, and the first Tap method to run
 * fixes the choice, so a caller can read Status to learn it. Sounds are loaded in Awake and
 * destroyed in OnDestroy.
 */
using UnityEngine;
using System;
using ServerDataDefine;

//--------------------------------------------------------------------
// ショップメニュー
//--------------------------------------------------------------------
[AddComponentMenu("")]
public class ShopPackCardWindowScript : MonoBehaviour 
{
    /// <summary>
    /// ボタンの状態
    /// </summary>
	public enum ButtonState
	{
		/// <summary>
		/// HIDE deactivates the button. SOLD has no case in SetInitData, so the button keeps its
		/// prefab state.
		/// </summary>
		NORMAL,
		DISABLE,
		HIDE,
		SOLD,
	};
	
    public UIButton OKButton;
    public UIButton RepeatButton;
    public UIButton SellButton;
	public UIButton DungeonButton;

    protected AudioSource m_OpenSE;
    protected AudioSource m_JingleCardR;
    protected AudioSource m_JingleCardSR;

    //モンスターウインドウ
    public GameObject PrefabMonsterWindow;
    private GameObject m_WindowInstance;

	public enum STATUS
	{
		NONE,
		OK,
		REPEAT,
		SELL,
		DUNGEON,
	};

	protected STATUS m_Status;
	public STATUS Status{ get { return m_Status; } set { m_Status = value; } }
	
    /// <summary>
    /// Returns null for an empty name or a missing prefab. Otherwise it returns the AudioSource on
    /// the spawned instance, stopped and with playOnAwake off, so it only sounds when played
    /// explicitly.
    /// </summary>
    AudioSource SELoad(string sename)
    {
        if( sename == null || sename.Length <= 0 )
        {
            return ( null );
        }

        GameObject seobj = SEManager.LoadSeInstantiate("SE/AudioSources/"+sename);
        if( seobj == null )
        {
            return( null );
        }
        AudioSource se = seobj.GetComponent< AudioSource >();
        if (se)
        {
            se.playOnAwake = false;
            se.Stop();
        }
        return ( se );
    }

    void Awake()
    {
        //SE読み込み
        m_OpenSE = SELoad("SE_00_WINDOW");
        m_JingleCardR = SELoad("JIN_101");
        m_JingleCardSR = SELoad("JIN_102");
    }

    /// <summary>
    /// Destroys the whole spawned sound object and clears the caller's field through ref, so a
    /// second call does nothing.
    /// </summary>
    void SEDestroy(ref AudioSource se)
    {
        if (se == null)
            return;
        Destroy(se.gameObject);
		se = null;
    }

    void OnDestroy()
    {
        SEDestroy(ref m_OpenSE);
        SEDestroy(ref m_JingleCardR);
        SEDestroy(ref m_JingleCardSR);
    }

    // Use this for initialization
	void Start () 
    {
        m_Status = STATUS.NONE;

        //演出SE
        if (m_OpenSE)
        {
            m_OpenSE.Play();
        }

    }

    /// <summary>
    /// Nulling the fields after hiding the buttons also makes SetTutorialArrow do nothing from here
    /// on.
    /// </summary>
    public void Action()
    {
        //触らせない
		if( OKButton != null )
		{
			OKButton.gameObject.SetActive( false );
			OKButton = null;
		}
		if( RepeatButton != null )
		{
			RepeatButton.gameObject.SetActive( false );
			RepeatButton = null;
		}
		if( SellButton != null )
		{
			SellButton.gameObject.SetActive( false );
			SellButton = null;
		}

        // TapOK only takes effect if no other choice has been recorded yet.
        TapOK();
    }

    public void SetInitData(SIM_Monster monster, ButtonState repeat, ButtonState sell, ButtonState dungeon)
	{
		// The card window is parented at this window's local origin and given Action as its close
		// callback.
		m_WindowInstance = Instantiate( PrefabMonsterWindow ) as GameObject;
		m_WindowInstance.transform.parent = transform;
		m_WindowInstance.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		MonsterCardWindowScript card = m_WindowInstance.GetComponent< MonsterCardWindowScript >();
		card.OpenWindow( monster, Action );
        
        if( RepeatButton )
        {
            switch (repeat)
            {
                case ButtonState.NORMAL:
                    RepeatButton.controlIsEnabled = true;
                    break;
                case ButtonState.DISABLE:
                    RepeatButton.controlIsEnabled = false;
                    break;
                case ButtonState.HIDE:
                    RepeatButton.gameObject.SetActive( false );
                    break;
            }
        }
        if( SellButton )
        {
            switch (sell)
            {
                case ButtonState.NORMAL:
                    SellButton.controlIsEnabled = true;
                    break;
                case ButtonState.DISABLE:
                    SellButton.controlIsEnabled = false;
                    break;
                case ButtonState.HIDE:
                    SellButton.gameObject.SetActive( false );
                    break;
            }
        }

        if (DungeonButton)
        {
            switch (dungeon)
            {
                case ButtonState.NORMAL:
                    DungeonButton.controlIsEnabled = true;
                    break;
                case ButtonState.DISABLE:
                    DungeonButton.controlIsEnabled = false;
                    break;
                case ButtonState.HIDE:
                    DungeonButton.gameObject.SetActive(false);
                    break;
            }
        }

        MonsterDataBase.Monster mdb = AppGlobal.GetMonster(monster.m_id);
        //レアリティ別ジングル
        switch (mdb.rarity)
        {
            case 2://rare
                // The Play argument is a delay in samples, set here to half the clip's frequency,
                // so a 44100 Hz clip gets 22050. Rarities other than 2, 3 and 4 play no jingle.
                m_JingleCardR.Play((ulong)(m_JingleCardR.clip.frequency * 0.5f));
                break;
            case 3://SR
            case 4://SSR
                m_JingleCardSR.Play((ulong)(m_JingleCardSR.clip.frequency * 0.5f));
                break;
        }
    }



    public void Close()
    {
        // Only asks the card window to close and forgets it. This object itself stays.
        if (m_WindowInstance != null)
        {
            MonsterCardWindowScript card = m_WindowInstance.GetComponent<MonsterCardWindowScript>();
            card.CloseWindow();
            m_WindowInstance = null;
        }
    }

    void TapOK()
    {
		// The first choice wins, and later taps leave Status unchanged.
		if( m_Status != STATUS.NONE )
		{
			return;
		}
        m_Status = STATUS.OK;
    }
    void TapRepeat()
    {
        if (m_Status != STATUS.NONE)
        {
            return;
        }
        m_Status = STATUS.REPEAT;
    }
    void TapSell()
    {
        if (m_Status != STATUS.NONE)
        {
            return;
        }
        m_Status = STATUS.SELL;
    }
    void TapDungeon()
    {
        if (m_Status != STATUS.NONE)
        {
            return;
        }
        m_Status = STATUS.DUNGEON;
    }
    public void SetTutorialArrow()
	{
		if( OKButton == null )
		{
			return;
		}
		// The arrow becomes a child of the OK button. It is raised by half the button height (a
		// height of 60 gives y 30) and offset by -0.1 on z.
		GameObject arrow = Instantiate( ResourceManager.Load( "SIM/UI/TutorialArrow" ) ) as GameObject;
		arrow.transform.parent = OKButton.transform;
		Vector3 pos = new Vector3();
		pos.y = OKButton.height / 2;
		pos.z = -0.1f;
		arrow.transform.localPosition = pos;
	}

}
