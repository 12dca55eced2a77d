/*
 * In-game HUD. Awake picks the mode's display, a timer for arcade or three life bars otherwise,
 * and Start hands the score handler a reference to this manager. In arcade mode each frame the
 * timer text and colour follow the session time. Lives are a count starting at 3 that AddLife and
 * DecreaseLife move while switching the matching active bar, and pause is reached through the back
 * button or the pause item, with ResetPauseBtn able to block the back route.
 */
using UnityEngine;

public class GamePlayGUIItemsManager : GUIItemsManager
{
    public GUIItemText _ScoreValue;
    public GUIItemText _TimeValue;
    public GUIItemText _MultiplierValue;
    
    public GUIItemImage _TimerBG;
    public Texture2D _GreenTimerTexture;
    public Texture2D _YellowTimerTexture;
    public Texture2D _RedTimerTexture;

    public GameObject PauseBtn;    

    public GUIItemImage _LifeBar1;
    public GUIItemImage _LifeBar2;
    public GUIItemImage _LifeBar3;

    public GUIItemImage _LifeBar1Active;
    public GUIItemImage _LifeBar2Active;
    public GUIItemImage _LifeBar3Active;


    public GameObject _LifeAddedText;
    public GameObject _goShiftObjectContainer;
    public GameObject _Pause ;

    BBScoreHandler mScoreHandler;

    bool mbIsArcadeMode;

    int miLifeDecreaseCount;

    bool mbIsPauseDisabled = false;

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static GamePlayGUIItemsManager _instance=null;
    void Awake()
    {
        _instance = this;
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
        // Arcade shows the timer and hides all six life bars; every other mode does the reverse.
        if (BBEventManager.GameMode == egGameMode.Arcade)
        {
            _LifeBar1.gameObject.SetActive(false);
            _LifeBar2.gameObject.SetActive(false);
            _LifeBar3.gameObject.SetActive(false);

            _LifeBar2Active.gameObject.SetActive(false);
            _LifeBar1Active.gameObject.SetActive(false);
            _LifeBar3Active.gameObject.SetActive(false);

            _TimerBG.gameObject.SetActive(true);
            _TimeValue.gameObject.SetActive(true);

            mbIsArcadeMode = true;
        }
        else
        {
            _TimerBG.gameObject.SetActive(false);
            _TimeValue.gameObject.SetActive(false);

            _LifeBar1.gameObject.SetActive(true);
            _LifeBar2.gameObject.SetActive(true);
            _LifeBar3.gameObject.SetActive(true);

            _LifeBar2Active.gameObject.SetActive(true);
            _LifeBar1Active.gameObject.SetActive(true);
            _LifeBar3Active.gameObject.SetActive(true);

            mbIsArcadeMode = false;
        }
    }

    void Start()
    {
        Init();
        // Lives start at three, matching the three active bars switched on in Awake for non-arcade
        // modes.
        miLifeDecreaseCount = 3;
        mScoreHandler = BBGameManager.Instance.GetComponent<BBScoreHandler>();
        mScoreHandler._GamePlayManager = this;
    }

    void Update()
    {
        if (mbIsArcadeMode)
        {
            // Time is truncated before the colour test: 10.7 becomes 10, which is not above 10, so
            // yellow; 5.9 becomes 5 and shows red.
            int iSessionTime = (int)mScoreHandler.SessionTime;            
            _TimeValue.guiText.text = iSessionTime + string.Empty;
            if (iSessionTime > 10)
                _TimerBG.guiTexture.texture = _GreenTimerTexture;
            else if (iSessionTime > 5)
                _TimerBG.guiTexture.texture = _YellowTimerTexture;
            else
                _TimerBG.guiTexture.texture = _RedTimerTexture;
        }
        else
        {
            
        }


        checkUserButtonInput();
    }

    public override void OnBackButton()
    {
        // Set by ResetPauseBtn(true).
        if (mbIsPauseDisabled)
            return;
        SoundManager.Instance.PlaySFX("Click", 1f);
        BBGameManager.Instance.LoadPauseScreen();
        BBEventManager.PauseTrigger();

    }

    public override void OnSelectedEvent(GUIItem item)
    {
        // The click plays for any item in any state; only the pause action waits for the settled
        // state.
        SoundManager.Instance.PlaySFX("Click", 1f);
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && item.name == "PauseButton")
        {
            BBGameManager.Instance.LoadPauseScreen();
            BBEventManager.PauseTrigger();
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        CashPlayModeHandler._Instance.OnShowBannerAds(true,true);
        BBEventManager.GameStartTrigger();
        UpdateDisplayValues();
    }

    public void UpdateContinuousGoal()
    {
        
    }

    /// <summary>
    /// The multiplier is shown with an X prefix, e.g. X 2.
    /// </summary>
    public void UpdateDisplayValues()
    {
        _ScoreValue.guiText.text = mScoreHandler._TotalScore + string.Empty;
        _MultiplierValue.guiText.text = "X " + mScoreHandler.miScoreMultiplier;
    }

	public void AddLife()
	{
		// miLifeDecreaseCount holds the current lives: at 1 it relights bar 2, at 2 bar 3, at 3
		// nothing changes; e.g. 2 lights bar 3 and becomes 3.
		if (miLifeDecreaseCount < 3)
		{
            switch (miLifeDecreaseCount)
            {
                case 1:
                    _LifeBar2Active.gameObject.SetActive(true);
                    break;
                case 2:
                    _LifeBar3Active.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            
			++miLifeDecreaseCount;
		}
	}
	
	public void DecreaseLife()
	{
		// Turns off the bar matching the current count before decrementing, e.g. from 3 bar 3 goes
		// dark and the count becomes 2; the decrement runs even when no case matches.
		switch( miLifeDecreaseCount)
		{
		case 1:
            _LifeBar1Active.gameObject.SetActive(false);
			break;
		case 2:
            _LifeBar2Active.gameObject.SetActive(false);
			break;
		case 3:
            _LifeBar3Active.gameObject.SetActive(false);
			break;
		default :
		break;
		}
       
		--miLifeDecreaseCount;
	}
    public void ResetPauseBtn(bool reset)
    {
        // The flag is stored even when PauseBtn is unassigned.
        mbIsPauseDisabled = reset;

        if (PauseBtn == null)
            return;
        
        Vector3 pos = Vector3.zero;
        // true parks the button at its exit-animation end position, false returns it to its
        // entry-animation end position.
        if (reset)
        {
            pos = PauseBtn.transform.GetComponent<MenuItemExitAnim>()._EndPos;
        }
        else
        {
            pos = PauseBtn.transform.GetComponent<MenuItemEntryAnim>()._EndPos;
        }

        PauseBtn.transform.position = pos;
    }
}
