/*
 * Checks the game's effects, the flick handler and its maths helpers, the event manager's state
 * rules and the level manager's spot arcs. The effects and level tests use the started game. The
 * flick and event tests pass false to the base, so Program.Start is skipped and they build or
 * drive only what they need. Every test class starts with the statics and prefs reset, so no state
 * carries over from one test to the next.
 */
using System.Linq;
using GalriRel;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void TheNetIsPlainTilesCycleTheCameraShakesBackAndSlugfestObjectsGrowThenReset()
	{
		Assert.False(Find<InteractiveCloth>("Net").enabled);
		Assert.Null(Find<ClothRenderer>("Net"));
		Assert.True(Find<MeshRenderer>("Net").enabled);

		Material sCourt = Find<BBTileManager>("CourtTiles")._Mat;
		string sTiles = sCourt.mainTexture.name;
		// Thirty waits of 0.1 s sample the texture for three seconds. A name is appended only when
		// it differs from the last one recorded, so the string lists each change once.
		for (int i = 0; i < 30; i++)
		{
			Do("wait 0.1");
			if (!sTiles.EndsWith(sCourt.mainTexture.name))
				sTiles += " " + sCourt.mainTexture.name;
		}
		// The final tile1 shows that the cycle wraps back to its start rather than stopping at
		// tile3.
		Assert.Equal("tile1 tile2 tile3 tile1", sTiles);

		Transform sCamera = Find<Transform>("UserCamera");
		Vector3 sRest = sCamera.localPosition;
		// Adding the shake by hand starts it straight away. 0.1 s later the camera is off its rest
		// spot, and by 0.3 s it is back exactly and the component has removed itself.
		sCamera.gameObject.AddComponent<CameraShake>();
		Do("wait 0.1");
		Assert.NotEqual(sRest, sCamera.localPosition);
		Do("wait 0.2");
		Assert.Equal(sRest, sCamera.localPosition);
		Assert.Null(Find<CameraShake>("UserCamera"));

		Transform sClick = Find<Transform>("CameraClick"), sParticle = Find<Transform>("Particle");
		// At 5.5 s the click object is still at unit scale. Two seconds on, both it and the
		// particle exceed ten times that, and two seconds more shrink both to zero.
		Do("wait 5.5");
		Assert.Equal(Vector3.one, sClick.localScale);
		Do("wait 2");
		Assert.True(sClick.localScale.x > 10f && sParticle.localScale.x > 10f);
		Do("wait 2");
		Assert.Equal(Vector3.zero, sClick.localScale);
		Assert.Equal(Vector3.zero, sParticle.localScale);
	}
}

public class FlickHandlerTests : GameTest
{
	/// <summary>
	/// Passing false skips Program.Start, so only the scene registered below exists.
	/// </summary>
	public FlickHandlerTests() : base(false) { }

	[Fact]
	public void TheBaseFlickHandlerThrowsOncePerActivation()
	{
		FlickHandler sHandler = null;
		Transform sCamera = null, sBall = null;
		Host.RegisterScene("Flick", () =>
		{
			sCamera = new GameObject("Camera") { tag = "MainCamera" }.transform;
			sCamera.gameObject.AddComponent<Camera>();
			sHandler = new GameObject("FlickHandler").AddComponent<FlickHandler>();
			// Sets bit 8 of the layer mask given to the handler.
			sHandler._ControlPlaneLayer = 1 << 8;
			sHandler._ControlPlaneScale = new Vector3(2f, 2f, 1f);
			sBall = new GameObject("Ball").transform;
			sBall.gameObject.AddComponent<Collider>().enabled = false;
			sBall.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		});
		Host.Start("Flick");
		Assert.False(sHandler.enabled);

		// On level ground the launch speed carries the ball from where it stands to the target.
		sBall.position = new Vector3(0f, 3f, 2f);
		sHandler.ActivateUserControl(sBall, sCamera, new Vector3(0f, 3f, 6f));
		Do("swipe 0.5 0.2 0.5 0.6", "wait 0.1");
		Rigidbody sBody = sBall.rigidbody;
		// The range formula v² · sin(2θ) / g, with θ the handler's projectile angle, must give 4
		// to three places. That is the gap from z 2 to z 6 at equal height.
		Assert.Equal(4f, sBody.velocity.magnitude * sBody.velocity.magnitude * Mathf.Sin(2f * sHandler.mfProjectileAngle * Mathf.Deg2Rad) / 9.81f, 3);
		Assert.False(sBody.isKinematic);
		Assert.True(sBall.collider.enabled);
		// The throw also switches the handler off, which is why the next swipe does nothing.
		Assert.False(sHandler.enabled);

		sBody.velocity = Vector3.zero;
		// A second upward swipe with no new activation leaves the zeroed velocity untouched.
		Do("swipe 0.5 0.2 0.5 0.6", "wait 0.1");
		Assert.Equal(Vector3.zero, sBody.velocity);

		// A quick tap after the next activation carries no swipe of its own, so the ball only drops.
		sHandler.ActivateUserControl(sBall, sCamera, new Vector3(0f, 3f, 6f));
		QuickTap(0.5f, 0.2f);
		Assert.Equal(Vector3.zero, sBody.velocity);
	}

