/*
 * Pulses the object's scale on a timer. Once _TimeForActive seconds pass, the scale grows by
 * _speed every frame until _TimeForDeactive more seconds pass; then it drops to zero and the timer
 * restarts. With the defaults, the object idles for 10 seconds and then grows for 2 seconds.
 */
using UnityEngine;

namespace Slugfest
{
    public class CameraClickSlugFest : MonoBehaviour
    {
        #region Fields
        private float mf_Time;
        public float _speed = 1.0f;
        public float _TimeForActive = 10.0f;
        public float _TimeForDeactive = 2.0f;
        private Transform _transform;
        #endregion

        #region UnityMethods
        // Use this for initialization
        void Start()
        {
            _transform = transform;
            mf_Time = Time.time;
        }

        // Update is called once per frame
        void Update()
        {
            if (Time.time - mf_Time > _TimeForActive)
            {
                // Growth is per frame, not per second, so it depends on frame rate.
                _transform.localScale = new Vector3(_transform.localScale.x + _speed, _transform.localScale.y + _speed, _transform.localScale.z + _speed);
                if (Time.time - mf_Time > (_TimeForActive + _TimeForDeactive))
                {
                    _transform.localScale = Vector3.zero;
                    mf_Time = Time.time;
                }
            }
        }
        #endregion
    }
}
