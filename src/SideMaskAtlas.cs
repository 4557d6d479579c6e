/*
 * Exposes one mask sprite bound by name to a shared atlas instance that reports its name and local
 * directory through overrides.
 */
using UnityEngine;
using LANNEZO.Core;

public class SideMaskAtlas : AbstractVFResourceAtlas
{
		private const string AtlasName = "SideMaskAtlas";

		private static readonly IVFResourceAtlas ResourceAtlas = new SideMaskAtlas();
		public static readonly IVFSprite Mask = new Sprite ("object_mask_43");

		protected override string Name {
				get { 
						return AtlasName;
				}
		}

		protected override global::LANNEZO.Core.IVFLocalDirectory LocalDir {
				get {
						return ResourceDirectory.SideMaskAtlas;
				}
		}

		/// <summary>
		/// Within this class the name hides UnityEngine.Sprite.
		/// </summary>
		private class Sprite : VFSprite
		{
				public Sprite (string name) : base (ResourceAtlas, name) {}
		}
}
