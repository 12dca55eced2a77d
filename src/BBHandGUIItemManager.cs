/*
 * A hand hint that exits as soon as its entry animation ends; on exit it destroys itself and
 * notifies the how-to screen passed to Initialize, which may spawn another.
 */
using UnityEngine;

public class BBHandGUIItemManager : GUIItemsManager
{
    HowToGUIItemsManager mhowToScreen;
    Vector3 mv3StartPos;

    void Start()
    {
        mv3StartPos = transform.position;
        Init();
    }


    public void Initialize(HowToGUIItemsManager pHowTo)
    {
        mhowToScreen = pHowTo;
    }

    public override void OnEntryAnimationCompleted()
    {
        InitiateExitAnimation();
    }

    public override void OnExitAnimationCompleted()
    { 
    }

    public void InitiateExitAnimation()
    {
        State = eGUI_ITEMS_MANAGER_STATE.Exiting;

        onExitCompleteCallBack = new actionComplete(CustomDestroy);
    }


    void CustomDestroy()
    {
        Destroy(gameObject);
        // Destroy is deferred to the end of the frame, so this call still runs.
        mhowToScreen.HandAnimCompleteCallback();
    }
}
