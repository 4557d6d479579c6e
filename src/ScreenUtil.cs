using LANNEZO.Core;

/// <summary>
/// The fixed 640 x 1136 design screen, centred on the origin, with the header at the top and the
/// footer at the bottom.
/// </summary>
public static class ScreenUtil
{
	public static float DisplayWidth { get { return 640f; } }
	public static float DisplayHeight { get { return 1136f; } }
	public static float DisplayTop { get { return DisplayHeight / 2f; } }
	public static float HeaderHeight { get { return 80f; } }
	public static float FooterHeight { get { return 100f; } }

	/// <summary>The area between header and footer, and its centre.</summary>
	public static float BodyAreaHeight { get { return DisplayHeight - HeaderHeight - FooterHeight; } }
	public static VFPosition BodyAreaPosition { get { return new VFPosition(0f, (FooterHeight - HeaderHeight) / 2f); } }

	/// <summary>A popup's backdrop covers the whole screen.</summary>
	public static int MaskWidth { get { return (int)DisplayWidth; } }
	public static int MaskHeight { get { return (int)DisplayHeight; } }
}
