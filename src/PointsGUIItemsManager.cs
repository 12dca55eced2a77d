using System.Collections;
using UnityEngine;

/// <summary>
/// The popup that BBScoreHandler spawns for a score, a multiplier or bonus time. It shows its value
/// at the start point (viewport), moves to the target in the given seconds, then applies the value
/// to the score handler, refreshes the labels and removes itself.
/// </summary>
public class PointsGUIItemsManager : GUIItemsManager
{
	public enum PointType
	{
		Score,
		Multiplier,
		BonusTime
	}

	public void SetValues(int pValue, Vector3 pStart, Vector3 pTarget, BBScoreHandler pScoreHandler, float pTime, PointType pType)
	{
		guiText.text = "+" + pValue;
		transform.position = pStart;
		StartCoroutine(MoveAndApply(pValue, pStart, pTarget, pScoreHandler, pTime, pType));
	}

	IEnumerator MoveAndApply(int pValue, Vector3 pStart, Vector3 pTarget, BBScoreHandler pScoreHandler, float pTime, PointType pType)
	{
		for (float sfTime = 0f; sfTime < pTime; sfTime += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(pStart, pTarget, sfTime / pTime);
			yield return null;
		}

		switch (pType)
		{
			case PointType.Score:
				pScoreHandler._TotalScore += pValue;
				break;
			case PointType.Multiplier:
				pScoreHandler.miScoreMultiplier += pValue;
				break;
			case PointType.BonusTime:
				// Outside Arcade the bonus is a life back.
				if (BBEventManager.GameMode == egGameMode.Arcade)
					pScoreHandler.SessionTime += pValue;
				else
					pScoreHandler.AddLifeForClassicMode();
				break;
		}
		pScoreHandler.UpdateUI();
		Destroy(gameObject);
	}
}
