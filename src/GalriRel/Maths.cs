/*
 * Static helpers that move a vector or a float part of the way toward a target, by a factor of the
 * remaining gap.
 */
using UnityEngine;

namespace GalriRel
{
	public class Maths : MonoBehaviour {

		#region Maths Function

		public static Vector3 VectorCorrection(Vector3 pCurrentV3, 
			Vector3 pTowardsV3,
			Vector3 pNormal, 
			float pCorrectionFactor)
		{
			Vector3 V3;
			if (pCurrentV3.Equals (pTowardsV3)) 
			{
				V3 = pTowardsV3;
			}
			else 
			{
				float angle = Vector3.Angle (pCurrentV3, pTowardsV3);
				angle *= pCorrectionFactor;

				// The sign of the cross product along pNormal picks the turning direction; a zero
				// dot, as with parallel vectors, turns about -pNormal instead.
				if (Vector3.Dot (Vector3.Cross (pCurrentV3, pTowardsV3), pNormal) > 0) {
					pCurrentV3 = Quaternion.AngleAxis (angle, pNormal) * pCurrentV3;
				} else {
					pCurrentV3 = Quaternion.AngleAxis (angle, -pNormal) * pCurrentV3;
				}
				V3 = pCurrentV3;
			}
			return V3;
		}

		public static float ValueCorrection(float pCurrentValue,
			float pRefValue,
			float pCorrectionFactor)
		{
			float val;
			if (pCurrentValue.Equals (pRefValue)) 
			{
				val = pRefValue;
			}
			else 
			{
				// Example: current 10, ref 4, factor 0.25 gives 10 - 6 * 0.25 = 8.5.
				if (pCurrentValue > pRefValue) 
				{
					pCurrentValue -= Mathf.Abs (pCurrentValue - pRefValue) * pCorrectionFactor;
				} 
				else 
				{
					pCurrentValue += Mathf.Abs (pCurrentValue - pRefValue) * pCorrectionFactor;
				}
				val = pCurrentValue;
			}
			return val;
		}

		#endregion	
	}
}