	[Fact]
	public void CorrectionsMoveByTheFactorOfTheGap()
	{
		// A factor of 0.5 turns right halfway toward forward about the up axis, so the result sits
		// 45° from each.
		Vector3 sTurned = Maths.VectorCorrection(Vector3.right, Vector3.forward, Vector3.up, 0.5f);
		Assert.Equal(45f, Vector3.Angle(sTurned, Vector3.right), 3);
		Assert.Equal(45f, Vector3.Angle(sTurned, Vector3.forward), 3);
		// ValueCorrection moves by the factor of the gap: 10 + 0.25 × 10 = 12.5 and 20 − 0.25 × 10
		// = 17.5. A factor of 1 lands exactly on the target.
		Assert.Equal(12.5f, Maths.ValueCorrection(10f, 20f, 0.25f));
		Assert.Equal(17.5f, Maths.ValueCorrection(20f, 10f, 0.25f));
		Assert.Equal(20f, Maths.ValueCorrection(10f, 20f, 1f));
	}

	[Fact]
	public void InclinedPlaneVelocityLandsTheBallOnThePlaneAtTheRangeAndLeavesAtTheLaunchAngle()
	{
		// A unit vector 20° above horizontal in the y–z plane gives the incline's direction.
		Vector3 sPlane = new Vector3(0f, Mathf.Sin(20f * Mathf.Deg2Rad), Mathf.Cos(20f * Mathf.Deg2Rad));
		Vector3 sVelocity = Projectile.InclinedPlaneVelocity(sPlane, Vector3.right, 20f, 30f, 10f, 9.81f);
		// The launch leaves at 30° above the incline, not below it, and with no sideways
		// component.
		Assert.Equal(30f, Vector3.Angle(sVelocity, sPlane), 3);
		Assert.True(sVelocity.y > sPlane.y * sVelocity.magnitude);
		Assert.Equal(0f, sVelocity.x, 5);
		// This is the time to cover the horizontal run 10 · cos 20° at the velocity's z speed. The
		// height reached by then under 9.81 gravity must be 10 · sin 20°, the point 10 along the
		// plane.
		float sfTime = 10f * sPlane.z / sVelocity.z;
		Assert.Equal(10f * sPlane.y, sVelocity.y * sfTime - 9.81f / 2f * sfTime * sfTime, 3);
	}
}

public class EventTests : GameTest
{
	public EventTests() : base(false) { }

	[Fact]
	public void TriggersChangeTheGameStateOnlyWhenTheEventHasASubscriber()
	{
		// With nothing subscribed, none of the three triggers moves the state off None.
		BBEventManager.PauseTrigger();
		BBEventManager.GameOverTrigger();
		BBEventManager.GameStartTrigger();
		Assert.Equal(egGameState.None, BBEventManager.GameState);

		// One counter serves start, pause and resume. GameOver has no subscriber, so its trigger
		// neither counts nor changes the state, and the total is three.
		int siCalls = 0;
		BBEventManager.GameEvent sCount = () => siCalls++;
		BBEventManager.GameStart += sCount;
		BBEventManager.GamePause += sCount;
		BBEventManager.GameResume += sCount;
		BBEventManager.GameStartTrigger();
		Assert.Equal(egGameState.GamePlay, BBEventManager.GameState);
		BBEventManager.PauseTrigger();
		BBEventManager.ResumeTrigger();
		Assert.Equal(egGameState.Pause, BBEventManager.GameState);
		BBEventManager.GameOverTrigger();
		Assert.Equal(egGameState.Pause, BBEventManager.GameState);
		Assert.Equal(3, siCalls);
	}
}

public class LevelTests : GameTest
{
	[Fact]
	public void ArcsWidenUpToTheEndRadiusAndANewSpotIsNeverTheOneJustLeft()
	{
		BBLevelManager sLevels = Find<BBLevelManager>("GameManager");
		Vector3 sGoal = Find<Transform>("Goal").position;
		sLevels.Init();
		// Each LevelUp widens the arc by 2 from 5 until it reaches 9, where the fourth level
		// stays. Every arc holds five spots at height 1, and none lies past the goal's z.
		foreach (int iRadius in new[] { 5, 7, 9, 9 })
		{
			Assert.Equal(5, sLevels.mListV3ControllerPos.Count);
			Assert.All(sLevels.mListV3ControllerPos, p => Assert.Equal(iRadius, Across(sGoal, p), 3));
			Assert.All(sLevels.mListV3ControllerPos, p => Assert.True(p.y == 1f && p.z <= sGoal.z + 0.001f));
			sLevels.LevelUp();
		}

		sLevels.Init();
		Vector3 sSpot = sLevels.GetPlayerNewPos;
		for (int i = 0; i < 4; i++)
		{
			// Each removal drops the spot just scored from, and the next spot picked differs from
			// it.
			sLevels.RemoveCurrentPosAfterGoal();
			Vector3 sNext = sLevels.GetPlayerNewPos;
			Assert.NotEqual(sSpot, sNext);
			sSpot = sNext;
		}
		// The fifth removal empties the first arc. Asking for a spot then fills the next arc, 7
		// from the goal.
		sLevels.RemoveCurrentPosAfterGoal();
		Assert.Empty(sLevels.mListV3ControllerPos);
		sSpot = sLevels.GetPlayerNewPos;
		Assert.Equal(7f, Across(sGoal, sSpot), 3);
	}
}
