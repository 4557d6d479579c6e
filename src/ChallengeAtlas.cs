using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "ChallengeAtlas".</summary>
public class ChallengeAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "ChallengeAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new ChallengeAtlas();

	public static readonly IVFSprite ScrollBase = new Sprite("scroll_base");

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.ChallengeAtlas; } }

	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
