using LANNEZO.Core;
using UnityEngine;

/// <summary>The game's theme colour, as "#RRGGBB" text (for NGUI colour tags) and as a Color.</summary>
public static class SiteSettings
{
	public const string SiteColor = "#E0457B";

	public static readonly Color SiteColorMain = VFStringUtil.HexToColor(SiteColor);
}
