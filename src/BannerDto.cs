/// <summary>
/// Carries one banner's URL, path, file name and BannerType as settable properties.
/// </summary>
public class BannerDto
{
	public string BannerUrl { get; set; }
	public string BannerPath { get; set; }
	public string FileName { get; set; }
	public BannerType BannerIdType { get; set; }
}
