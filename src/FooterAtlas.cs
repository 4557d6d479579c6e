using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "FooterAtlas".</summary>
public class FooterAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "FooterAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new FooterAtlas();

	public static readonly IVFSprite Background = new Sprite("footer_background");
	public static readonly IVFSprite EventButton = new Sprite("footer_button_event");
	public static readonly IVFSprite MyPageButton = new Sprite("footer_button_mypage");

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.FooterAtlas; } }

	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
