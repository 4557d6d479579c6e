/*
 * Exposes one shared atlas's sprites as static fields, each a nested Sprite bound to the one
 * CommonAtlas instance; the Name and LocalDir overrides tell the base class which atlas that
 * instance stands for and which local directory holds it.
 */
using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "CommonAtlas".</summary>
public class CommonAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "CommonAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new CommonAtlas();

	public static readonly IVFSprite Finger = new Sprite("object_common_finger");
	public static readonly IVFSprite RectMiddleGold = new Sprite("button_common_rect_middle_gold");
	public static readonly IVFSprite RectMiddleRed = new Sprite("button_common_rect_middle_red");
	public static readonly IVFSprite RectSmallBlack = new Sprite("button_common_rect_small_black");
	public static readonly IVFSprite RectSmallBrown = new Sprite("button_common_rect_small_brown");
	public static readonly IVFSprite RectSmallGold = new Sprite("button_common_rect_small_gold");
	public static readonly IVFSprite RectSmallRed = new Sprite("button_common_rect_small_red");

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.CommonAtlas; } }

	private class Sprite : VFSprite
	{
		/// <summary>
		/// Private, so only this class can create sprites of this atlas, and each one it creates
		/// shares the static ResourceAtlas.
		/// </summary>
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
