using LANNEZO.Core;

/// <summary>
/// A story image (a selection's background) in the local story folder.
/// </summary>
public class StoryTexture : VFTexture
{
    private static readonly IVFLocalDirectory StoryDir = new VFResourceDirectory("Images/Story/");

    public StoryTexture(string name) : base(name, StoryDir)
    {
    }
}
