/*
 * Declares one sprite atlas and its sprites as static handles. Each sprite is created through the
 * private Sprite class, which ties a sprite name to the single shared atlas object. The atlas
 * supplies its name and folder through the overridden Name and LocalDir.
 */
using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "PopUpAtlas".</summary>
public class PopUpAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "PopUpAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new PopUpAtlas();

	/// <summary>
	/// Each string is the sprite's name inside the atlas. It is passed with the shared atlas to
	/// VFSprite.
	/// </summary>
	public static readonly IVFSprite BgPopupLarge = new Sprite("bg_popup_large");
	public static readonly IVFSprite BgPopupMiddle = new Sprite("bg_popup_middle");
	public static readonly IVFSprite BgPopupSmall = new Sprite("bg_popup_small");
	public static readonly IVFSprite BgPopupWebView = new Sprite("bg_popup_web_view");
	public static readonly IVFSprite BgStaimnaPopup = new Sprite("bg_staimna_popup");
	public static readonly IVFSprite ButtonPopupBrown = new Sprite("button_popup_brown");
	public static readonly IVFSprite ButtonPopupRed = new Sprite("button_popup_red");
	public static readonly IVFSprite CommonMaskBackground = new Sprite("common_mask_background");
	public static readonly IVFSprite IconCaution = new Sprite("icon_caution");
	public static readonly IVFSprite ObjectPopupCharmHighHeelLeft = new Sprite("object_popup_charm_high_heel_left");
	public static readonly IVFSprite ObjectPopupCharmHighHeelRight = new Sprite("object_popup_charm_high_heel_right");
	public static readonly IVFSprite Slice = new Sprite("slice");

	protected override string Name { get { return AtlasName; } }
	/// <summary>
	/// The folder is "Atlas/PopUpAtlas/", and the atlas inside it is named "PopUpAtlas".
	/// </summary>
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.PopUpAtlas; } }

	/// <summary>
	/// Because the class is private and nested, only this atlas can make sprites of this kind. Each
	/// of them is bound to ResourceAtlas without repeating it.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
