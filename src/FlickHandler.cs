/*
 * Base flick control. ActivateUserControl stores the object, camera and target, places an
 * invisible trigger quad one unit in front of the camera and enters Idle. Update then raycasts the
 * pointer against _ControlPlaneLayer to record where a drag starts and ends. On release it turns
 * the drag into a velocity with Projectile.InclinedPlaneVelocity and launches the object through
 * FlickObject. InitInputState both records the state and shows or hides the plane, and subclasses
 * override it along with FlickObject and ActivateUserControl.
 */
using UnityEngine;
using GalriRel;

public class FlickHandler : MonoBehaviour {

    public geInputState meInputState;
    public LayerMask _ControlPlaneLayer, _FlickObjLayer;
    public Vector3 _ControlPlaneScale;
    public float mfProjectileAngle = 20f;

    public bool _isDebugMode;

    protected Transform mFlickObject, mControlPlane, mUserCamera;

    protected Vector3 mv3FlickObjPos, mv3TargetObjPos, mv3StartPoint, mv3EndPoint, mv3ThrowPoint;
    protected float mfPlaneAngle;

    protected Ray mRay;
    protected RaycastHit hit;

    void Awake() {
        Init();
    }

    public void Init() {
        // Multi-touch is off, so only one touch drives the mouse-style input.
        Input.multiTouchEnabled = false;
        // Stays disabled until InitInputState(Idle) turns it on.
        enabled = false;
    }

    public virtual void InitInputState(geInputState state) {
        meInputState = state;
        switch (state) {
            case geInputState.None:
                mControlPlane.gameObject.SetActive(false);
                enabled = false;
                break;
            case geInputState.Idle:
                mControlPlane.gameObject.SetActive(true);
                enabled = true;
                break;
            case geInputState.Hold:
                break;
            case geInputState.Throw:
                break;
        }
    }

    void Update() {
        switch (meInputState) {
            case geInputState.Idle:
                if (Input.GetMouseButtonDown(0)) {
                    mRay = mUserCamera.camera.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(mRay, out hit, Mathf.Infinity, _ControlPlaneLayer)) {
                        mv3StartPoint = mv3EndPoint = hit.point;
                    }
                    // Hold is entered even when the press misses the plane, which keeps the
                    // previous start and end points.
                    InitInputState(geInputState.Hold);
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
                    InitInputState(geInputState.Throw);
                }
                break;
            case geInputState.Throw:
                //2d
                Vector3 v3AxisPoint = mUserCamera.right;
                v3AxisPoint.y = 0f;
                Vector3 v3ObjPointer = mv3TargetObjPos - mv3FlickObjPos;
                Vector3 v3DragVec = (mv3EndPoint - mv3StartPoint);

                // The flattened camera right is rotated about -plane forward by the angle between
                // the ball-to-target line and the drag.
                float f = Vector3.Angle(v3ObjPointer, v3DragVec);
                v3AxisPoint = Quaternion.AngleAxis(f, -mControlPlane.forward) * v3AxisPoint;

                Vector3 v3Force = Projectile.InclinedPlaneVelocity(v3DragVec, v3AxisPoint, mfPlaneAngle, mfProjectileAngle, Vector3.Distance(mv3TargetObjPos, mv3FlickObjPos), Mathf.Abs(Physics.gravity.y));
                FlickObject(mFlickObject, v3Force);
                // One flick per activation: None hides the plane and disables the component until
                // ActivateUserControl runs again.
                InitInputState(geInputState.None);
                break;
        }
    }

    public virtual void FlickObject(Transform pObj, Vector3 pVelocity) {
        pObj.collider.enabled = true;
        pObj.rigidbody.isKinematic = false;
        pObj.rigidbody.useGravity = true;
        pObj.rigidbody.velocity = pVelocity;
        // Spin is 5 radians per second about camera right.
        pObj.rigidbody.angularVelocity = 5f * mUserCamera.right;
    }

    public virtual void ActivateUserControl(Transform pFlickObject, Transform pUserCamera, Vector3 pTargetPos) {
        mFlickObject = pFlickObject;
        mv3FlickObjPos = pFlickObject.position;
        mv3TargetObjPos = pTargetPos;
        mUserCamera = pUserCamera;
        SetControlPlane();
        InitInputState(geInputState.Idle);
    }

    private void SetControlPlane() {
        // The quad is built once and reused; later calls only move it.
        if (mControlPlane == null) {
            mControlPlane = GameObject.CreatePrimitive(PrimitiveType.Quad).transform;
            mControlPlane.localScale = _ControlPlaneScale;
            mControlPlane.parent = transform;
            // The layer index is the base-2 logarithm of the mask value rounded up, since the
            // raycasts only test _ControlPlaneLayer.
            mControlPlane.gameObject.layer = Mathf.CeilToInt(Mathf.Log10(_ControlPlaneLayer.value) / Mathf.Log10(2));
            mControlPlane.collider.isTrigger = true;
            // Removing the renderer hides the quad, while its trigger collider still serves the
            // raycasts.
            Destroy(mControlPlane.renderer);
        }
        mControlPlane.rotation = mUserCamera.rotation;
        // The quad faces the same way as the camera, one unit in front of it.
        mControlPlane.position = mUserCamera.position + mUserCamera.forward;
    }

}
