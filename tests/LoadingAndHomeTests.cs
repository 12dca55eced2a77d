/*
 * Covers startup and the home screen: the loading scene, the music, sound-effect, remove-ads,
 * leaderboard and how-to buttons, and the back key. The loading test skips Program.Start and
 * registers the scenes itself. The home tests start the game and read the platform and sound lines
 * printed along the way. Build type and purchases are changed between taps, and the tests re-enter
 * home to see them take effect.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
	/// <summary>
	/// Passing false skips Program.Start so the loading scene can be started directly.
	/// </summary>
	public LoadingTests() : base(false) { }

	[Fact]
	public void LoadingScreenSpinsItsNeedleThenLeavesForGamePlayWithHomeAndMusic()
	{
		Scenes.Register();
		Host.Start("Loading");
		Do("wait 0.1");
		// After 0.1 s the needle has turned to about 310°, and background ads are off while
		// loading.
		Assert.InRange(Find<Transform>("Needle").localEulerAngles.z, 309f, 311f);
		Assert.Equal(eEXTERNAL_BackGround_FullAds.Deactivate, ExternalInterfaceHandler.Instance.ExternalBackGroundAds);

		// Within a second the loading screen is gone, home has settled and the game tune is
		// playing.
		Do("wait 1");
		Assert.Null(Find<LoadingScreenGUIItemsManager>("LoadingScreen"));
		Assert.NotNull(ExternalInterfaceHandler.Instance);
		Assert.Equal(GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Settled, Find<HomeScreenGUIItemsManager>("HomeScreen(Clone)").meState);
		Assert.Contains("sound: NGameTune", Output);
	}
}

public class HomeTests : GameTest
{
	[Fact]
	public void HomeAsksForAdsShowsTheMuteStatesAndHidesRemoveAdsWhenBoughtOrPro()
	{
		// Startup prints initialize, background ads on and the top banner, in that order.
		Assert.Contains("platform: Initialize\nplatform: BackGroundAds Activate\nplatform: Show_Banner_Top_Ads", Output);
		Assert.Equal("music_on", Image("MusicButton"));
		Assert.Equal("sfx_on", Image("SfxButton"));
		Assert.True(Shown("RemoveAddsButton"));

		// A pro build hides the remove-ads button only after home is re-entered. The button is
		// still shown 0.1 s after going back and gone by 0.3 s.
		ExternalInterfaceHandler.Instance.BuildType = eBuildType.PRO_VERSION;
		Do("tap HowToButton", "wait 0.5", "tap PrevButton", "wait 0.1");
		Assert.True(Shown("RemoveAddsButton"));
		Do("wait 0.2");
		Assert.False(Shown("RemoveAddsButton"));

		ExternalInterfaceHandler.Instance.BuildType = eBuildType.FREE_VERSION;
		// A bought removal hides the button in the free build too, and the sound button moves to
		// the middle, x 0.5.
		PlayerPrefs.SetInt("RemoveAds", 1);
		Do("tap HowToButton", "wait 0.5", "tap PrevButton", "wait 0.5");
		Assert.False(Shown("RemoveAddsButton"));
		Assert.Equal(0.5f, Find<Transform>("SfxButton").position.x);
	}

	[Fact]
	public void MusicAndSfxTogglesMuteAndSwapTheImages()
	{
		Assert.Contains("sound: Click", Do("tap MusicButton"));
		Assert.Equal("music_off", Image("MusicButton"));
		Assert.Contains("sound: Click", Do("tap SfxButton"));
		Assert.Equal("sfx_off", Image("SfxButton"));
		// With sound effects muted the leaderboard tap is silent. Turning music back on restarts
		// the tune.
		Assert.DoesNotContain("sound:", Do("tap LeaderBoardButton"));

		Assert.Contains("sound: NGameTune", Do("tap MusicButton"));
		Assert.Equal("music_on", Image("MusicButton"));
		Do("tap SfxButton");
		Assert.Equal("sfx_on", Image("SfxButton"));
		Assert.Contains("sound: Click", Do("tap LeaderBoardButton"));
	}

	[Fact]
	public void RemoveAdsChangesNothingUnpaidAndRemovesTheAdsOncePaid()
	{
		// While unpaid, the tap asks for the purchase but stores nothing and keeps the button.
		Assert.Contains("platform: InAppNonConsumable 1", Do("tap RemoveAddsButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
		Assert.True(Shown("RemoveAddsButton"));

		NativeInterface.SetPurchasePaid(true);
		Do("tap RemoveAddsButton");
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Assert.False(Shown("RemoveAddsButton"));
		// Once paid, the pref is set and the button hidden. The sound button and the end point of
		// its exit animation both move to x 0.5.
		Assert.Equal(0.5f, Find<Transform>("SfxButton").position.x);
		Assert.Equal(0.5f, Find<MenuItemExitAnim>("SfxButton")._EndPos.x);

		// The paid state also selects the gameplay screen without ads.
		StartArcade();
		Assert.NotNull(Find<GamePlayGUIItemsManager>("GamePlayScreen(Clone)"));
		Assert.Null(Find<GamePlayGUIItemsManager>("GamePlayScreenAds(Clone)"));
	}

	[Fact]
	public void LeaderBoardShowsTheScoresAndBackQuitsTheApp()
	{
		Assert.Contains("platform: Show_Score", Do("tap LeaderBoardButton"));
		Assert.False(Host.HasQuit);
		Assert.Contains("platform: ApplicationQuit", Do("back"));
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void HowToPagesThroughThePicturesLoopsTheHandOnPageOneAndGoesHomePastEitherEnd()
	{
		Do("tap HowToButton", "wait 0.5");
		Assert.Equal("howto_1", Image("DisplayImage"));
		// The hand on page one is replaced within a second, so it loops by being destroyed and
		// recreated.
		BBHandGUIItemManager sFirstHand = Find<BBHandGUIItemManager>("Hand(Clone)");
		Do("wait 1");
		Assert.True(sFirstHand == null);
		Assert.NotNull(Find<BBHandGUIItemManager>("Hand(Clone)"));

		// Page two has no hand, and going back to page one brings one again.
		Do("tap NextButton", "wait 1");
		Assert.Equal("howto_2", Image("DisplayImage"));
		Assert.Null(Find<BBHandGUIItemManager>("Hand(Clone)"));
		Do("tap PrevButton", "wait 0.1");
		Assert.Equal("howto_1", Image("DisplayImage"));
		Assert.NotNull(Find<BBHandGUIItemManager>("Hand(Clone)"));

		// Prev on the first page and Next on the last both close the pages and return home.
		Do("tap PrevButton", "wait 1");
		Assert.Null(Find<HowToGUIItemsManager>("HowToScreen(Clone)"));
		Assert.Null(Find<BBHandGUIItemManager>("Hand(Clone)"));
		Do("tap HowToButton", "wait 0.5", "tap NextButton", "tap NextButton", "wait 0.3");
		Assert.Equal("howto_3", Image("DisplayImage"));
		Do("tap NextButton", "wait 1");
		Assert.Null(Find<HowToGUIItemsManager>("HowToScreen(Clone)"));
		Assert.NotNull(Find<HomeScreenGUIItemsManager>("HomeScreen(Clone)"));
	}
}
