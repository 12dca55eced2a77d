using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	Initialize,
	Show_Banner_Top_Ads,
	Show_FullScreen_Ads,
	InAppNonConsumable,
	Send_Score,
	Show_Score,
	RateApplication,
	ApplicationQuit
}

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate
}

public enum eBuildType
{
	FREE_VERSION,
	PRO_VERSION
}

/// <summary>
/// The game's bridge to the phone's native side: ads, the in-app store, the leaderboard, the rating
/// prompt and quitting. It lives from the Loading scene on. A request's callback gets the native
/// side's answer as (type, id, status).
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public delegate void RequestCallback(eEXTERNAL_REQ_TYPE pReqType, string pRequestedId, string pReceivedStatus);

	public static ExternalInterfaceHandler Instance = null;

	public eBuildType BuildType;

	eEXTERNAL_BackGround_FullAds meBackGroundAds;

	/// <summary>Whether the native side may show full-screen ads when the app comes back from the background.</summary>
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds
	{
		get { return meBackGroundAds; }
		set
		{
			meBackGroundAds = value;
			NativeInterface.SetBackGroundAds(value);
		}
	}

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE pReqType, string pRequestedId, RequestCallback pCallback)
	{
		NativeInterface.Request(pReqType, pRequestedId, pReceivedStatus =>
		{
			if (pCallback != null)
				pCallback(pReqType, pRequestedId, pReceivedStatus);
		});
	}
}
