/*
 * Game-over screen: on start it shows the score handler's goals and score, keeps a per-mode best
 * in PlayerPrefs and submits the score. On entry it shows ads and on every fifth screen asks for a
 * rating. Buttons act only once settled, restarting play, going home or opening the leaderboard.
 */
using UnityEngine;

public class GameOverGUIItemsManager : GUIItemsManager {
	
	 enum eSelectionType
	{
		None,
		Home,
		Restart,
		Resume,
		Pause
	}

	eSelectionType meSelectionType = eSelectionType.None;
	
	public GUIItemImage _NewHighestScoreStamp;
	
	public GUIText _TotalGoalsText;
	public GUIText _TotalScoreText;
	
	BBScoreHandler mScoreHandler;

	/// <summary>
	/// Static and never reset here, so it counts game-over screens started in this run across all
	/// instances.
	/// </summary>
	static int count=0;

	// Use this for initialization
	void Awake () 
	{
		// Stays hidden unless SendScore finds a new best.
		_NewHighestScoreStamp.gameObject.SetActive(false);
		
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;	

		mScoreHandler = BBGameManager.Instance.GetComponent<BBScoreHandler>();
	}
	
	void Start () 
	{
		Init();
		
		_TotalGoalsText.text = mScoreHandler._TotalGoals+string.Empty;
		_TotalScoreText.text = mScoreHandler._TotalScore+string.Empty;
		
		SendScore();

		count++;
	}
	
	public override void OnEntryAnimationCompleted()
	{
		CashPlayModeHandler._Instance.OnShowBannerAds(true,true);
		CashPlayModeHandler._Instance.OnShowFullAds(true);

		// count is raised in Start, so the fifth, tenth and later multiples of five trigger the
		// rating request, e.g. count 5 gives 5 % 5 == 0.
		if(count%5 == 0)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication,string.Empty, null);
		}		

	}
		
	public override void OnBackButton ()
	{
		SoundManager.Instance.PlaySFX("Click", 1f);
		_screenManager.LoadScreen("HomeScreen");		
	}
	
	public override void OnAnimationComplete ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"3", null);		
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		// Clicks while the screen is entering or exiting are ignored.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.Instance.PlaySFX("Click", 1f);
			
			if (item.name == "RestartButton")
			{
				BBGameManager.Instance.LoadGamePlayScreen();
			}
            else if (item.name == "HomeButton")
			{
				_screenManager.LoadScreen("HomeScreen");
			}
			else if (item.name == "LeaderBoardButton")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
			}
		}
	}
	
	public void SendScore()
	{
        if (BBEventManager.GameMode == egGameMode.Arcade)
        {
	        // GetInt returns 0 for a missing key, so the first positive score becomes the stored
	        // best.
	        if(mScoreHandler._TotalScore > PlayerPrefs.GetInt("ArcadeHighestScore"))
	        {
	            PlayerPrefs.SetInt("ArcadeHighestScore",mScoreHandler._TotalScore);
	            _NewHighestScoreStamp.gameObject.SetActive(true);
	            _NewHighestScoreStamp.GetComponent<PostEntryScale>().enabled = true;
	        }
	        // The 1_ prefix goes with arcade scores; the else branch sends 2_.
	        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score,("1_")+mScoreHandler._TotalScore, null);                        
        }
        else
        {
	        if(mScoreHandler._TotalScore > PlayerPrefs.GetInt("ClassicHighestScore"))
	        {
	            PlayerPrefs.SetInt("ClassicHighestScore",mScoreHandler._TotalScore);
	            _NewHighestScoreStamp.gameObject.SetActive(true);
	            _NewHighestScoreStamp.GetComponent<PostEntryScale>().enabled = true;
	        }
	        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score,("2_")+mScoreHandler._TotalScore, null);                        
        }
	}
	
}
