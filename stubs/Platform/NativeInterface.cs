// Stand-in for the phone's native side (ads, the in-app store, the leaderboard, the rating prompt,
// quitting), not the real platform. It writes each request as "platform: TYPE ID". The store
// answers unpaid ("false"); only a test's own call to SetPurchasePaid makes it answer "true".
// ApplicationQuit quits the application.
using System;
using UnityEngine;

public static class NativeInterface
{
	static bool sbPurchasePaid;

	/// <summary>For tests only.</summary>
	public static void SetPurchasePaid(bool pPaid)
	{
		sbPurchasePaid = pPaid;
	}

	public static void SetBackGroundAds(eEXTERNAL_BackGround_FullAds pState)
	{
		Console.WriteLine("platform: BackGroundAds " + pState);
	}

	public static void Request(eEXTERNAL_REQ_TYPE pReqType, string pRequestedId, Action<string> pAnswer)
	{
		Console.WriteLine(("platform: " + pReqType + " " + pRequestedId).TrimEnd());
		if (pReqType == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
			pAnswer(sbPurchasePaid ? "true" : "false");
		else if (pReqType == eEXTERNAL_REQ_TYPE.ApplicationQuit)
			Application.Quit();
	}
}
