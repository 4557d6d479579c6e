/// <summary>
/// The kind of a banner; BannerSession keeps one banner per kind.
/// </summary>
public enum BannerType
{
}
