/*
 * Names the sprites of one shared atlas. Each one is tied to a single static atlas object through
 * the nested Sprite class, and the base class finds the art under ResourceDirectory.HeaderAtlas.
 */
using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "HeaderAtlas".</summary>
public class HeaderAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Returned by Name, so it has to match the atlas asset's name.
	/// </summary>
	private const string AtlasName = "HeaderAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new HeaderAtlas();

	/// <summary>
	/// The string is the sprite's name inside the atlas; a name that is not in it gives no art.
	/// </summary>
	public static readonly IVFSprite BalloonSlice = new Sprite("balloon_slice");
	public static readonly IVFSprite Clock = new Sprite("clock");
	public static readonly IVFSprite EventHeaderBackground = new Sprite("event_header_background");
	public static readonly IVFSprite EventOfferStaminaButton = new Sprite("event_offer_stamina_button");
	public static readonly IVFSprite EventOfferStaminaGaugeEnd = new Sprite("event_offer_stamina_gauge_end");
	public static readonly IVFSprite EventOfferStaminaGaugeInside = new Sprite("event_offer_stamina_gauge_inside");
	public static readonly IVFSprite EventOfferStaminaGaugePartition = new Sprite("event_offer_stamina_gauge_partition");
	public static readonly IVFSprite EventStaminaButton = new Sprite("event_stamina_button");
	public static readonly IVFSprite EventStaminaGauge = new Sprite("event_stamina_gauge");
	public static readonly IVFSprite EventStaminaGaugePartition = new Sprite("event_stamina_gauge_partition");
	public static readonly IVFSprite Gem = new Sprite("gem");
	public static readonly IVFSprite ValueBase = new Sprite("value_base");

	protected override string Name { get { return AtlasName; } }
	/// <summary>
	/// This is where the base class looks for the atlas files.
	/// </summary>
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.HeaderAtlas; } }

	/// <summary>
	/// Binds each sprite to ResourceAtlas, so callers pass only a name.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
