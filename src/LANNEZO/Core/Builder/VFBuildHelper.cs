using UnityEngine;

namespace LANNEZO.Core
{
	public static class VFBuildHelper
	{
		/// <summary>Gives the object a BoxCollider of the given size (reusing one it has), so it takes taps.</summary>
		public static void AddBoxCollider(this GameObject gameObject, int width, int height)
		{
			var collider = gameObject.GetComponent<BoxCollider>();
			if (collider == null) collider = gameObject.AddComponent<BoxCollider>();
			collider.size = new Vector3(width, height, 0f);
		}
	}
}
