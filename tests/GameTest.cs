using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with the game's statics and the prefs fresh, and reads
/// what it writes. Commands are the example's.
/// </summary>
public abstract class GameTest
{
	readonly StringWriter mOutput = new StringWriter();

	protected GameTest(bool pStart = true)
	{
		foreach (FieldInfo f in typeof(BBGameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsInitOnly && !f.IsLiteral)
				f.SetValue(null, null);
		PlayerPrefs.DeleteAll();
		System.Console.SetOut(mOutput);
		if (pStart)
			Program.Start();
	}

	protected string Output { get { return mOutput.ToString(); } }

	/// <summary>Runs the commands and returns what they wrote.</summary>
	protected string Do(params string[] pCommands)
	{
		int siFrom = mOutput.GetStringBuilder().Length;
		foreach (string sCommand in pCommands)
			Program.Run(sCommand);
		return mOutput.ToString().Substring(siFrom);
	}

	protected static T Find<T>(string pName) where T : Component
	{
		return Host.Objects.Where(go => go.name == pName).Select(go => go.GetComponent<T>()).LastOrDefault(c => c != null);
	}

	protected static string Text(string pItem) { return Find<GUIText>(pItem).text; }
	protected static string Image(string pItem) { return Find<GUITexture>(pItem).texture.name; }
	protected static bool Shown(string pItem) { return Find<Transform>(pItem).gameObject.activeInHierarchy; }
	protected static BBScoreHandler Score { get { return Find<BBScoreHandler>("GameManager"); } }
	protected static Transform Controller { get { return Find<Transform>("Controller"); } }
	/// <summary>The distance along the ground, heights aside.</summary>
	protected static float Across(Vector3 pFrom, Vector3 pTo) { return new Vector3(pTo.x - pFrom.x, 0f, pTo.z - pFrom.z).magnitude; }
	protected static int Count(string pText, string pPart) { return pText.Split(pPart).Length - 1; }

	/// <summary>Pressed in one frame and let go in the next, at a point given as fractions of the screen.</summary>
	protected static void QuickTap(float pfX, float pfY)
	{
		Vector3 sPoint = new Vector3(pfX * Screen.width, pfY * Screen.height, 0f);
		Host.SetPointer(sPoint, true);
		Host.Frame(1f / 60f);
		Host.SetPointer(sPoint, false);
		Host.Frame(1f / 60f);
	}

	protected void StartArcade() { Do("tap ArcadeButton", "wait 1"); }

	/// <summary>An upward swipe, and the time the shoot animation takes before the ball leaves.</summary>
	protected string Shoot() { return Do("swipe 0.5 0.2 0.5 0.6", "wait 0.6"); }

	/// <summary>A shot through the hoop, the fall to the court, landing, and the popups' flight.</summary>
	protected string Goal() { return Shoot() + Do("goal", "wait 0.5", "hit Basketcourt", "wait 0.6"); }

	protected string Miss() { return Shoot() + Do("hit Basketcourt", "wait 0.6"); }
}
