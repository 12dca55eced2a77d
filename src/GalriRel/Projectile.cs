using UnityEngine;

namespace GalriRel
{
	public class Projectile : MonoBehaviour
	{
		// Function Wrote for Velocity Calc
		public static Vector3 InclinedPlaneVelocity(
			Vector3 pInclinedPlaneDir,
			Vector3 pNormalAxis,
			float pInclinedPlaneAngle, 
			float pProjectileAngleFrmPlane,  
			float pInclinedRange, 
			float pGravity)
		{
			pNormalAxis = pNormalAxis.normalized;
			pInclinedPlaneDir = pInclinedPlaneDir.normalized;
			float InclinedRangeCosineAngleGravity = pInclinedRange * pGravity * Mathf.Cos (Mathf.Deg2Rad * pInclinedPlaneAngle);
			InclinedRangeCosineAngleGravity *= Mathf.Cos (Mathf.Deg2Rad * pInclinedPlaneAngle);
			float sineDifference = Mathf.Sin ((Mathf.Deg2Rad * (2f * pProjectileAngleFrmPlane + pInclinedPlaneAngle)));
			sineDifference -= Mathf.Sin ((Mathf.Deg2Rad * pInclinedPlaneAngle));
			// The direction is tilted up from the plane by the launch angle; the sign of
			// pNormalAxis decides which way it tilts.
			pInclinedPlaneDir = (Quaternion.AngleAxis (pProjectileAngleFrmPlane, -pNormalAxis) * pInclinedPlaneDir.normalized);
			// Abs stops Sqrt from returning NaN when sineDifference is negative. A sineDifference
			// of zero, for example a launch angle of 0, gives an infinite speed.
			float speed = Mathf.Sqrt (Mathf.Abs (InclinedRangeCosineAngleGravity / sineDifference));
			return speed * pInclinedPlaneDir;
		}
	}	
}
