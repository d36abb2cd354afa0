/*
 * Measures angles between directions around an up axis. AngleDir picks the side through a cross
 * and dot product, and the other two methods use that sign to widen Unity's unsigned 0–180 angle
 * into 0–360 or -180 to 180.
 */
using UnityEngine;

namespace LanroNex
{
	public class Vector3GeometryTools
	{
		public Vector3GeometryTools()
		{
		}


		public static float GetAngleBetween(Vector3 vector1,Vector3 vector2, Vector3 upDir)
		{
			float angle = Vector3.Angle(vector1,vector2);

			if(AngleDir(vector1, vector2, upDir)==-1)
			{
				return 360 - angle;
			}
			return angle;
		}


		public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
		{
			Vector3 perp = Vector3.Cross(fwd, targetDir);
			float   dir  = Vector3.Dot(perp, up);
			if(dir>0.0f)
			{
				return 1.0f;
			} 
			else if (dir<0.0f)
			{
				return -1.0f;
			}
			return 0.0f;
		}

		public static float GetAngleToFaceTarget(Vector3 fwd, Vector3 targetDir, Vector3 up)
		{
			float angle = GetAngleBetween(fwd,targetDir,up);
			if (angle>180f)
			{
				// Example: 270 becomes -90. When AngleDir returns 0, the unsigned angle passes
				// through unchanged.
				return angle-360f;
			}
			return angle;
		}
	}
}
