/*
 * Exposes each sprite of one atlas as a static field. The nested Sprite class binds every sprite,
 * by its name within the atlas, to the single ShopAtlas instance held in ResourceAtlas. The Name
 * and LocalDir overrides give that instance its atlas name and its local directory.
 */
using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "ShopAtlas".</summary>
public class ShopAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "ShopAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new ShopAtlas();

	/// <summary>
	/// Each string is the sprite's name within the atlas. A new sprite needs only one more field
	/// like these, placed after ResourceAtlas.
	/// </summary>
	public static readonly IVFSprite ButtonRed = new Sprite("button_red");
	public static readonly IVFSprite CloseButton = new Sprite("close_button");
	public static readonly IVFSprite Frame = new Sprite("frame");
	public static readonly IVFSprite HeaderStar = new Sprite("header_star");
	public static readonly IVFSprite ItemEmptyNotice = new Sprite("item_empty_notice");
	public static readonly IVFSprite MedalTabOff = new Sprite("medal_tab_off");
	public static readonly IVFSprite MedalTabOn = new Sprite("medal_tab_on");
	public static readonly IVFSprite StarExchangeItemCnt = new Sprite("star_exchange_item_cnt");
	public static readonly IVFSprite StarItemDetail = new Sprite("star_item_detail");
	public static readonly IVFSprite StarItemPrice = new Sprite("star_item_price");
	public static readonly IVFSprite TitleFrame = new Sprite("title_frame");

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.ShopAtlas; } }

	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
