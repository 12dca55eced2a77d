/*
 * Runs the same grow-and-reset pulse for each entry of _ParticleChild, scaling that entry's
 * _ParticleObject with its own timer, speed and durations.
 */
using UnityEngine;

namespace Slugfest
{
	[System.Serializable]
	public class ParticleChildSlugFest
	{
		public Transform _ParticleObject;
		public float _speed = 1.0f;
		public float _TimeForActive = 10.0f;
		public float _TimeForDeactive = 2.0f;
		[HideInInspector]
		public float mf_Time;
	}
	
	public class CameraParticlesParent : MonoBehaviour {
		public ParticleChildSlugFest[] _ParticleChild;
        /// <summary>
        /// These are scratch scales indexed like _ParticleChild, so the array needs at least as
        /// many elements.
        /// </summary>
        [SerializeField]
		private Vector3[] mValueSet;
        
		#region UnityMethods
        // Use this for initialization
        void Start()
        {
            for(int i=0;i<_ParticleChild.Length;i++)
                _ParticleChild[i].mf_Time = Time.time;
        }

        // Update is called once per frame
        void Update()
        {
			for(int i=0;i<_ParticleChild.Length;i++)
            {
				if (Time.time - _ParticleChild[i].mf_Time > _ParticleChild[i]._TimeForActive)
	            {
					// Set works on the array element in place, so the new scale is stored in
					// mValueSet[i] before being applied.
					mValueSet[i].Set(_ParticleChild[i]._ParticleObject.localScale.x + _ParticleChild[i]._speed,_ParticleChild[i]._ParticleObject.localScale.y + _ParticleChild[i]._speed,_ParticleChild[i]._ParticleObject.localScale.z + _ParticleChild[i]._speed);
					_ParticleChild[i]._ParticleObject.localScale = mValueSet[i];
					if (Time.time - _ParticleChild[i].mf_Time > (_ParticleChild[i]._TimeForActive + _ParticleChild[i]._TimeForDeactive))
                    {
						_ParticleChild[i]._ParticleObject.localScale = Vector3.zero;
						// Restarting this child's timer leaves the others running on their own
						// cycles.
						_ParticleChild[i].mf_Time = Time.time;
                    }
				}
			}
        }
        #endregion
	}
}
