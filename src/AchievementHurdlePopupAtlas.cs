/*
 * Defines the sprite atlas for the achievement popups, named by AtlasName and loaded from the
 * story map asset bundle. Every nested Sprite is bound to the shared ResourceAtlas instance.
 */
using LANNEZO.Core;

/// <summary>
/// 達成度ポップ(SR,SSR,R)アトラス
/// </summary>
public class AchievementHurdlePopupAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "AchievementPopupAtlas";

	/// <summary>
	/// Declared before the sprite fields so that it is already set when their initializers pass it
	/// to the Sprite constructor.
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new AchievementHurdlePopupAtlas();

	/// <summary>
	/// 黒マスク
	/// </summary>
	public static readonly IVFSprite Mask = new Sprite("bg_black");

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public static readonly IVFSprite CloseButton = new Sprite("button_common_rect_small_brown");
	
	/// <summary>
	/// 詳細ボタン
	/// </summary>
	public static readonly IVFSprite DetailButton = new Sprite("button_storymap_result_detail");

	protected override string Name { get { return AtlasName; } }
	
	protected override IVFLocalDirectory LocalDir { get { return ResourceAssetBundle.StoryMap; } }

	private class Sprite : VFSprite
	{
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
