/*
 * Pairs platform, contents and requested banner ids with one BannerDto per BannerType.
 */
using System.Collections.Generic;

/// <summary>
/// バナーセッション
/// </summary>
public class BannerSession
{
	public int PlatformId { get; set; }
	public int ContentsId { get; set; }
	public int RequestBannerId { get; set; }

    private IDictionary<BannerType, BannerDto> _DtoDic = new Dictionary<BannerType, BannerDto>();
    /// <summary>
    /// The getter returns the same dictionary every time, so callers fill and change the session's
    /// entries directly.
    /// </summary>
    public IDictionary<BannerType, BannerDto> DtoDic { get { return _DtoDic; } }

}
