/*
 * Defines one shared atlas instance, reporting its name and local directory through overrides, and
 * exposes sprites bound to it by name.
 */
using UnityEngine;
using LANNEZO.Core;

public class MemoAtlas : AbstractVFResourceAtlas
{
		private const string AtlasName = "MemoAtlas";

		/// <summary>
		/// Declared before the sprites because static initializers run in textual order; otherwise
		/// each sprite's base would receive null.
		/// </summary>
		private static readonly IVFResourceAtlas ResourceAtlas = new MemoAtlas();
		public static readonly IVFSprite BackButton = new MemoSprite ("button_note_back_slice");
		public static readonly IVFSprite Memo = new MemoSprite ("object_note_base_advanced");
		public static readonly IVFSprite Outline = new MemoSprite ("object_note_border_line_slice");
		public static readonly IVFSprite Background = new MemoSprite ("bg_note");

		protected override string Name {
				get { 
						return AtlasName;
				}
		}

		protected override global::LANNEZO.Core.IVFLocalDirectory LocalDir {
				get {
						return ResourceDirectory.MemoAtlas;
				}
		}

		private class MemoSprite : VFSprite
		{
				public MemoSprite (string name) : base (ResourceAtlas, name) {}
		}
}
