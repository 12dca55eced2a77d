// The start does the engine's part: these builders make the two scenes, "Loading" and "GamePlay",
// from code, with only the objects and fields that the scripts read. Art is blank placeholders.
using System;
using System.Reflection;
using Slugfest;
using UnityEngine;

/// <summary>
/// Register hands the host one builder per scene name; Program.Start calls it before
/// Host.Start("Loading"), and each builder makes its scene's objects directly from code.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("Loading", Loading);
		Host.RegisterScene("GamePlay", GamePlay);
	}

	static void Loading()
	{
		// Its Awake sets ExternalInterfaceHandler.Instance and calls DontDestroyOnLoad, so this
		// one object is kept into GamePlay. GamePlay makes none of its own, yet
		// CashPlayModeHandler calls ExternalInterfaceHandler.Instance there.
		new GameObject("ExternalInterfaceHandler").AddComponent<ExternalInterfaceHandler>();
		LoadingScreenGUIItemsManager sScreen = Screen<LoadingScreenGUIItemsManager>("LoadingScreen");
		Item<GUIItemImage>(sScreen, "Needle", 0.5f, 0.5f, "needle").AddComponent<NeedleRotate>();
		// Item gives a GUIItemText a GUIText, so guiText is that component here.
		Item<GUIItemText>(sScreen, "LoadingText", 0.5f, 0.4f).guiText.text = "Loading";
	}

	static void GamePlay()
	{
		// SoundManager.GetClip finds clips by name, so these names must match what the scripts
		// pass to PlaySFX and PlayBGMusic. An unlisted name yields a null clip, and the stub
		// AudioSource then writes no "sound:" line.
		new GameObject("SoundManager").AddComponent<SoundManager>()._Clips = Array.ConvertAll(new[] { "NGameTune", "CrowdCheer", "Click", "Ball Bounce",
			"NMissed", "RimBounce", "BoardBounce", "Goal", "Goal_Crowd_Cheer", "Shoot", "GameOverBuzzer", "NCountDown" }, pName => new AudioClip { name = pName });
		// Its Awake sets CashPlayModeHandler._Instance, which CashPlayHandler.StartSession calls
		// once the fee is paid.
		new GameObject("CashPlayModeHandler").AddComponent<CashPlayModeHandler>();

		// The court: the hoop's trigger, the floor, the rim and the board; the aim point in front of the hoop.
		GameObject sGoal = Solid("Goal", new Vector3(0f, 3.05f, 0f));
		// The "goal" command sends OnTriggerEnter with this collider to the flicked ball. Solid
		// colliders are not quads, so Physics.Raycast never hits the court pieces; contacts come
		// only from the hit and goal commands.
		sGoal.collider.isTrigger = true;
		Solid("Basketcourt", Vector3.zero);
		// The rim and the board are the targets for "hit NAME", which sends OnCollisionEnter with
		// the first same-named object that has a collider.
		Solid("Object001", new Vector3(0f, 3.05f, 0.25f));
		Solid("poll_V002", new Vector3(0f, 3.5f, 0.6f));
		// The aim point sits 0.5 in front of the goal and is handed to BBGameManager._Basket
		// below.
		Transform sBasket = new GameObject("Basket").transform;
		sBasket.position = new Vector3(0f, 3.05f, -0.5f);
		GameObject sNet = new GameObject("Net");
		sNet.AddComponent<InteractiveCloth>();
		sNet.AddComponent<ClothRenderer>();
		sNet.AddComponent<MeshRenderer>().enabled = false;

		BBTileManager sTiles = new GameObject("CourtTiles").AddComponent<BBTileManager>();
		sTiles._Mat = new Material { name = "Court" };
		sTiles._Tile1 = Tex("tile1");
		sTiles._Tile2 = Tex("tile2");
		sTiles._Tile3 = Tex("tile3");
		sTiles._TimeGap = 0.5f;
		sTiles._InitialDelay = 1f;
		new GameObject("CameraClick").AddComponent<CameraClickSlugFest>();
		CameraParticlesParent sParticles = new GameObject("CameraParticles").AddComponent<CameraParticlesParent>();
		sParticles._ParticleChild = new[] { new ParticleChildSlugFest { _ParticleObject = new GameObject("Particle").transform } };
		// A serialized private field, which the scene file would fill.
		typeof(CameraParticlesParent).GetField("mValueSet", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sParticles, new Vector3[1]);

		// The controller carries the user camera and the player with the ball in hand.
		Transform sController = new GameObject("Controller").transform;
		// Controller stays at the origin, so this local position is also the camera's world
		// position, (0, 1, -2). The MainCamera tag lets Camera.main find it, and ScreenPointToRay
		// starts its rays here, turned by the -5 degree pitch.
		GameObject sCamera = Child("UserCamera", sController, new Vector3(0f, 1f, -2f));
		sCamera.tag = "MainCamera";
		sCamera.AddComponent<Camera>();
		sCamera.transform.localEulerAngles = new Vector3(-5f, 0f, 0f);
		GameObject sPlayer = Child("Player", sController, Vector3.zero);
		// Under the player at the origin, the held ball's world position is (0, 1.2, 0.4).
		GameObject sHeldBall = Child("PlayerBall", sPlayer.transform, new Vector3(0f, 1.2f, 0.4f));
		sHeldBall.AddComponent<MeshRenderer>();
		BasketBallFlickHandler sFlick = new GameObject("FlickHandler").AddComponent<BasketBallFlickHandler>();
		// The stub Animation has no clips; after each Play, isPlaying stays true for clipLength,
		// 0.5 s, i.e. 30 frames.
		sFlick._Player = sPlayer.AddComponent<Animation>();
		sFlick._PlayerBall = sHeldBall;
		// 1 << 8 is 256, layer 8 only. Raycast skips any quad whose layer bit is not in this mask.
		sFlick._ControlPlaneLayer = 1 << 8;
		sFlick._ControlPlaneScale = new Vector3(2f, 2f, 1f);
		sFlick._DirCorrectionFactor = 0.5f;

		GameObject sBall = new GameObject("BasketBall");
		sBall.AddComponent<Collider>();
		sBall.AddComponent<Rigidbody>().isKinematic = true;
		sBall.AddComponent<MeshRenderer>();
		// The ball itself becomes BBGameManager's prefab below; this particle prefab travels with
		// it.
		sBall.AddComponent<BBFlickItemHandler>()._ParticleEffect = Host.MakePrefab(new GameObject("GoalParticle"));
		GameObject sPoints = new GameObject("Points");
		sPoints.AddComponent<GUIText>();
		sPoints.AddComponent<PointsGUIItemsManager>();

		// The order music_on, music_off, sfx_on, sfx_off is shared by the home and pause screens
		// through one array.
		Texture2D[] sMusicTextures = Array.ConvertAll(new[] { "music_on", "music_off", "sfx_on", "sfx_off" }, Tex);
		// Both game-play screens are GamePlayGUIItemsManager trees, told apart only by object
		// name. ScreenManager.LoadScreen picks its prefab by that name with Array.Find, which
		// takes the first match.
		GameObject[] sScreens = { HomeScreen(sMusicTextures), GamePlayScreen("GamePlayScreen"), GamePlayScreen("GamePlayScreenAds"),
			PauseScreen(sMusicTextures), GameOverScreen(), HowToScreen() };
		ScreenManager sMain = new GameObject("MainScreenManager").AddComponent<ScreenManager>();
		ScreenManager sPopup = new GameObject("PopupScreenManager").AddComponent<ScreenManager>();
		// Both managers share one prefab array, so either can load any of the six screens.
		sMain._ScreenPrefabs = sPopup._ScreenPrefabs = Array.ConvertAll(sScreens, Host.MakePrefab);

		GameObject sManager = new GameObject("GameManager");
		BBGameManager sGame = sManager.AddComponent<BBGameManager>();
		sGame._goNet = sNet;
		sGame._MainScreenManager = sMain;
		sGame._PopupScreenManager = sPopup;
		sGame._ballPrefab = Host.MakePrefab(sBall);
		sGame._FlickHandler = sFlick;
		sGame._Controller = sController;
		sGame._Player = sPlayer.transform;
		sGame._UserCamera = sCamera.camera;
		sGame._Basket = sBasket;
		sGame._GoalObj = sGoal.transform;
		BBScoreHandler sScore = sManager.AddComponent<BBScoreHandler>();
		// Only a Direct goal is given a score, 10.
		sScore._GoalScore.Add(new BBScoreHandler.GoalScoreHandler { _GoalType = egGoalType.Direct, _GoalScore = 10 });
		sScore._Pointprefab = Host.MakePrefab(sPoints);
		sScore._RingEffectPrefab = Host.MakePrefab(new GameObject("RingEffect"));
		BBLevelManager sLevels = sManager.AddComponent<BBLevelManager>();
		sLevels._NoOfPosInArc = 4;
		sLevels._StartRadius = 5;
		sLevels._EndRadius = 9;
		sLevels._RadiusIncrementFactor = 2;
	}

	static GameObject HomeScreen(Texture2D[] pMusicTextures)
	{
		HomeScreenGUIItemsManager sHome = Screen<HomeScreenGUIItemsManager>("HomeScreen");
		sHome._MusicTextures = pMusicTextures;
		Item<GUIItemButton>(sHome, "ArcadeButton", 0.5f, 0.7f, "arcade");
		Item<GUIItemButton>(sHome, "ClassicButton", 0.5f, 0.6f, "classic");
		Item<GUIItemButton>(sHome, "CashPlayButton", 0.5f, 0.5f, "cashplay");
		Item<GUIItemButton>(sHome, "HowToButton", 0.5f, 0.4f, "howto");
		Item<GUIItemButton>(sHome, "LeaderBoardButton", 0.5f, 0.3f, "leaderboard");
		// No texture is passed, so the GUITexture's texture is null and "show" prints "-". The
		// GUIItemImage is added beside the GUIItemButton that Item already added.
		sHome._SoundImage = Item<GUIItemButton>(sHome, "MusicButton", 0.2f, 0.1f).AddComponent<GUIItemImage>();
		GameObject sSfx = Item<GUIItemButton>(sHome, "SfxButton", 0.35f, 0.1f);
		sHome._SfxButton = sSfx.GetComponent<GUIItemButton>();
		sHome._SFXImage = sSfx.AddComponent<GUIItemImage>();
		sHome._RemoveAddsButton = Item<GUIItemButton>(sHome, "RemoveAddsButton", 0.8f, 0.1f, "removeads").GetComponent<GUIItemButton>();
		return sHome.gameObject;
	}

	static GameObject GamePlayScreen(string pName)
	{
		// Called twice, so each screen name gets its own tree.
		GamePlayGUIItemsManager sPlay = Screen<GamePlayGUIItemsManager>(pName);
		sPlay._ScoreValue = Item<GUIItemText>(sPlay, "ScoreValue", 0.2f, 0.95f).GetComponent<GUIItemText>();
		sPlay._TimerBG = Item<GUIItemImage>(sPlay, "TimerBG", 0.5f, 0.95f).GetComponent<GUIItemImage>();
		sPlay._TimeValue = Item<GUIItemText>(sPlay, "TimeValue", 0.5f, 0.95f).GetComponent<GUIItemText>();
		sPlay._MultiplierValue = Item<GUIItemText>(sPlay, "MultiplierValue", 0.8f, 0.95f).GetComponent<GUIItemText>();
		sPlay._GreenTimerTexture = Tex("timer_green");
		sPlay._YellowTimerTexture = Tex("timer_yellow");
		sPlay._RedTimerTexture = Tex("timer_red");
		sPlay.PauseBtn = Item<GUIItemButton>(sPlay, "PauseButton", 0.9f, 0.85f, "pause");
		// The off and on life bars share the same three positions, 0.4, 0.5 and 0.6 at height 0.9,
		// and overlap.
		sPlay._LifeBar1 = Item<GUIItemImage>(sPlay, "LifeBar1", 0.4f, 0.9f, "life_off").GetComponent<GUIItemImage>();
		sPlay._LifeBar2 = Item<GUIItemImage>(sPlay, "LifeBar2", 0.5f, 0.9f, "life_off").GetComponent<GUIItemImage>();
		sPlay._LifeBar3 = Item<GUIItemImage>(sPlay, "LifeBar3", 0.6f, 0.9f, "life_off").GetComponent<GUIItemImage>();
		sPlay._LifeBar1Active = Item<GUIItemImage>(sPlay, "LifeBar1Active", 0.4f, 0.9f, "life_on").GetComponent<GUIItemImage>();
		sPlay._LifeBar2Active = Item<GUIItemImage>(sPlay, "LifeBar2Active", 0.5f, 0.9f, "life_on").GetComponent<GUIItemImage>();
		sPlay._LifeBar3Active = Item<GUIItemImage>(sPlay, "LifeBar3Active", 0.6f, 0.9f, "life_on").GetComponent<GUIItemImage>();
		return sPlay.gameObject;
	}

	static GameObject PauseScreen(Texture2D[] pMusicTextures)
	{
		PauseGUIItemsManager sPause = Screen<PauseGUIItemsManager>("PauseScreen");
		sPause._MusicTextures = pMusicTextures;
		Item<GUIItemButton>(sPause, "ResumeButton", 0.5f, 0.6f, "resume");
		Item<GUIItemButton>(sPause, "RestartButton", 0.5f, 0.5f, "restart");
		Item<GUIItemButton>(sPause, "HomeButton", 0.5f, 0.4f, "home");
		sPause._SoundImage = Item<GUIItemButton>(sPause, "MusicButton", 0.35f, 0.25f).AddComponent<GUIItemImage>();
		sPause._SFXImage = Item<GUIItemButton>(sPause, "SfxButton", 0.65f, 0.25f).AddComponent<GUIItemImage>();
		return sPause.gameObject;
	}

	static GameObject GameOverScreen()
	{
		GameOverGUIItemsManager sOver = Screen<GameOverGUIItemsManager>("GameOverScreen");
		GameObject sStamp = Item<GUIItemImage>(sOver, "NewBestStamp", 0.5f, 0.8f, "new_best");
		sOver._NewHighestScoreStamp = sStamp.GetComponent<GUIItemImage>();
		// Hidden while its screen enters, it shows in place and scales in.
		sStamp.transform.position = new Vector3(0.5f, 0.8f, 0f);
		// It starts disabled, so the scale waits until something enables it.
		PostEntryScale sScale = sStamp.AddComponent<PostEntryScale>();
		// Evaluate is linear between the keys: 0.25 gives 0.25. Outside the keys it is held flat,
		// so 1.5 gives 1 and -0.5 gives 0.
		sScale._Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		sScale.enabled = false;
		sOver._TotalGoalsText = Item<GUIItemText>(sOver, "TotalGoals", 0.5f, 0.65f).guiText;
		sOver._TotalScoreText = Item<GUIItemText>(sOver, "TotalScore", 0.5f, 0.55f).guiText;
		Item<GUIItemButton>(sOver, "RestartButton", 0.5f, 0.4f, "restart");
		Item<GUIItemButton>(sOver, "HomeButton", 0.5f, 0.3f, "home");
		Item<GUIItemButton>(sOver, "LeaderBoardButton", 0.5f, 0.2f, "leaderboard");
		return sOver.gameObject;
	}

	static GameObject HowToScreen()
	{
		HowToGUIItemsManager sHowTo = Screen<HowToGUIItemsManager>("HowToScreen");
		sHowTo._Textures = Array.ConvertAll(new[] { "howto_1", "howto_2", "howto_3" }, Tex);
		sHowTo._DisplayImage = Item<GUIItemImage>(sHowTo, "DisplayImage", 0.5f, 0.55f).GetComponent<GUIItemImage>();
		Item<GUIItemButton>(sHowTo, "PrevButton", 0.2f, 0.1f, "prev");
		Item<GUIItemButton>(sHowTo, "PlayButton", 0.5f, 0.1f, "play");
		Item<GUIItemButton>(sHowTo, "NextButton", 0.8f, 0.1f, "next");
		// A null screen leaves the hand at the root; it still starts half a unit below the
		// screen's bottom and is only kept as the how-to screen's prefab.
		GameObject sHand = Item<GUIItemImage>(null, "Hand", 0.5f, 0.5f, "hand");
		sHand.AddComponent<BBHandGUIItemManager>();
		sHowTo._HandPrefab = Host.MakePrefab(sHand);
		return sHowTo.gameObject;
	}

	/// <summary>
	/// The new component's meState is Entering, the enum's first value. It takes no input until
	/// ScreenManager.LoadScreen sets _screenManager and its entry reaches Settled.
	/// </summary>
	static T Screen<T>(string pName) where T : GUIItemsManager, new()
	{
		return new GameObject(pName).AddComponent<T>();
	}

	/// <summary>
	/// An item that enters from below its place and leaves to the left, when its screen turns its
	/// animations on; a text item shows a GUIText, the others a GUITexture.
	/// </summary>
	static GameObject Item<T>(Component pScreen, string pName, float pX, float pY, string pTexture = null) where T : GUIItem, new()
	{
		GameObject sItem = new GameObject(pName);
		if (pScreen != null)
			sItem.transform.parent = pScreen.transform;
		// The item starts one viewport unit below its place; for example, ArcadeButton starts at
		// (0.5, -0.3). At 5 units a second the entry takes 0.2 s, i.e. 12 frames of 1/60 s; the
		// exit to x - 1 takes the same.
		sItem.transform.position = new Vector3(pX, pY - 1f, 0f);
		MenuItemEntryAnim sEntry = sItem.AddComponent<MenuItemEntryAnim>();
		sEntry._EndPos = new Vector3(pX, pY, 0f);
		// Both animations start off. GUIItemsManager.Init and the Exiting state turn one kind on
		// and the other off.
		sEntry.enabled = false;
		MenuItemExitAnim sExit = sItem.AddComponent<MenuItemExitAnim>();
		sExit._EndPos = new Vector3(pX - 1f, pY, 0f);
		sExit.enabled = false;
		sItem.AddComponent<T>();
		// The type test is exact, so only GUIItemText gets a GUIText; buttons and images get a
		// GUITexture. Program.Tap only finds an item once its position lies within 0 to 1, i.e.
		// after the entry.
		if (typeof(T) == typeof(GUIItemText))
			sItem.AddComponent<GUIText>();
		else
			sItem.AddComponent<GUITexture>().texture = pTexture == null ? null : Tex(pTexture);
		return sItem;
	}

	static GameObject Solid(string pName, Vector3 pPosition)
	{
		GameObject sObject = new GameObject(pName);
		sObject.transform.position = pPosition;
		// A plain Collider is not a quad, so raycasts pass it by.
		sObject.AddComponent<Collider>();
		return sObject;
	}

	static GameObject Child(string pName, Transform pParent, Vector3 pLocalPosition)
	{
		GameObject sObject = new GameObject(pName);
		sObject.transform.parent = pParent;
		// The position is relative to the parent, as set on the line above.
		sObject.transform.localPosition = pLocalPosition;
		return sObject;
	}

	static Texture2D Tex(string pName)
	{
		// The texture carries only its name, which "show" prints in brackets.
		return new Texture2D { name = pName };
	}
}
