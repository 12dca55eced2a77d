/*
 * Tracks score, goal streaks and missed shots for a session, and in Arcade mode runs a 60-second
 * countdown. Awake caches the sibling BBGameManager and BBLevelManager, subscribes to pause and
 * resume events and disables the component, so Update does nothing until Init resets the counters
 * and re-enables it. UpdateScore is called once per shot result: it updates counters by game mode,
 * moves the player, awards points from the _GoalScore table times miScoreMultiplier, and gives
 * control back. GeneratePoint spawns a point prefab that flies toward the score, multiplier or
 * time display.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BBScoreHandler : MonoBehaviour
{
	#region Game Parameters Class
	
	[System.Serializable]
	public class TimeBonusHandler
	{
		public int	   _ReqContinuousGoalCount = 0;
		public int	   _BonusTime			   = 0;
	}
	
	[System.Serializable]
	public class GoalScoreHandler
	{
		public egGoalType   _GoalType		= 0;
		public int		    _GoalScore		= 0;
	}
	#endregion
	
	#region Public Variables
	
	public List<TimeBonusHandler> _TimeBonus = new List<TimeBonusHandler>();
	/// <summary>
	/// UpdateScore uses only the first entry whose type matches; a goal type with no entry earns no
	/// score points.
	/// </summary>
	public List<GoalScoreHandler> _GoalScore = new List<GoalScoreHandler>();

	public GamePlayGUIItemsManager	_GamePlayManager	= null;
	public GameObject				_Pointprefab		= null;
	
	/// <summary>
	/// Seconds left, counted down only in Arcade mode; Init sets it back to 60.
	/// </summary>
	public	float   SessionTime		  = 60;
	public	int     _TotalScore		   = 0;
	public	int     _TotalGoals		   = 0;
	/// <summary>
	/// A miss subtracts one here and UpdateScore then adds one back, so a miss leaves it unchanged
	/// and any other result adds one.
	/// </summary>
	public	int     _TotalGoalCount	   = 0;
	/// <summary>
	/// Reset to 1 by Init and by every miss, before the miss's own score is computed.
	/// </summary>
	public	int     miScoreMultiplier	 = 1;
	public	int		miMissedShotCount	 = 0;
	public	GameObject   _RingEffectPrefab	   = null;
	#endregion
	
	#region Private Variables
	
	GameObject	mRingEffect			= null;
	
	BBGameManager  mGameManager		   = null;
	BBLevelManager mLevelManager		 = null;
	
	int    miContinuousGoalCount = 0;
	/// <summary>
	/// Next whole second at which the countdown sound plays, from 5 down to 0.
	/// </summary>
	int    miBeepTime			   = 5;
	
	/// <summary>
	/// Set by a non-Arcade life refund and cleared when GeneratePoint shows the matching BonusTime
	/// point.
	/// </summary>
	bool mbIsAddedLife			   = false;
	
	Vector3 startPoint				   = Vector3.zero;
	Vector3 targetPoint				   = Vector3.zero;
	GameObject temp					   = null;
	
	#endregion
	
	#region Start

	public void Awake()
	{
		mGameManager = GetComponent<BBGameManager>();
		mLevelManager = GetComponent<BBLevelManager>();
		
		BBEventManager.GamePause += new BBEventManager.GameEvent(ScoreHandlerOnPause);
		BBEventManager.GameResume += new BBEventManager.GameEvent(ScoreHandlerOnResume);
		
		// Keeps the countdown from running before Init.
		this.enabled = false;
	}
	
	public void Init ()
	{
		this.enabled = true;
		
		// The ring effect is created once and reused by later Init calls.
		if(mRingEffect == null)
		{
			mRingEffect = Instantiate(_RingEffectPrefab) as GameObject;
		}
		
		mRingEffect.SetActive(false);

		miScoreMultiplier = 1;
		SessionTime = 60;
		
		_TotalScore = 0;
		_TotalGoals = 0;
		_TotalGoalCount = 0;
		miBeepTime = 5;
		miMissedShotCount = 0;
		
		miContinuousGoalCount = 0;
		
		this.enabled = true;
	}
	#endregion
	
	#region Update
	void Update()
	{
		if(BBEventManager.GameMode == egGameMode.Arcade)
		{
			if(SessionTime <= 0)
			{
				//END GAME
				SessionTime = 0;
				// Disabling here makes the game-over trigger fire only once.
				this.enabled = false;
				SoundManager.Instance.PlaySFX("GameOverBuzzer");
				BBEventManager.GameOverTrigger();
			}
			else
			{
				SessionTime -= Time.deltaTime;
				// Example: at 5.98 the cast gives 5, which equals miBeepTime, so the sound plays
				// and miBeepTime drops to 4; later frames at 5.x no longer match.
				if((int)SessionTime == miBeepTime)
				{
					miBeepTime--;
					
					SoundManager.Instance.PlaySFX("NCountDown");
				}
			}
		}
	}
	#endregion
	
	#region Public Functions
	public void UpdateScore (egGoalType pGoalType)
	{
		if(BBEventManager.GameMode == egGameMode.Arcade)
		{
			// Normal and BoardToRing change no counters but are still scored below.
			switch(pGoalType)
			{
			case egGoalType.Normal:
			break;
			
			case egGoalType.BoardToRing:
			break;
			
			case egGoalType.Direct:
				_TotalGoals++;
				miContinuousGoalCount++;
				
				// Runs after the streak increment, so it sees the new streak length.
				CheckTimeBonus();
				
				miMissedShotCount = 0;
			
				mLevelManager.RemoveCurrentPosAfterGoal();
				mGameManager.SetControllerPos (mLevelManager.GetPlayerNewPos);
			break;
			
			case egGoalType.Missed:
				_TotalGoalCount--;
				
				miContinuousGoalCount = 0;
				miScoreMultiplier = 1;
				mRingEffect.SetActive (false);

				miMissedShotCount ++;
				// Two misses with no direct goal between them move the player to a new position.
				if(miMissedShotCount == 2)
				{
					//ON TWO MISSED CHANCES
					miMissedShotCount = 0;
					mGameManager.SetControllerPos (mLevelManager.GetPlayerNewPos);
				}
			
				UpdateUI ();
			break;
			}
		}
		else
		{
			switch(pGoalType)
			{		
			case egGoalType.Direct:
				_TotalGoals++;
				miContinuousGoalCount++;
				
				// Every third goal in a row refunds one miss if any. Example: misses 1, streak 3,
				// so misses become 0 and the flag lets CheckTimeBonus show its BonusTime point.
				if(miContinuousGoalCount % 3 == 0 && miMissedShotCount > 0)
				{
					mbIsAddedLife = true;
					miMissedShotCount--;
				}
				CheckTimeBonus();
				
				mLevelManager.RemoveCurrentPosAfterGoal();
				mGameManager.SetControllerPos (mLevelManager.GetPlayerNewPos);
				break;
				
			case egGoalType.Missed:
				_TotalGoalCount--;

				miContinuousGoalCount = 0;
				miScoreMultiplier = 1;
				mRingEffect.SetActive (false);
				
				miMissedShotCount ++;
				
				// The third miss triggers game over, yet the life decrease, move and UI update
				// below still run.
				if(miMissedShotCount.Equals (3))
				{
					//PLAYER LIFE IS OVER: GAME OVER
					miMissedShotCount = 0;
					BBEventManager.GameOverTrigger();
				}
				
				if(_GamePlayManager != null)
				{
					_GamePlayManager.DecreaseLife();
				}
				
				mGameManager.SetControllerPos (mLevelManager.GetPlayerNewPos);
				UpdateUI ();
				break;
			}
		}
#region NEW POINTS SYSTEM
		_TotalGoalCount ++;
		
		foreach (GoalScoreHandler vTempGoalHandler in _GoalScore)
		{
			if(vTempGoalHandler._GoalType == pGoalType)
			{
				GeneratePoint (PointsGUIItemsManager.PointType.Score, vTempGoalHandler._GoalScore * miScoreMultiplier);
				break;
			}
		}
#endregion
		mGameManager.ActivateControl ();
	}
	
	void CheckTimeBonus ()
	{
		//Add a multiplier value of +1 to the multiplier count
		GeneratePoint (PointsGUIItemsManager.PointType.Multiplier, 1);
		
		// Every third goal in a row shows the ring effect and sends a BonusTime point worth 3.
		if(miContinuousGoalCount % 3 == 0)
		{			
			mRingEffect.SetActive (true);
			
			GeneratePoint (PointsGUIItemsManager.PointType.BonusTime, 3);
		}
	}
	
#endregion
	#region Other Methods	
	
	void GeneratePoint (PointsGUIItemsManager.PointType pPointType, int pValue)
	{
		// If the current screen has no GamePlayGUIItemsManager, no point is spawned.
		GamePlayGUIItemsManager vGamePlayManager = mGameManager._MainScreenManager.mcurGUIItemsManager.GetComponent<GamePlayGUIItemsManager>();
		if(vGamePlayManager == null)
			return;
		
		temp = Instantiate (_Pointprefab) as GameObject;
		PointsGUIItemsManager vTempPrefabScript = temp.GetComponent<PointsGUIItemsManager>();
		
		switch(pPointType)
		{
		case PointsGUIItemsManager.PointType.Score:
			startPoint.y = 0.76f;
			startPoint.x = 0.5f;
			
			targetPoint = vGamePlayManager._ScoreValue.transform.position;
			
			vTempPrefabScript.SetValues (pValue, startPoint, targetPoint, this, 0.5f, pPointType);
		break;
		case PointsGUIItemsManager.PointType.Multiplier:
			startPoint.y = 0.60f;
			startPoint.x = 0.50f;
			
			targetPoint = vGamePlayManager._MultiplierValue.transform.position;
			
			vTempPrefabScript.SetValues (pValue, startPoint, targetPoint, this, 0.5f, pPointType);
		break;
		
		case PointsGUIItemsManager.PointType.BonusTime:
			// Outside Arcade mode the BonusTime point only gets values when a life was just
			// refunded.
			if(BBEventManager.GameMode == egGameMode.Arcade)
			{
				startPoint.y = 0.68f;
				startPoint.x = 0.50f;
				
				targetPoint = vGamePlayManager._TimeValue.transform.position;
				
				vTempPrefabScript.SetValues (pValue, startPoint, targetPoint, this, 0.5f, pPointType);
			}
			else if(mbIsAddedLife)
			{
				startPoint.y = 0.68f;
				startPoint.x = 0.50f;
				
				targetPoint = vGamePlayManager._TimeValue.transform.position;
				
				vTempPrefabScript.SetValues (pValue, startPoint, targetPoint, this, 0.5f, pPointType);
				mbIsAddedLife = false;
			}
		break;
		}
	}
	
	/// <summary>
	/// Both helpers do nothing when no GUI manager is assigned.
	/// </summary>
	public void UpdateUI()
    {
        if (_GamePlayManager != null)
            _GamePlayManager.UpdateDisplayValues();
    }
    public void AddLifeForClassicMode()
    {
        if (_GamePlayManager != null)
            _GamePlayManager.AddLife();
    }
	#endregion
	
	#region Pause/Resume
	/// <summary>
	/// Disabling stops Update, which freezes the countdown until resume.
	/// </summary>
	public void ScoreHandlerOnPause()
	{
		this.enabled = false;
	}
	
	public void ScoreHandlerOnResume()
	{
		this.enabled = true;
	}
	#endregion
}
