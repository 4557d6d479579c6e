/*
 * Names the sprites of the help and settings atlas through the same static pattern as the header
 * atlas. The Google password popup draws its text box, its transfer buttons and its close button
 * from this atlas.
 */
using LANNEZO.Core;

/// <summary>Sprites of the shared atlas "HelpAndSettingAtlas".</summary>
public class HelpAndSettingAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Returned by Name, so it has to match the atlas asset's name.
	/// </summary>
	private const string AtlasName = "HelpAndSettingAtlas";

	// Must precede the sprites: static initializers run in textual order.
	private static readonly IVFResourceAtlas ResourceAtlas = new HelpAndSettingAtlas();

	public static readonly IVFSprite CloseButton = new Sprite("close_button");
	public static readonly IVFSprite Heel = new Sprite("heel");
	public static readonly IVFSprite ScrollBase = new Sprite("scroll_base");
	/// <summary>
	/// Drawn Sliced under the popup's password field, so it stretches to the field's size.
	/// </summary>
	public static readonly IVFSprite TextBox = new Sprite("text_box");
	public static readonly IVFSprite TransferBackground = new Sprite("transfer_background");
	/// <summary>
	/// Used as the restore button's disabled sprite, shown while no password has been typed.
	/// </summary>
	public static readonly IVFSprite TransferButtonOff = new Sprite("transfer_button_off");
	public static readonly IVFSprite TransferButtonOn = new Sprite("transfer_button_on");
	public static readonly IVFSprite TransferPopupLine = new Sprite("transfer_popup_line");
	public static readonly IVFSprite TransferTabOff = new Sprite("transfer_tab_off");
	public static readonly IVFSprite TransferTabOn = new Sprite("transfer_tab_on");

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.HelpAndSettingAtlas; } }

	private class Sprite : VFSprite
	{
		/// <summary>
		/// Passes the shared atlas object along with the sprite's name.
		/// </summary>
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
