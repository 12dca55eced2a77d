/*
 * Home menu. Awake initialises the external interface, sets background ads to Activate, requests a
 * top banner and shows the music and SFX icons for the current mute states. Start resets the play
 * mode and, 0.2 seconds later, hides the remove-ads button if it was bought or this is a pro
 * build. Once settled, buttons choose a game mode and load play, start a cash session, open help,
 * toggle audio, start the remove-ads purchase or show scores; a confirmed purchase is stored and
 * hides the button.
 */
using UnityEngine;


public class HomeScreenGUIItemsManager : GUIItemsManager 
{
	/// <summary>
	/// Indexed as 0 music on, 1 music muted, 2 SFX on, 3 SFX muted, so at least four entries are
	/// needed.
	/// </summary>
	public Texture2D[] _MusicTextures;
	public GUIItemImage _SoundImage;
	public GUIItemImage _SFXImage;
    public GUIItemImage _RemoveAddsImage;
    public GUIItemImage _HighScoreImage;
    public GUIItemButton _RemoveAddsButton;
    public GUIItemButton _HighScoresButton;
    public GUIItemButton _SfxButton;

    void Awake()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty, null);

        if (SoundManager.Instance.mBGMusicPlayer.MuteStatus)
        {	
            _SoundImage.guiTexture.texture = _MusicTextures[1];
        }
        else
        {
            _SoundImage.guiTexture.texture = _MusicTextures[0];
        }

        if (SoundManager.Instance.mSoundFXPlayer.MuteStatus)
        {	
            _SFXImage.guiTexture.texture = _MusicTextures[3];
        }
        else
        {
            _SFXImage.guiTexture.texture = _MusicTextures[2];
        }
    }
	
    void CheckRemoveAdsButton()
    {
        // Either a stored RemoveAds value of 1 or a pro build hides the button.
        if(PlayerPrefs.GetInt("RemoveAds") == 1||ExternalInterfaceHandler.Instance.BuildType == eBuildType.PRO_VERSION)
        {
            _RemoveAddsButton.transform.gameObject.SetActive(false);
            // Repositions the SFX controls once the button is hidden.
            ResetPosition();

        }
    }
	void Start () 
    {
		Init();
        CashPlayModeHandler._Instance._emGamePlayMode = CashPlayModeHandler.GamePlayMode.NormalMode;

        // Runs the check 0.2 seconds after Start rather than during it.
        Invoke("CheckRemoveAdsButton",0.2f);
	}
	
	public override void OnEntryAnimationCompleted ()
	{
        CashPlayModeHandler._Instance.OnShowBannerAds(true,true);
	}
	
	public override void OnExitAnimationCompleted(){}
		
    public override void OnBackButton ()
	{
		SoundManager.Instance.PlaySFX("Click", 1f);
        // Back on this screen asks the external side to quit the application.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);

	}

    public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.Instance.PlaySFX("Click", 1f);
			
			if (item.name == "ArcadeButton")
			{
                // Both normal modes set NormalMode and the game mode before loading play; the cash
                // button instead starts a CashPlayHandler session.
                CashPlayModeHandler._Instance._emGamePlayMode = CashPlayModeHandler.GamePlayMode.NormalMode;
				BBEventManager.GameMode = egGameMode.Arcade;
				BBGameManager.Instance.LoadGamePlayScreen();
                CashPlayModeHandler._Instance.OnShowFullAds(false);
			}
            else if (item.name == "CashPlayButton")
            {
                CashPlayHandler.instance.StartSession();
                CashPlayModeHandler._Instance.OnShowFullAds(false);
            }
			else if (item.name == "ClassicButton")
			{
				CashPlayModeHandler._Instance._emGamePlayMode = CashPlayModeHandler.GamePlayMode.NormalMode;
				BBEventManager.GameMode = egGameMode.Classic;
				BBGameManager.Instance.LoadGamePlayScreen();
                CashPlayModeHandler._Instance.OnShowFullAds(false);
			}
            else if (item.name == "HowToButton")
			{	
				_screenManager.LoadScreen("HowToScreen");
			}
            else if (item.name == "MusicButton")
			{
				SoundManager.Instance.mBGMusicPlayer.ToggleMusic();
				if (SoundManager.Instance.mBGMusicPlayer.MuteStatus)
				{	
					_SoundImage.guiTexture.texture = _MusicTextures[1];
				}
				else
				{
					_SoundImage.guiTexture.texture = _MusicTextures[0];
				}
			}
            else if (item.name == "SfxButton")
            {
                SoundManager.Instance.mSoundFXPlayer.ToggleSFX();
                if (SoundManager.Instance.mSoundFXPlayer.MuteStatus)
                {
                    _SFXImage.guiTexture.texture = _MusicTextures[3];
                }
                else
                {
                    _SFXImage.guiTexture.texture = _MusicTextures[2];
                }
            }
            else if (item.name == "RemoveAddsButton")
            {
                // UpdateReceivedStatus acts only when the reported id is 1 and the status is the
                // string true.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"1",UpdateReceivedStatus);
            }
			else if (item.name == "LeaderBoardButton")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
			}
		}
	}
    void UpdateReceivedStatus(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        Debug.Log("InAppPurchase().....Data Received..." + receivedStatus);
        switch (reqType)
        {
            case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                if (receivedStatus == "true")
                {
                    
                    switch (requestedId)
                    {
                        case "1":
                            Debug.Log("InAppNonConsumable: Request 1 completed");
                            // A purchase already stored is not applied twice, so a repeated
                            // confirmation leaves the button and layout as they are.
                            if (PlayerPrefs.GetInt("RemoveAds") == 0)
                            {
                                PlayerPrefs.SetInt("RemoveAds",1);
                                ResetPosition();
                                _RemoveAddsButton.gameObject.SetActive(false);
                            }
                            break;
                    }
                }
                break;

            // Any other request type is only logged.
            default: Debug.Log("InAppPurchase()....Invalid received Data");
                break;
        }


    }

    void ResetPosition()
    {
        // Sets x to 0.5 keeping y and z, and copies that position into both animation end points
        // so later entry and exit animations finish there too; the SFX image gets the same
        // treatment.
        _SfxButton.transform.position = new Vector3(0.5f, _SfxButton.transform.position.y, _SfxButton.transform.position.z);
        _SfxButton.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3(0.5f, _SfxButton.transform.position.y, _SfxButton.transform.position.z);
        _SfxButton.GetComponent<MenuItemExitAnim>()._EndPos = new Vector3(0.5f, _SfxButton.transform.position.y, _SfxButton.transform.position.z);

        _SFXImage.transform.position = new Vector3(0.5f, _SFXImage.transform.position.y, _SFXImage.transform.position.z);
        _SFXImage.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3(0.5f, _SFXImage.transform.position.y, _SFXImage.transform.position.z);
        _SFXImage.GetComponent<MenuItemExitAnim>()._EndPos = new Vector3(0.5f, _SFXImage.transform.position.y, _SFXImage.transform.position.z);

        
    }
}
