/*
 * Covers the screens that stop or end play: pause with its resume, restart and home choices, game
 * over, and cash play matches. Game over shows the best score and its stamp, sends the score and
 * may ask for a rating. Each test reaches its screen through taps or waits. It then reads the
 * printed platform and cashplay lines, the GUI text and the prefs.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	[Fact]
	public void PauseStopsTheGameAndResumeRestartAndHomeEachLeaveItTheirWay()
	{
		StartArcade();
		Do("tap PauseButton", "wait 0.5");
		Assert.Equal(egGameState.Pause, BBEventManager.GameState);
		float sfTime = Score.SessionTime;
		// While paused, a second pause tap, a swipe and a second of waiting neither shoot nor run
		// the clock. Only one pause screen exists.
		Assert.DoesNotContain("Shoot", Do("tap PauseButton", "swipe 0.1 0.2 0.1 0.6", "wait 1"));
		Assert.Equal(sfTime, Score.SessionTime);
		Assert.Single(Host.Objects, go => go.name == "PauseScreen(Clone)");
		Do("tap MusicButton");
		Assert.Equal("music_off", Image("MusicButton"));

		// Resuming shows no fullscreen ad and closes the pause screen. The clock runs again, so
		// SessionTime drops below the paused value.
		string sOut = Do("tap ResumeButton", "wait 0.5");
		Assert.DoesNotContain("Show_FullScreen_Ads", sOut);
		Assert.Null(Find<PauseGUIItemsManager>("PauseScreen(Clone)"));
		Assert.True(Score.SessionTime < sfTime);
		Assert.Contains("sound: Shoot", Miss());

		Do("back", "wait 0.5");
		// Restarting from pause shows a fullscreen ad and begins a new round with a full timer.
		// Going home shows the same ad and drops the gameplay screen.
		sOut = Do("tap RestartButton", "wait 1");
		Assert.Contains("platform: Show_FullScreen_Ads 2", sOut);
		Assert.Contains("sound: CrowdCheer", sOut);
		Assert.Equal(egGameState.GamePlay, BBEventManager.GameState);
		Assert.Equal("59", Text("TimeValue"));

		Do("back", "wait 0.5");
		Assert.Contains("platform: Show_FullScreen_Ads 2", Do("tap HomeButton", "wait 1"));
		Assert.Null(Find<GamePlayGUIItemsManager>("GamePlayScreenAds(Clone)"));
		Assert.Equal(GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled, Find<HomeScreenGUIItemsManager>("HomeScreen(Clone)").meState);
	}
}

public class GameOverTests : GameTest
{
	[Fact]
	public void GameOverShowsTheResultStoresANewBestScalesItsStampAndSendsTheScore()
	{
		StartArcade();
		Goal();
		// When the 60 s run out the game ends. The one goal gives 1 goal and 10 points, both in
		// the sent score and in the stored arcade best.
		string sOut = Do("wait 60");
		Assert.Contains("platform: Send_Score 1_10", sOut);
		Assert.Equal("1", Text("TotalGoals"));
		Assert.Equal("10", Text("TotalScore"));
		Assert.Equal(10, PlayerPrefs.GetInt("ArcadeHighestScore"));
		Assert.True(Shown("NewBestStamp"));
		// The stamp is checked mid-animation, between 1% and 99% of full size.
		Assert.InRange(Find<Transform>("NewBestStamp").localScale.x, 0.01f, 0.99f);
		Assert.DoesNotContain("RateApplication", sOut);
		Assert.Contains("platform: Show_Score", Do("tap LeaderBoardButton"));

		// A scoreless restart shows 0 and no stamp, and the stored best is kept.
		Do("tap RestartButton", "wait 62");
		Assert.Equal("0", Text("TotalScore"));
		Assert.False(Shown("NewBestStamp"));
		Assert.Equal(10, PlayerPrefs.GetInt("ArcadeHighestScore"));

		Assert.Contains("platform: Show_FullScreen_Ads 3", Do("back", "wait 1"));
		Assert.NotNull(Find<HomeScreenGUIItemsManager>("HomeScreen(Clone)"));
	}

	[Fact]
	public void EveryFifthGameOverAsksForARatingAndClassicKeepsItsOwnBest()
	{
		Do("tap ClassicButton", "wait 1");
		string sOut = string.Empty;
		// Five classic games of three misses each, the first with a goal. Four of them send a
		// score of 0, and the rating prompt comes once, after the last score is sent.
		for (int i = 0; i < 5; i++)
			sOut += Do("tap RestartButton", "wait 1") + (i == 0 ? Goal() : "") + Miss() + Miss() + Miss() + Do("wait 0.5");
		Assert.Equal(4, Count(sOut, "platform: Send_Score 2_0"));
		Assert.Equal(1, Count(sOut, "platform: RateApplication"));
		Assert.True(sOut.IndexOf("platform: RateApplication") > sOut.LastIndexOf("platform: Send_Score"));
		// Each mode keeps its own best, so the classic 10 leaves the arcade key at 0.
		Assert.Equal(10, PlayerPrefs.GetInt("ClassicHighestScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("ArcadeHighestScore"));
	}
}

public class CashPlayTests : GameTest
{
	[Fact]
	public void UnpaidNoMatchStartsAndAPaidMatchSubmitsItsScoreInsteadOfTheGameOverScreen()
	{
		// Without a paid fee no match starts, and home stays settled.
		Assert.Contains("cashplay: entry fee unpaid, no match", Do("tap CashPlayButton", "wait 1"));
		Assert.Null(Find<GamePlayGUIItemsManager>("GamePlayScreen(Clone)"));
		Assert.Equal(GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled, Find<HomeScreenGUIItemsManager>("HomeScreen(Clone)").meState);

		CashPlayHandler.instance.SetFeePaid(true);
		// A paid match plays as arcade with no banner and background ads off. When its time runs
		// out, the score goes to the match instead of the game-over screen.
		string sOut = Do("tap CashPlayButton", "wait 1");
		Assert.NotNull(Find<GamePlayGUIItemsManager>("GamePlayScreen(Clone)"));
		Assert.DoesNotContain("Show_Banner_Top_Ads", sOut);
		Assert.Equal(eEXTERNAL_BackGround_FullAds.Deactivate, ExternalInterfaceHandler.Instance.ExternalBackGroundAds);
		Assert.Equal(egGameMode.Arcade, BBEventManager.GameMode);
		Goal();
		sOut = Do("wait 60");
		Assert.Contains("cashplay: score submitted 10", sOut);
		Assert.Equal(new[] { 10 }, CashPlayHandler.instance.SubmittedScores);
		Assert.Null(Find<GameOverGUIItemsManager>("GameOverScreen(Clone)"));
	}

	[Fact]
	public void AMatchLeftForTheBackgroundSubmitsZero()
	{
		CashPlayHandler.instance.SetFeePaid(true);
		// Going to the background before a match submits nothing. Going during one submits 0 and
		// ends the game, even after a goal.
		Do("background", "foreground");
		Assert.Empty(CashPlayHandler.instance.SubmittedScores);
		Do("tap CashPlayButton", "wait 1");
		Goal();
		Do("background", "foreground");
		Assert.Equal(new[] { 0 }, CashPlayHandler.instance.SubmittedScores);
		Assert.Equal(egGameState.GameOver, BBEventManager.GameState);
	}
}
