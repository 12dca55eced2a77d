/*
 * Loading screen that starts exiting as soon as its entry animation ends; on exit completion it
 * loads the GamePlay scene, and its exit callback destroys the object after 0.2 seconds.
 */
using UnityEngine;

public class LoadingScreenGUIItemsManager : GUIItemsManager {
	
	// Use this for initialization
	void Start () 
    {
		Init();

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
	}

    public override void OnEntryAnimationCompleted()
    {
        State = eGUI_ITEMS_MANAGER_STATE.Exiting;
        onExitCompleteCallBack = new actionComplete(SelfDestroy);
        
    }

    public override void OnExitAnimationCompleted()
    {
        Application.LoadLevel("GamePlay");        
    }
	
	void SelfDestroy()
	{
		Destroy(this.gameObject,0.2f);
	}
}
