using System;
using System.Linq;
using UnityEngine;

namespace LANNEZO.Core
{
	public static class VFStringUtil
	{
		// Appends the parameters as a query string; none leaves the url as it is.
		public static string ConcatCgiParams(string url, VFJsonDictionary getParams)
		{
			if (getParams == null || getParams.Count == 0) return url;
			var query = string.Join("&", getParams.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
			return url + (url.Contains("?") ? "&" : "?") + query;
		}

		public static string ConcatSlash(int left, int right)
		{
			return left + "/" + right;
		}

		// "#RRGGBB" or "RRGGBB" (with an optional alpha pair) to a colour.
		public static Color HexToColor(string hex)
		{
			hex = hex.TrimStart('#');
			Func<int, float> part = i => i + 2 <= hex.Length ? Convert.ToInt32(hex.Substring(i, 2), 16) / 255f : 1f;
			return new Color(part(0), part(2), part(4), part(6));
		}
	}
}
