using UnityEngine;

namespace Tools
{
	public class Vector3Random
	{
		/// <summary>
		/// Each axis is a random value between 0 and the spread's value on that axis.
		/// </summary>
		public static Vector3 GetRandomizedVector3(Vector3 spread)
		{
			return new Vector3(Random.Range(0, spread.x), Random.Range(0, spread.y), Random.Range(0, spread.z));
		}
	}
}
