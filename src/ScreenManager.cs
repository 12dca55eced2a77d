using System;
using UnityEngine;

/// <summary>
/// Shows one screen at a time out of its screen prefabs. LoadScreen makes the current screen leave,
/// removes it once it has left, and brings in the named one. Input can be switched off, as the main
/// screens' is while the pause popup is up.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _ScreenPrefabs;

	public GUIItemsManager mcurGUIItemsManager;
	public bool mbInputEnabled = true;

	public void LoadScreen(string pScreenName)
	{
		GUIItemsManager sLeaving = mcurGUIItemsManager;
		if (sLeaving != null)
		{
			sLeaving.State = GUIItemsManager.eGUI_ITEMS_MANAGER_STATE.Exiting;
			sLeaving.onExitCompleteCallBack = () => Destroy(sLeaving.gameObject);
		}

		GameObject sScreen = Instantiate(Array.Find(_ScreenPrefabs, pPrefab => pPrefab.name == pScreenName)) as GameObject;
		mcurGUIItemsManager = sScreen.GetComponent<GUIItemsManager>();
		mcurGUIItemsManager._screenManager = this;
	}

	public void DisableInput()
	{
		mbInputEnabled = false;
	}

	public void EnableInput()
	{
		mbInputEnabled = true;
	}
}
