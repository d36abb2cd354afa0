/*
 * Projects a collider's world bounds through a camera into a screen Rect, flipping y so that it
 * counts from the top of the screen.
 */
using UnityEngine;

namespace Tools
{
    public class GUITools 
	{
		public GUITools()
		{
		}
		public static Rect GetRectFromCollider(Camera guiCamera, Collider collider)
		{
			var bounds = collider.bounds;
			var extent = bounds.extents;

			// These are opposite corners in x and z, both at the transform's height.
			var aa = new Vector3(bounds.center.x-extent.x,collider.transform.position.y,extent.z+bounds.center.z);
			var bb = new Vector3(bounds.center.x+extent.x,collider.transform.position.y,bounds.center.z-extent.z);
			aa = guiCamera.WorldToScreenPoint(aa);
			bb = guiCamera.WorldToScreenPoint(bb);
			aa.y = Screen.height-aa.y;
			bb.y = Screen.height-bb.y;
			// The size is the absolute gap between the projected corners.
			var width = Mathf.Abs(Mathf.Abs(aa.x)-Mathf.Abs(bb.x));
			var height= Mathf.Abs(Mathf.Abs(aa.y)-Mathf.Abs(bb.y));
			var rect = new Rect(aa.x,aa.y,width,height);
			return rect;
		}
	}
}
