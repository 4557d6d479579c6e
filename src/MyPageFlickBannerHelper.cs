/// <summary>
/// One banner of the event home's carousel: its image under SrcServer.EventMypage and the page it
/// opens (sent as the banner web page's tf parameter).
/// </summary>
public class MyPageFlickBannerDto
{
    public string image_file_name { get; set; }
    public string url { get; set; }
}
