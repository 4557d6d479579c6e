using LANNEZO.Core;

/// <summary>The game's local folders (VFResourceDirectory: the download folder; ImageCacheDirectory: ImageLoader's cache).</summary>
public static class ResourceDirectory
{
	// Server images that ImageLoader downloads and caches.
	public static readonly IVFLocalDirectory Image = new ImageCacheDirectory("");
	public static readonly IVFLocalDirectory EventMypage = new ImageCacheDirectory(SrcServer.EventMypage);

	// Prefabs (loaded with Resources.Load).
	public static readonly IVFLocalDirectory Prefab = new VFResourceDirectory("Prefab/");
	public static readonly IVFLocalDirectory EffectPrefab = new VFResourceDirectory("Prefab/Effect/");

	// Atlas prefabs (loaded with Resources.Load).
	public static readonly IVFLocalDirectory GachaAtlas = new VFResourceDirectory("Atlas/GachaAtlas/");
	public static readonly IVFLocalDirectory MemoAtlas = new VFResourceDirectory("Atlas/MemoAtlas/");
	public static readonly IVFLocalDirectory SideMaskAtlas = new VFResourceDirectory("Atlas/SideMaskAtlas/");
	public static readonly IVFLocalDirectory StorySelectionAtlas = new VFResourceDirectory("Atlas/StorySelectionAtlas/");
	public static readonly IVFLocalDirectory ChallengeAtlas = new VFResourceDirectory("Atlas/ChallengeAtlas/");
	public static readonly IVFLocalDirectory CommonAtlas = new VFResourceDirectory("Atlas/CommonAtlas/");
	public static readonly IVFLocalDirectory FooterAtlas = new VFResourceDirectory("Atlas/FooterAtlas/");
	public static readonly IVFLocalDirectory HeaderAtlas = new VFResourceDirectory("Atlas/HeaderAtlas/");
	public static readonly IVFLocalDirectory HelpAndSettingAtlas = new VFResourceDirectory("Atlas/HelpAndSettingAtlas/");
	public static readonly IVFLocalDirectory PopUpAtlas = new VFResourceDirectory("Atlas/PopUpAtlas/");
	public static readonly IVFLocalDirectory ShopAtlas = new VFResourceDirectory("Atlas/ShopAtlas/");
	public static readonly IVFLocalDirectory SubStoryMapAtlas = new VFResourceDirectory("Atlas/SubStoryMapAtlas/");

	// Texture folders.
	public static readonly IVFLocalDirectory Shop = new VFResourceDirectory("Images/Shop/");
	public static readonly IVFLocalDirectory Tutorial = new VFResourceDirectory("Images/Tutorial/");
}

/// <summary>The game's asset bundles (files in the download folder's AssetBundle/).</summary>
public static class ResourceAssetBundle
{
	public static readonly IVFAssetBundle EventBonus = new VFAssetBundle("event_bonus.unity3d");
	public static readonly IVFAssetBundle EventDeck = new VFAssetBundle("event_deck.unity3d");
	public static readonly IVFAssetBundle EventMypage = new VFAssetBundle("event_mypage.unity3d");
	public static readonly IVFAssetBundle EventRanking = new VFAssetBundle("event_ranking.unity3d");
	public static readonly IVFAssetBundle StoryMap = new VFAssetBundle("story_map.unity3d");
}

/// <summary>A folder of ImageLoader's: its image cache locally, its image root on the server.</summary>
public class ImageCacheDirectory : IVFLocalDirectory
{
	public ImageCacheDirectory(string name)
	{
		Name = name;
	}

	public string Name { get; private set; }

	public string GetPath(string name)
	{
		return ImageLoader.IMAGE_CACHE_ROOT + Name + name;
	}

	public string GetUrl(string name)
	{
		return ImageLoader.IMAGE_SERVER_ROOT + Name + name;
	}
}

/// <summary>A server image that ImageLoader has downloaded; the name is its path under the image root.</summary>
public class DlTexture : VFTexture
{
	public DlTexture(string name) : base(name, ResourceDirectory.Image)
	{
	}
}

public static class ShopTexture
{
	public static readonly IVFTexture MedalShopBackground = new VFTexture("medal_shop_background.png", ResourceDirectory.Shop);
}

public static class TutorialTexture
{
	public static readonly IVFTexture OfferMask = new VFTexture("offer_mask.png", ResourceDirectory.Tutorial);
}

public static class EventRankingTexture
{
	/// <summary>A file name under SrcServer.EventRanking.</summary>
	public const string BorderCheckPopup = "border_check_popup.png";
}
