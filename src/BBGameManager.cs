/*
 * Coordinates a round. Awake subscribes to the start, game over, pause and resume events. Each
 * shot goes through ActivateControl, which aims the controller at the basket, swings the basket
 * around the goal point to face the player, spawns a new ball and hands it with the camera to the
 * flick handler. Pause and resume toggle screen input, and game over either opens the game over
 * screen or submits a score through the cash play handler.
 */
using UnityEngine;

public class BBGameManager : MonoBehaviour {

    public GameObject _goNet;

    public ScreenManager _MainScreenManager;
    public GameObject _loadingScreenPrefab;

    public GameObject _ballPrefab;

    public FlickHandler _FlickHandler;
    public Transform _Controller, _Player;
    public Camera _UserCamera;
    public Transform _Basket, _GoalObj;
    Vector3 mv3CameDefaultLocalPos, mv3CameDefaultLocalAngle, mv3BasketCutOff;

    private BBScoreHandler mScoreManager;
    private BBLevelManager mLevelManager;
    GameObject _CreatedBall;

    public GameObject BGMusic;
    public GameObject SFXSounds;

    public ScreenManager _PopupScreenManager;

    public static BBGameManager Instance = null;

    void Awake() {
        Instance = this;
        Application.targetFrameRate = 60;

        BBEventManager.GameStart += GameStart;
        BBEventManager.GameOver += GameOver;
        BBEventManager.GamePause += GamePause;
        BBEventManager.GameResume += GameResume;

        // This is the horizontal offset of the basket from the goal point at basket height; its
        // length is the radius that ActivateControl keeps the basket at.
        Vector3 sv3Temp = _GoalObj.position;
        sv3Temp.y = _Basket.position.y;
        mv3BasketCutOff = _Basket.position - sv3Temp;

        Vector3 sv3Dir = _Basket.position - _Controller.position;
        sv3Dir.y = 0f;
        _Controller.forward = sv3Dir;

        mScoreManager = GetComponent<BBScoreHandler>();
        mLevelManager = GetComponent<BBLevelManager>();

		_goNet.GetComponent<InteractiveCloth>().enabled = false;
        Destroy(_goNet.GetComponent<ClothRenderer>());
        _goNet.GetComponent<MeshRenderer>().enabled = true;
    }

    void Start() {
        SoundManager.Instance.PlayBGMusic("NGameTune", 0.7f);

        mv3CameDefaultLocalPos = _UserCamera.transform.localPosition;
        mv3CameDefaultLocalAngle = _UserCamera.transform.localEulerAngles;
        LoadMainScreen();
    }

    public void SetControllerPos(Vector3 pPos) {
        _Controller.position = pPos;
    }

    public void ActivateControl() {
        Vector3 sv3Dir = _Basket.position - _Controller.position;
        sv3Dir.y = 0f;
        _Controller.forward = sv3Dir;

        Vector3 sv3Temp = _GoalObj.position;
        sv3Temp.y = _Basket.position.y;
        // Puts the basket on the line from the goal point toward the controller: goal point
        // (0,3,10), controller (0,1,0) and offset length 0.5 give (0,3,9.5).
        _Basket.position = sv3Temp + (new Vector3(_Controller.position.x, sv3Temp.y, _Controller.position.z) - sv3Temp).normalized * mv3BasketCutOff.magnitude;

        // A thrown ball is renamed by StartCameraFollow and removes itself, so only an unthrown
        // ball is destroyed here.
        if (_CreatedBall != null && _CreatedBall.name == "BasketBall")
            Destroy(_CreatedBall);

        _CreatedBall = Instantiate(_ballPrefab) as GameObject;
        _CreatedBall.name = "BasketBall";
        // The collider stays off and the ball stays parked far away until the throw moves it to
        // the player's ball and FlickObject turns the collider on.
        _CreatedBall.collider.enabled = false;
        _CreatedBall.transform.position = 100f * Vector3.one;

        _CreatedBall.GetComponent<BBFlickItemHandler>().Initialize(gameObject, _UserCamera.transform);
        
        _UserCamera.transform.localPosition = mv3CameDefaultLocalPos;
        _UserCamera.transform.localEulerAngles = mv3CameDefaultLocalAngle;
        _FlickHandler.ActivateUserControl(_CreatedBall.transform,
                                        _UserCamera.transform,
                                        _Basket.position);

        // Aims again because the basket has just moved.
        sv3Dir = _Basket.position - _Controller.position;
        sv3Dir.y = 0f;
        _Controller.forward = sv3Dir;
    }

    private void GameStart() {
        // Level init places the controller before ActivateControl reads its position.
        GetComponent<BBLevelManager>().Init();
        GetComponent<BBScoreHandler>().Init();

        SoundManager.Instance.PlaySFX("CrowdCheer", 1f);

        ActivateControl();
    }

    private void GameOver() {
        if (CashPlayModeHandler._Instance._emGamePlayMode == CashPlayModeHandler.GamePlayMode.NormalMode) {
            _MainScreenManager.LoadScreen("GameOverScreen");
        } else {
            // A cash play session closed from the background submits 0 instead of the total.
            if (CashPlayModeHandler._Instance._CashplayClosedFrombg) {
                CashPlayHandler.instance.SubmitScore(0);
            } else {
                CashPlayHandler.instance.SubmitScore(BBGameManager.Instance.GetComponent<BBScoreHandler>()._TotalScore);
            }
        }
    }

    private void GamePause() {
        _MainScreenManager.DisableInput();
    }

    private void GameResume() {
        _MainScreenManager.EnableInput();
    }

    public void LoadGamePlayScreen() {
        if (CashPlayModeHandler._Instance._emGamePlayMode == CashPlayModeHandler.GamePlayMode.NormalMode)
        {
            // A missing RemoveAds key reads as 0 and so loads the ad version.
            if(PlayerPrefs.GetInt("RemoveAds") == 1)
            {
                Instance._MainScreenManager.LoadScreen("GamePlayScreen");
            } else {
                Instance._MainScreenManager.LoadScreen("GamePlayScreenAds");
            }
            
        }
        else
        {
            Instance._MainScreenManager.LoadScreen("GamePlayScreen");
        }

    }

    public void LoadPauseScreen() {
        _PopupScreenManager.LoadScreen("PauseScreen");
    }

    public void LoadMainScreen() {
        _MainScreenManager.LoadScreen("HomeScreen");
    }
}
