using System.Globalization;
using LANNEZO.Core;
using UnityEngine;

/// <summary>The game's text helpers: colours from hex, numbers with separators, NGUI bold tags.</summary>
public static class StringUtil
{
	// "#RRGGBB" (or with alpha) to a colour; null or empty text gives fallback, else white.
	public static Color HexToColor(this string hex, Color? fallback = null)
	{
		if (string.IsNullOrEmpty(hex)) return fallback ?? Color.white;
		return VFStringUtil.HexToColor(hex);
	}

	// 1234567 gives "1,234,567".
	public static string FormatNumber(int number)
	{
		return number.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string AddBoldTags(string text)
	{
		return "[b]" + text + "[/b]";
	}

	public static IVFMessage AddBoldTags(IVFMessage message)
	{
		return new VFMessage(AddBoldTags(message.Message), message.Type);
	}

	public static IVFMessage GetBoldAndFormatNumberMessage(int number)
	{
		return new VFMessage(AddBoldTags(FormatNumber(number)));
	}
}
