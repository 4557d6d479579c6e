/*
 * Defines the gacha atlas sprites as static fields, each pairing the single shared atlas instance
 * with an entry name; the choice gacha popup draws its sprites from these fields.
 */
using LANNEZO.Core;

public class GachaAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Static fields initialise in textual order, so this instance exists before the sprite fields
	/// below pass it in.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new GachaAtlas();

	public static readonly IVFSprite BackgroundCloseButton = new Sprite(ResourceAtlas, "button_common_rect_small_brown");

	public static readonly IVFSprite ScrollBarForeground = new Sprite(ResourceAtlas, "scrollbar_base");

	public static readonly IVFSprite ScrollBarBackground = new Sprite(ResourceAtlas, "scrollbar_box");

	public static readonly IVFSprite ScrollItemBackground = new Sprite(ResourceAtlas, "item_base");

	public static readonly IVFSprite BarChoiceGachaPopup = new Sprite(ResourceAtlas, "bar_choice_gacha_popup");

	public static readonly IVFSprite PassionFrame = new Sprite(ResourceAtlas, "object_card_deck_frame_passion");

	public static readonly IVFSprite CoolFrame = new Sprite(ResourceAtlas, "object_card_deck_frame_cool");

	public static readonly IVFSprite PureFrame = new Sprite(ResourceAtlas, "object_card_deck_frame_pure");

	public static readonly IVFSprite ObjectRarity = new Sprite(ResourceAtlas, "object_rarity_star");

	public static readonly IVFSprite ButtonChoice = new Sprite(ResourceAtlas, "button_choice_gacha_popup_slice");

	/// <summary>
	/// This private subclass only forwards to VFSprite's constructor.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(IVFResourceAtlas atlas, string name) : base(atlas, name)
		{
		}
	}

	private const string AtlasName = "gacha_atlas";

	/// <summary>
	/// Name and LocalDir tell the base atlas class which asset name and directory this atlas uses.
	/// </summary>
	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.GachaAtlas; }
	}
}
