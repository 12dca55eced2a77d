/*
 * Pause menu over play. Awake sets background ads to Activate and shows the music and SFX icons,
 * and entry shows banner and full ads. The resume, restart and home buttons or back record a
 * choice, start the exit and register SelfDestroy; when the exit finishes, the choice resumes,
 * restarts or goes home, then main-screen input is re-enabled.
 */
using UnityEngine;

public class PauseGUIItemsManager : GUIItemsManager
{
    /// <summary>
    /// Set only by the resume button, not by back, and suppresses the full-screen ad request in
    /// OnAnimationComplete.
    /// </summary>
    bool mResume= false;
    enum eSelectionType
    {
        None,
        Home,
        Restart,
        Resume,
        Pause
    }

    eSelectionType meSelectionType = eSelectionType.None;

    /// <summary>
    /// Indexed as 0 music on, 1 music muted, 2 SFX on, 3 SFX muted.
    /// </summary>
    public Texture2D[] _MusicTextures;
    public GUIItemImage _SoundImage;
    public GUIItemImage _SFXImage;
    // Use this for initialization
    void Awake()
    {

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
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
    void Start()
    {
        Init();

    }

    public override void OnSelectedEvent(GUIItem item)
    {

        // Input during entry or exit is ignored, including the audio toggles.
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            SoundManager.Instance.PlaySFX("Click", 1f);
            if (item.name == "ResumeButton")
            {
                mResume = true;
                meSelectionType = eSelectionType.Resume;
                State = eGUI_ITEMS_MANAGER_STATE.Exiting;
                // Only resume sets background ads to Deactivate; restart and home leave them as
                // they are.
                ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
                onExitCompleteCallBack = new actionComplete(SelfDestroy);
            }
            else if (item.name == "RestartButton")
            {
                meSelectionType = eSelectionType.Restart;
                State = eGUI_ITEMS_MANAGER_STATE.Exiting;
                onExitCompleteCallBack = new actionComplete(SelfDestroy);
            }
            else if (item.name == "HomeButton")
            {

                meSelectionType = eSelectionType.Home;
                State = eGUI_ITEMS_MANAGER_STATE.Exiting;
                onExitCompleteCallBack = new actionComplete(SelfDestroy);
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
        }
    }
    public override void OnExitAnimationCompleted()
    {
        CashPlayModeHandler._Instance.OnShowFullAds(false);
        // With no recorded choice, only the ad call above and the input re-enable below run.
        switch (meSelectionType)
        {
            case eSelectionType.Resume:
                BBEventManager.ResumeTrigger();
                break;

            case eSelectionType.Restart:
                BBEventManager.GameStartTrigger();
                BBGameManager.Instance.LoadGamePlayScreen();
                break;

            case eSelectionType.Home:
                BBGameManager.Instance.LoadMainScreen();
                break;

            default: break;
        }

        // Runs for every choice, so input comes back even when the menu leaves for another screen.
        BBGameManager.Instance._MainScreenManager.EnableInput();
    }

    public override void OnBackButton()
    {
        SoundManager.Instance.PlaySFX("Click", 1f);
        // Back resumes like the button but leaves mResume false and background ads unchanged, so
        // OnAnimationComplete still requests the full-screen ad.
        meSelectionType = eSelectionType.Resume;
        State = eGUI_ITEMS_MANAGER_STATE.Exiting;
        onExitCompleteCallBack = new actionComplete(SelfDestroy);

    }

    void SelfDestroy()
    {
        Destroy(gameObject);
    }

    public override void OnEntryAnimationCompleted()
    {
        CashPlayModeHandler._Instance.OnShowBannerAds(true,true);
        
        
        CashPlayModeHandler._Instance.OnShowFullAds(true);
        
    }

    public override void OnAnimationComplete()
    {
        if(!mResume)
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"2", null);		
    }


}
