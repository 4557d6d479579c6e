using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "SubStoryMapAtlas".</summary>
public class SubStoryMapAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "SubStoryMapAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new SubStoryMapAtlas();

	public static readonly IVFSprite CloseButton = new Sprite("close_button");
	public static readonly IVFSprite Mask = new Sprite("mask");
	public static readonly IVFSprite NewIcon = new Sprite("new_icon");

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.SubStoryMapAtlas; } }

	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
