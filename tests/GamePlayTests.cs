/*
 * Plays arcade and classic rounds through tap, swipe, hit and wait commands. It reads the printed
 * sound and platform lines, the GUI text and the object state. A round follows one path: a shot,
 * then a goal or a landing on the court, then a short wait while the next ball is readied. The
 * base's Shoot, Goal and Miss wrap that sequence, so the timings asserted here follow its waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArcadeTests : GameTest
{
	[Fact]
	public void ArcadeStartsOnceTheOverlayHasEntered()
	{
		// A back press while the gameplay overlay is still entering does not pause. The ads
		// variant of the screen is used because no purchase pref is set.
		string sOut = Do("tap ArcadeButton", "back", "wait 0.1");
		Assert.Equal(egGameMode.Arcade, BBEventManager.GameMode);
		Assert.NotNull(Find<GamePlayGUIItemsManager>("GamePlayScreenAds(Clone)"));
		Assert.DoesNotContain("CrowdCheer", sOut);

		// The crowd cheer and the GamePlay state arrive only once the overlay has entered, about
		// half a second in.
		sOut = Do("wait 0.4");
		Assert.Contains("sound: CrowdCheer", sOut);
		Assert.Equal(egGameState.GamePlay, BBEventManager.GameState);
		Assert.Null(Find<PauseGUIItemsManager>("PauseScreen(Clone)"));
		Assert.Equal("0", Text("ScoreValue"));
		Assert.Equal("X 1", Text("MultiplierValue"));
		Assert.Equal("59", Text("TimeValue"));
		// Arcade hides the life bar, and the first spot lies on the 5-unit arc.
		Assert.False(Shown("LifeBar1Active"));
		Assert.Equal(5f, Across(Find<Transform>("Goal").position, Controller.position), 3);
		Assert.True(Find<Renderer>("PlayerBall").enabled);
		Assert.False(Find<Renderer>("BasketBall").enabled);
	}

	[Fact]
	public void AnUpwardSwipeShootsTheBallOnAPathThroughTheBasket()
	{
		StartArcade();
		// A downward swipe does not shoot, and no thrown ball appears.
		Assert.DoesNotContain("Shoot", Do("swipe 0.5 0.6 0.5 0.2", "wait 1"));
		Assert.Null(Find<Rigidbody>("FlickedBall"));

		Do("swipe 0.5 0.2 0.5 0.6");
		// The pause button moves off screen as soon as the upward swipe is taken, before the throw
		// sound 0.6 s later.
		Assert.True(Find<Transform>("PauseButton").position.x < 0f);
		Assert.Contains("sound: Shoot", Do("wait 0.6"));
		Rigidbody sBall = Find<Rigidbody>("FlickedBall");
		Assert.False(sBall.isKinematic);
		Assert.True(sBall.collider.enabled);
		Assert.False(Find<Renderer>("PlayerBall").enabled);

		// Under gravity alone the ball passes the basket's point.
		Vector3 sFrom = sBall.transform.position, sTo = Find<Transform>("Basket").position, sVelocity = sBall.velocity;
		// Compares on the ground plane: the throw must point at the basket within 1°. The height
		// after the flat travel time under 9.81 gravity must come within 5 cm of the basket's.
		Vector3 sFlat = new Vector3(sTo.x - sFrom.x, 0f, sTo.z - sFrom.z), sFlatVelocity = new Vector3(sVelocity.x, 0f, sVelocity.z);
		Assert.True(Vector3.Angle(sFlat, sFlatVelocity) < 1f);
		float sfTime = sFlat.magnitude / sFlatVelocity.magnitude;
		Assert.InRange(sFrom.y + sVelocity.y * sfTime - 9.81f / 2f * sfTime * sfTime, sTo.y - 0.05f, sTo.y + 0.05f);

		// The camera moves in the 0.2 s after the throw.
		Vector3 sCamera = Find<Transform>("UserCamera").position;
		Do("wait 0.2");
		Assert.NotEqual(sCamera, Find<Transform>("UserCamera").position);

		// A quick tap on the next ball carries no swipe, so the last throw's end point is not reused.
		Do("hit Basketcourt", "wait 0.6");
		QuickTap(0.5f, 0.2f);
		Assert.DoesNotContain("Shoot", Do("wait 1"));
	}
}

public class ScoringTests : GameTest
{
	[Fact]
	public void AGoalCountsOnLandingAndEveryThirdInARowLightsTheRingAndAddsTime()
	{
		StartArcade();
		Shoot();
		Vector3 sSpot = Controller.position;
		// The goal plays its sound, spawns the particle and shakes the camera, but the score still
		// reads 0 until the landing.
		Assert.Contains("sound: Goal", Do("goal"));
		Assert.NotNull(Find<Transform>("GoalParticle(Clone)"));
		Assert.NotNull(Find<CameraShake>("UserCamera"));
		Assert.Contains("sound: Goal_Crowd_Cheer", Do("wait 0.35"));
		Assert.Equal("0", Text("ScoreValue"));

		// Landing adds 10 at X 1 and raises the multiplier to X 2. It also moves the player and
		// brings back the pause button and a fresh ball.
		Do("hit Basketcourt", "wait 0.6");
		Assert.Equal("10", Text("ScoreValue"));
		Assert.Equal("X 2", Text("MultiplierValue"));
		Assert.NotEqual(sSpot, Controller.position);
		Assert.NotNull(Find<BBFlickItemHandler>("BasketBall"));
		Assert.Equal(0.9f, Find<Transform>("PauseButton").position.x);
		Assert.False(Find<Transform>("RingEffect(Clone)").gameObject.activeSelf);

		// The second goal adds 10 × 2 = 20 for 30. The third adds 10 × 3 = 30 for 60, lights the
		// ring and raises the multiplier to X 4.
		Goal();
		Assert.Equal("30", Text("ScoreValue"));
		Shoot();
		// SessionTime falls as the clock runs. The three seconds added for the streak, less the
		// 1.1 s of waits, leave a rise of about 1.9.
		float sfTime = Score.SessionTime;
		Do("goal", "wait 0.5", "hit Basketcourt", "wait 0.6");
		Assert.Equal("60", Text("ScoreValue"));
		Assert.Equal("X 4", Text("MultiplierValue"));
		Assert.True(Find<Transform>("RingEffect(Clone)").gameObject.activeSelf);
		Assert.InRange(Score.SessionTime - sfTime, 3f - 1.2f, 3f - 1f);
	}

	[Fact]
	public void AMissResetsTheStreakTwoMoveThePlayerAndContactsSoundOncePerWindow()
	{
		StartArcade();
		Goal();
		Shoot();
		// Two rim hits sound once, and so do two board hits. A rim hit 0.35 s later sounds again.
		string sOut = Do("hit Object001", "hit Object001", "hit poll_V002", "hit poll_V002", "wait 0.35", "hit Object001");
		Assert.Equal(2, Count(sOut, "sound: RimBounce"));
		Assert.Equal(1, Count(sOut, "sound: BoardBounce"));

		Vector3 sSpot = Controller.position;
		// A landing with no goal plays the bounce and then the miss sound and resets the
		// multiplier. On this first miss the player stays where they were.
		Assert.Contains("sound: Ball Bounce\nsound: NMissed", Do("hit Basketcourt"));
		GameObject sLanded = Find<Transform>("FlickedBall").gameObject;
		Assert.Equal("X 1", Text("MultiplierValue"));
		Assert.Equal(sSpot, Controller.position);
		// A second contact with the court reports no second miss. The landed ball is destroyed
		// between 1.9 and 2.1 s later.
		Assert.DoesNotContain("NMissed", Do("hit Basketcourt"));
		Do("wait 1.9");
		Assert.False(sLanded == null);
		Do("wait 0.2");
		Assert.True(sLanded == null);

		// The next miss in a row moves the player, and the earlier goal's 10 stays.
		Miss();
		Assert.NotEqual(sSpot, Controller.position);
		Assert.Equal("10", Text("ScoreValue"));
	}

	[Fact]
	public void ArcadeTimerTurnsYellowThenRedBeepsFromFiveAndEndsTheGame()
	{
		StartArcade();
		Assert.Equal("timer_green", Image("TimerBG"));
		// At 49 s the timer background turns yellow and at 54 s red. The next six seconds give six
		// beeps and one buzzer as the game ends.
		string sOut = Do("wait 49");
		Assert.Equal("timer_yellow", Image("TimerBG"));
		sOut += Do("wait 5");
		Assert.Equal("timer_red", Image("TimerBG"));
		Assert.DoesNotContain("GameOverBuzzer", sOut);
		sOut += Do("wait 6");
		Assert.Equal(6, Count(sOut, "sound: NCountDown"));
		Assert.Equal(1, Count(sOut, "sound: GameOverBuzzer"));
		Assert.Equal(egGameState.GameOver, BBEventManager.GameState);
		Assert.NotNull(Find<GameOverGUIItemsManager>("GameOverScreen(Clone)"));
	}

	[Fact]
	public void ClassicLosesALifePerMissWinsOneBackAfterThreeGoalsAndEndsOnTheThirdMiss()
	{
		// Classic shows no timer and starts with three lives. Unlike arcade, its first miss
		// already moves the player.
		Do("tap ClassicButton", "wait 1");
		Assert.False(Shown("TimeValue"));
		Assert.True(Shown("LifeBar3Active"));
		Vector3 sSpot = Controller.position;
		Miss();
		Assert.False(Shown("LifeBar3Active"));
		Assert.NotEqual(sSpot, Controller.position);

		// Two goals after the lost life do not restore it, but the third does.
		Goal();
		Goal();
		Assert.False(Shown("LifeBar3Active"));
		Goal();
		Assert.True(Shown("LifeBar3Active"));

		// Three more misses empty the bar. Only the third ends the game and sends a score with the
		// 2_ prefix.
		Miss();
		Miss();
		Assert.Null(Find<GameOverGUIItemsManager>("GameOverScreen(Clone)"));
		Assert.Contains("platform: Send_Score 2_", Miss());
		Assert.Equal(egGameState.GameOver, BBEventManager.GameState);
		Assert.NotNull(Find<GameOverGUIItemsManager>("GameOverScreen(Clone)"));
	}
}
