/*
 * Drives one thrown ball. The game manager calls Initialize when it spawns the ball, and the flick
 * handler calls StartCameraFollow at release. Update then glides the camera toward a point above
 * the court while turning it toward the basket. The first touch of the court scores the shot as
 * Direct or Missed, depending on whether the Goal trigger fired first, and the ball is destroyed
 * two seconds later. Rim and board sounds are each debounced by a flag that a coroutine clears
 * after 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BBFlickItemHandler : MonoBehaviour {

    public GameObject _ParticleEffect;
    public GameObject _BallFire;
    BBGameManager mGameManager;
    BBScoreHandler mScoreHandler;
    GameObject tempGo;
    Transform mCamera;
    Transform myTransform;
    Vector3 mv3TargetPoint;

    bool isGoalHappened, isGrounded, isCollidedWithRim, isCollidedWithBoard;
    float timer;
    Vector3 tempV3;

    public void Initialize(GameObject pGameManager = null, Transform pCamera = null, Transform pGlowObj = null) {
        mGameManager = pGameManager.GetComponent<BBGameManager>();
        mScoreHandler = pGameManager.GetComponent<BBScoreHandler>();
        mCamera = pCamera;
        // Stays disabled until StartCameraFollow, so Update cannot move the camera while the ball
        // waits to be thrown.
        enabled = false;
        isGrounded = false;
        isGoalHappened = false;
        myTransform = transform;
    }

    void Update() {
        if (!isGrounded) {
            // Both position and view direction change by at most 3 units per second.
            mCamera.position = Vector3.MoveTowards(mCamera.position, mv3TargetPoint, 3f * Time.deltaTime);
            mCamera.forward = Vector3.MoveTowards(mCamera.forward, mGameManager._Basket.position - mCamera.position, 3f * Time.deltaTime);
        } else {
            if (timer > 2f) {
                enabled = false;
                Destroy(gameObject);
            } else timer += Time.deltaTime;
        }
    }

    public void StartCameraFollow() {
        this.name = "FlickedBall";
        enabled = true;
        tempV3 = mGameManager._Basket.position;
        tempV3.y = mCamera.position.y;
        tempV3 -= mCamera.position;
        // The target is halfway to the basket along the level line, lifted 2.5 units: camera
        // (0,1,0) and basket (0,3,10) give tempV3 (0,0,10) and a target of (0,3.5,5).
        mv3TargetPoint = mCamera.position + 0.5f * tempV3.magnitude * tempV3.normalized + 2.5f * Vector3.up;

    }

    void OnCollisionEnter(Collision other) {
        if (other.collider.name.Equals("Basketcourt")) {
            SoundManager.Instance.PlaySFX("Ball Bounce", 1f);

            // Only the first court contact scores; later bounces just play the sound.
            if (!isGrounded) {
                isGrounded = true;
                enabled = false;
                Destroy(gameObject, 2f);
                if (BBEventManager.GameState == egGameState.GameOver)
                    return;

                if (isGoalHappened) {
                    mScoreHandler.UpdateScore(egGoalType.Direct);
                } else {
                    SoundManager.Instance.PlaySFX("NMissed", 1f);
                    mScoreHandler.UpdateScore(egGoalType.Missed);
                }
            }
        }
        else if (other.collider.name.Equals("Object001")) {
            if (!isCollidedWithRim) {
                SoundManager.Instance.PlaySFX("RimBounce", 0.7f);
                isCollidedWithRim = true;
                StartCoroutine(ToggleRimFlag(0.3f));
            }
        } else if (other.collider.name.Equals("Object001") || other.collider.name.Equals("poll_V002")) {
            if (!isCollidedWithBoard) {
                SoundManager.Instance.PlaySFX("BoardBounce", 0.5f);
                isCollidedWithBoard = true;
                StartCoroutine(ToggleBoardFlag(0.3f));
            }
        }

    }

    void OnTriggerEnter(Collider other) {
        // The flag limits each ball to one goal, and the court collision reads it to choose the
        // score type.
        if (!isGoalHappened && other.name.Equals("Goal")) {
            isGoalHappened = true;
            StartCoroutine(Delay());
            SoundManager.Instance.PlaySFX("Goal", 1f);

            tempGo = Instantiate(_ParticleEffect) as GameObject;
            tempGo.transform.position = mGameManager._GoalObj.position + 0.23f * Vector3.up;
            Destroy(tempGo, 1f);
            mCamera.gameObject.AddComponent<CameraShake>();
        }
    }

    IEnumerator Delay() {
        yield return new WaitForSeconds(0.3f);
        SoundManager.Instance.PlaySFX("Goal_Crowd_Cheer", 1f);
    }

    IEnumerator ToggleRimFlag(float pTime) {
        yield return new WaitForSeconds(pTime);
        isCollidedWithRim = false;
    }

    IEnumerator ToggleBoardFlag(float pTime) {
        yield return new WaitForSeconds(pTime);
        isCollidedWithBoard = false;
    }
}
