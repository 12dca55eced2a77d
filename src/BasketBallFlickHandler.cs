/*
 * Basketball version of the flick control, tying its input states to the player's animations. Idle
 * shows the player's held ball; a press on the control plane enters Hold, and release either
 * throws for an upward drag or returns to Idle. Throw waits for the shoot animation, corrects the
 * drag vector and its axis relative to the camera, computes a velocity with
 * Projectile.InclinedPlaneVelocity and launches the flick object. Relax then waits for the
 * animation before None, and pause and resume events stop input or return to Idle.
 */
using UnityEngine;
using GalriRel;

public class BasketBallFlickHandler : FlickHandler {

    public Animation _Player;
    public GameObject _PlayerBall;
    public float _DirCorrectionFactor, _MagCorrectionFactor;

    Vector3 mv3CamTargetPosAfterFlick;

    public override void InitInputState(geInputState state) {
        meInputState = state;
        switch (state) {
            case geInputState.None:
                mControlPlane.gameObject.SetActive(false);
                break;
            case geInputState.Idle:
                _Player.Play("Idle");
                GamePlayGUIItemsManager._instance.ResetPauseBtn(false);

                // The flick object stays hidden and the player's ball stays shown until the throw
                // swaps them.
                mFlickObject.renderer.enabled = false;
                _PlayerBall.renderer.enabled = true;

                mControlPlane.gameObject.SetActive(true);
                enabled = true;
                break;
            case geInputState.Hold:
                break;
            case geInputState.Throw:
                _Player.Play("Shoot");
                // The camera drifts 0.4 units up at 0.75 units per second during Throw.
                mv3CamTargetPosAfterFlick = mUserCamera.position + 0.4f * Vector3.up;
                break;
            case geInputState.Relax:
                _Player.Play("Relax");
                break;
        }
    }

    /// <summary>
    /// Init keeps the component disabled until ActivateUserControl sets Idle. OnPause and OnResume
    /// are subscribed here once; OnRestart only runs Init again.
    /// </summary>
    void Awake() {
        Init();
        BBEventManager.GamePause += OnPause;
        BBEventManager.GameResume += OnResume;
    }

    void Update() {

        if (BBEventManager.GameState == egGameState.GameOver) {
            InitInputState(geInputState.None);
            enabled = false;
        }

        switch (meInputState) {
            case geInputState.None:
                break;
            case geInputState.Idle:
                if (Input.GetMouseButtonDown(0)) {
                    mRay = mUserCamera.camera.ScreenPointToRay(Input.mousePosition);
                    // Unlike the base class, a press that misses the plane stays in Idle.
                    if (Physics.Raycast(mRay, out hit, Mathf.Infinity, _ControlPlaneLayer)) {
                        mv3StartPoint = mv3EndPoint = hit.point;
                        InitInputState(geInputState.Hold);
                    }
                }
                break;
            case geInputState.Hold:
                if (Input.GetMouseButton(0)) {
                    mRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(mRay, out hit, Mathf.Infinity, _ControlPlaneLayer)) {
                        mv3EndPoint = hit.point;
                    }
                    if (_isDebugMode)
                        Debug.DrawLine(mv3StartPoint, mv3EndPoint, Color.red);
                }

                if (Input.GetMouseButtonUp(0)) {
                    // Positive only when the drag points up the plane: an upward drag gives a
                    // cross product of -forward and a dot of 1, while downward, purely sideways or
                    // zero-length drags give 0 or less and return to Idle.
                    if (Vector3.Dot(Vector3.Cross((mv3EndPoint - mv3StartPoint).normalized, mControlPlane.right), -mControlPlane.forward) > 0) {
                        InitInputState(geInputState.Throw);
                        GamePlayGUIItemsManager._instance.ResetPauseBtn(true);
                    }
                    else
                        InitInputState(geInputState.Idle);
                }
                break;
            case geInputState.Throw:
                mUserCamera.position = Vector3.MoveTowards(mUserCamera.position, mv3CamTargetPosAfterFlick, 0.75f * Time.deltaTime);
                // Release waits for the shoot animation to end; the camera keeps moving meanwhile.
                if (_Player.isPlaying)
                    return;
                mFlickObject.renderer.enabled = true;
                _PlayerBall.renderer.enabled = false;

                Vector3 v3AxisPoint = mUserCamera.right;
                Vector3 v3DragVec = (mv3EndPoint - mv3StartPoint);

                #region perpendicular correction
                Vector3 v3RelLocalY = mUserCamera.up;
                v3DragVec = Maths.VectorCorrection(v3DragVec, v3RelLocalY, mUserCamera.forward, _DirCorrectionFactor);

                //correct the local x axis
                float f = Vector3.Angle(mUserCamera.up, v3DragVec);
                // Rotates the axis by the drag's angle from camera up, on the side the drag leans;
                // when the cross product has no forward part, the axis stays camera right.
                if (Vector3.Dot(mUserCamera.forward, Vector3.Cross(v3DragVec, mUserCamera.up)) > 0) {
                    v3AxisPoint = Quaternion.AngleAxis(f, -mUserCamera.forward) * v3AxisPoint;
                }
                else if (Vector3.Dot(mUserCamera.forward, Vector3.Cross(v3DragVec, mUserCamera.up)) < 0) {
                    v3AxisPoint = Quaternion.AngleAxis(f, mUserCamera.forward) * v3AxisPoint;
                }
                #endregion

                // The launch starts from the player's held ball, not from the ball's parking spot.
                mv3FlickObjPos = _PlayerBall.transform.position;

                mFlickObject.position = mv3FlickObjPos;

                // Axis and drag are both tilted about camera right by the angle between camera up
                // and the line to the target.
                v3AxisPoint = Quaternion.AngleAxis(Vector3.Angle(mv3TargetObjPos - mv3FlickObjPos, mUserCamera.up), mUserCamera.right) * v3AxisPoint;
                v3DragVec = Quaternion.AngleAxis(Vector3.Angle(mv3TargetObjPos - mv3FlickObjPos, mUserCamera.up), mUserCamera.right) * v3DragVec;

                float f1 = Vector3.Angle(Vector3.up, mv3TargetObjPos - mv3FlickObjPos);
                mfPlaneAngle = 90f - f1;

                Vector3 v3Force = Projectile.InclinedPlaneVelocity(v3DragVec, v3AxisPoint, mfPlaneAngle, mfProjectileAngle, Vector3.Distance(mv3TargetObjPos, mv3FlickObjPos), Mathf.Abs(Physics.gravity.y));
                // Called before launch, so the camera target is taken from the camera's current
                // position.
                mFlickObject.GetComponent<BBFlickItemHandler>().StartCameraFollow();
                FlickObject(mFlickObject, v3Force);
                SoundManager.Instance.PlaySFX("Shoot", 1.5f);
                InitInputState(geInputState.Relax);

                break;
            case geInputState.Relax:
                if (_Player.isPlaying)
                    return;
                InitInputState(geInputState.None);
                break;
        }
    }

    /// <summary>
    /// Sets the state directly, so the control plane stays active and the component stays enabled
    /// while Update does nothing.
    /// </summary>
    public void OnPause() {
        meInputState = geInputState.None;
    }

    public void OnResume() {
        InitInputState(geInputState.Idle);
    }

    public void OnRestart() {
        Init();
    }
}
