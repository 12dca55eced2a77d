using UnityEngine;

/// <summary>
/// Knows whether the game is a normal one or a cash-play match, and holds the ads back during a
/// match. The cash-play service hands a paid match over through StartCashGame.
/// </summary>
public class CashPlayModeHandler : MonoBehaviour
{
	public enum GamePlayMode
	{
		NormalMode,
		CashPlayMode
	}

	public static CashPlayModeHandler _Instance = null;

	public GamePlayMode _emGamePlayMode;
	public bool _CashplayClosedFrombg;

	void Awake()
	{
		_Instance = this;
	}

	public void OnShowBannerAds(bool pShow, bool pTop)
	{
		if (pShow && pTop && _emGamePlayMode == GamePlayMode.NormalMode)
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
	}

	public void OnShowFullAds(bool pShow)
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = pShow && _emGamePlayMode == GamePlayMode.NormalMode
			? eEXTERNAL_BackGround_FullAds.Activate : eEXTERNAL_BackGround_FullAds.Deactivate;
	}

	/// <summary>
	/// A paid match is an Arcade game without ads.
	/// </summary>
	public void StartCashGame()
	{
		_emGamePlayMode = GamePlayMode.CashPlayMode;
		_CashplayClosedFrombg = false;
		BBEventManager.GameMode = egGameMode.Arcade;
		BBGameManager.Instance.LoadGamePlayScreen();
	}

	/// <summary>
	/// A match that goes to the background ends, and BBGameManager submits 0 for it.
	/// </summary>
	void OnApplicationPause(bool pPaused)
	{
		if (pPaused && _emGamePlayMode == GamePlayMode.CashPlayMode
			&& (BBEventManager.GameState == egGameState.GamePlay || BBEventManager.GameState == egGameState.Pause))
		{
			_CashplayClosedFrombg = true;
			BBEventManager.GameOverTrigger();
		}
	}
}
