using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every screen. Init starts the entry: the items' MenuItemEntryAnim move them to their end
/// points, then the screen is Settled and OnEntryAnimationCompleted runs. Setting State to Exiting
/// does the same with the MenuItemExitAnim, then OnExitAnimationCompleted, OnAnimationComplete and
/// onExitCompleteCallBack run. Both end in a later frame, so callers set the callback after.
/// Only a Settled screen whose ScreenManager takes input reacts to taps and the back key.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public enum eGUI_ITEMS_MANAGER_STATE
	{
		Entering,
		Settled,
		Exiting
	}

	public delegate void actionComplete();

	public ScreenManager _screenManager;
	public actionComplete onExitCompleteCallBack;
	public eGUI_ITEMS_MANAGER_STATE meState;

	public eGUI_ITEMS_MANAGER_STATE State
	{
		get { return meState; }
		set
		{
			// A screen that is already leaving keeps its one exit.
			bool sbStartsExit = value == eGUI_ITEMS_MANAGER_STATE.Exiting && meState != eGUI_ITEMS_MANAGER_STATE.Exiting;
			meState = value;
			if (sbStartsExit)
				StartCoroutine(MoveItems(GetComponentsInChildren<MenuItemExitAnim>(), GetComponentsInChildren<MenuItemEntryAnim>()));
		}
	}

	public void Init()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Entering;
		StartCoroutine(MoveItems(GetComponentsInChildren<MenuItemEntryAnim>(), GetComponentsInChildren<MenuItemExitAnim>()));
	}

	/// <summary>
	/// Stops the other kind of animation and runs pAnims; each turns itself off at its end point.
	/// An item switched off meanwhile is not waited for. An entry that an exit overtook ends
	/// without callbacks.
	/// </summary>
	IEnumerator MoveItems(Behaviour[] pAnims, Behaviour[] pStopped)
	{
		eGUI_ITEMS_MANAGER_STATE sState = meState;
		foreach (Behaviour sAnim in pStopped)
			sAnim.enabled = false;
		foreach (Behaviour sAnim in pAnims)
			sAnim.enabled = true;

		do
			yield return null;
		while (Array.Exists(pAnims, sAnim => sAnim.enabled && sAnim.gameObject.activeInHierarchy));

		if (meState != sState)
			yield break;
		if (sState == eGUI_ITEMS_MANAGER_STATE.Entering)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
		else
		{
			OnExitAnimationCompleted();
			OnAnimationComplete();
			if (onExitCompleteCallBack != null)
				onExitCompleteCallBack();
		}
	}

	void Update()
	{
		checkUserButtonInput();
	}

	/// <summary>
	/// The back key goes to OnBackButton; releasing the pointer over one of this screen's buttons
	/// goes to OnSelectedEvent.
	/// </summary>
	public void checkUserButtonInput()
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null || !_screenManager.mbInputEnabled)
			return;

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			OnBackButton();
		}
		else if (Input.GetMouseButtonUp(0))
		{
			GUIItemButton sButton = Array.Find(GetComponentsInChildren<GUIItemButton>(), pButton => pButton.GetComponent<GUIElement>().HitTest(Input.mousePosition));
			if (sButton != null)
				OnSelectedEvent(sButton);
		}
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	public virtual void OnAnimationComplete()
	{
	}

	public virtual void OnBackButton()
	{
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}
}
