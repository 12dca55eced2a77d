// The start: it does the engine's part and no more. It builds the scenes (Scenes.cs), loads
// "Loading", runs frames at 60 per second of game time and turns typed commands, one a line, into
// the host's input and physics events. Time passes only through the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float FRAME = 1f / 60f;

	public static void Main()
	{
		Console.WriteLine("commands: tap NAME, swipe X1 Y1 X2 Y2, back, wait SECONDS, hit NAME, goal, background, foreground, show, quit");
		Start();
		string sLine;
		while (!Host.HasQuit && (sLine = Console.ReadLine()) != null && sLine.Trim() != "quit")
			Run(sLine);
	}

	/// <summary>Loads the Loading scene and lets it run for a second, by when the home screen is up.</summary>
	public static void Start()
	{
		Scenes.Register();
		Host.Start("Loading");
		Wait(1f);
	}

	public static void Run(string pLine)
	{
		string[] sWords = pLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] sNumbers = sWords.Skip(1).Select(pWord => float.TryParse(pWord, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		string sName = string.Join(" ", sWords.Skip(1));
		switch (sWords.FirstOrDefault())
		{
			case null:
				break;
			case "tap" when sName.Length > 0:
				Tap(sName);
				break;
			case "swipe" when sNumbers.Length == 4 && !sNumbers.Any(float.IsNaN):
				Swipe(new Vector3(sNumbers[0] * Screen.width, sNumbers[1] * Screen.height, 0f), new Vector3(sNumbers[2] * Screen.width, sNumbers[3] * Screen.height, 0f));
				break;
			case "back":
				Host.PressBack();
				Host.Frame(FRAME);
				break;
			case "wait" when sNumbers.Length == 1 && sNumbers[0] >= 0f:
				Wait(sNumbers[0]);
				break;
			case "hit" when sName.Length > 0:
				Touch(sName, "OnCollisionEnter");
				break;
			case "goal":
				Touch("Goal", "OnTriggerEnter");
				break;
			case "background":
			case "foreground":
				foreach (GameObject go in Host.Objects)
					Host.Send(go, "OnApplicationPause", sWords[0] == "background");
				Host.Frame(FRAME);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + pLine.Trim());
				break;
		}
	}

	static void Wait(float pSeconds)
	{
		for (int i = (int)Math.Round(pSeconds / FRAME); i > 0 && !Host.HasQuit; i--)
			Host.Frame(FRAME);
	}

	/// <summary>Press and release on the item, which must be on the screen.</summary>
	static void Tap(string pName)
	{
		GUIElement sItem = Host.Objects.Where(go => go.name == pName && go.activeInHierarchy).Select(go => go.GetComponent<GUIElement>())
			.LastOrDefault(e => e != null && e.enabled && e.transform.position.x >= 0f && e.transform.position.x <= 1f && e.transform.position.y >= 0f && e.transform.position.y <= 1f);
		if (sItem == null)
		{
			Console.WriteLine("no " + pName + " on the screen");
			return;
		}
		Vector3 sPoint = Vector3.Scale(sItem.transform.position, new Vector3(Screen.width, Screen.height, 0f));
		Swipe(sPoint, sPoint);
	}

	/// <summary>Press, a drag over a few frames, release.</summary>
	static void Swipe(Vector3 pFrom, Vector3 pTo)
	{
		for (int i = 0; i <= 6; i++)
		{
			Host.SetPointer(Vector3.Lerp(pFrom, pTo, i / 6f), true);
			Host.Frame(FRAME);
		}
		Host.SetPointer(pTo, false);
		Host.Frame(FRAME);
	}

	/// <summary>The flicked ball in flight meets the named object: a contact, or the hoop's trigger.</summary>
	static void Touch(string pName, string pMessage)
	{
		GameObject sBall = Host.Objects.LastOrDefault(go => go.name == "FlickedBall");
		Collider sCollider = Host.Objects.Where(go => go.name == pName).Select(go => go.collider).FirstOrDefault(c => c != null);
		if (sBall == null || sCollider == null)
		{
			Console.WriteLine(sBall == null ? "no flicked ball" : "no " + pName + " to touch");
			return;
		}
		Host.Send(sBall, pMessage, pMessage == "OnTriggerEnter" ? sCollider : new Collision(sCollider));
		Host.Frame(FRAME);
	}

	/// <summary>What a screen would show: each screen with its visible items, and the flicked ball.</summary>
	static void Show()
	{
		foreach (GUIItemsManager sScreen in Host.Objects.Select(go => go.GetComponent<GUIItemsManager>()).Where(s => s != null && s.gameObject.activeInHierarchy))
		{
			Console.WriteLine("screen " + sScreen.name + " " + sScreen.meState);
			foreach (GUIElement e in sScreen.GetComponentsInChildren<GUIElement>().Where(e => e.enabled))
			{
				GUIText sText = e as GUIText;
				GUITexture sImage = e as GUITexture;
				string sShows = sText != null ? "\"" + sText.text + "\"" : sImage.texture == null ? "-" : "[" + sImage.texture.name + "]";
				Console.WriteLine("  " + e.name + " " + sShows + " at " + e.transform.position);
			}
		}
		foreach (GameObject sBall in Host.Objects.Where(go => go.name == "FlickedBall"))
			Console.WriteLine("ball velocity " + sBall.rigidbody.velocity + " at " + sBall.transform.position);
	}
}
