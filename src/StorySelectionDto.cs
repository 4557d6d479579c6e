using LANNEZO.Core;

/// <summary>
/// One story selection: the question, its background and its swf.
/// </summary>
public class StorySelectionDto
{
    public IVFMessage Question { get; set; }
    public StoryTexture BgFileName { get; set; }
    public string SwfFileName { get; set; }
}
