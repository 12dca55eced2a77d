/*
 * Builds shooting spots on a half circle around the goal and hands them out one at a time. Init
 * resets the radius, builds the first arc and places the controller. Each LevelUp fills the list
 * for the current radius and then widens the radius for the next call. Spots are removed after
 * goals, and when the list is empty the getter builds the next arc.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BBLevelManager : MonoBehaviour {

    public struct PlayerState {
        public Vector3 Pos;
        public bool isAchieved;
    }

    public int _NoOfPosInArc;
    public int _StartRadius, _EndRadius, _RadiusIncrementFactor;
    public int miCurrentRadius;

    public List<Vector3> mListV3ControllerPos;
    Vector3 mV3CurrentPos;
    BBGameManager mGameManager;

    void Awake() {
        mGameManager = GetComponent<BBGameManager>();
    }

    public void Init() {
        miCurrentRadius = _StartRadius;
        LevelUp();
        mGameManager.SetControllerPos(GetPlayerNewPos);
    }

    public void LevelUp() {
        mListV3ControllerPos = new List<Vector3>();
        for (int i = 0; i <= _NoOfPosInArc; i++)//<= so that the last pos also gets added,as we need center dot
        {
            // With _NoOfPosInArc 4 and radius 5 the angles are 0, 45, 90, 135 and 180, giving five
            // spots 5 units from the goal, each at height 1.
            Vector3 sv3Temp = (mGameManager._GoalObj.position + Quaternion.Euler(0f, i * (180f / _NoOfPosInArc), 0f) * Vector3.right * miCurrentRadius);
            sv3Temp.y = 1f;
            mListV3ControllerPos.Add(sv3Temp);
        }

        mV3CurrentPos = mListV3ControllerPos[Random.Range(0, mListV3ControllerPos.Count)];

        miCurrentRadius = Mathf.Clamp(miCurrentRadius + _RadiusIncrementFactor, _StartRadius, _EndRadius);
    }

    public Vector3 GetPlayerNewPos {
        get {
            int iPosCount = mListV3ControllerPos.Count;
            if (iPosCount == 0) {
                LevelUp();
            }
            else if (iPosCount == 1) {
                mV3CurrentPos = mListV3ControllerPos[0];
            }
            else
                mV3CurrentPos = OtherPosList(mListV3ControllerPos, mV3CurrentPos)[Random.Range(0, iPosCount-1)];

            return mV3CurrentPos;
        }

    }

    public void RemoveCurrentPosAfterGoal() {
        if (mListV3ControllerPos.Count != 0)
            mListV3ControllerPos.Remove(mV3CurrentPos);
    }

    public List<Vector3> OtherPosList(List<Vector3> pPosList, Vector3 pCurrentPos) {
        List<Vector3> myList = new List<Vector3>();

        foreach (Vector3 sv3Temp in pPosList) {
            if (!sv3Temp.Equals(pCurrentPos))
                myList.Add(sv3Temp);
        }

        return myList;

    }
}
