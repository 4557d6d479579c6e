using UnityEngine;

// Scratch: minimal stand-in for the lead's VFSceneManager until branch main is merged.
namespace LANNEZO.Core
{
	internal static class VFSceneManager
	{
		public static GameObject MainCamera { get; set; }
	}
}
