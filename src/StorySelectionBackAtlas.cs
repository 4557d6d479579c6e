/*
 * Defines one background sprite, bound to an atlas whose name and local directory the overrides
 * supply.
 */
using LANNEZO.Core;

public class StorySelectionBackAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "StorySelectionBackAtlas";

    /// <summary>
    /// Must stay above ChoiceBustUpBackground, because static fields initialize in textual order
    /// and the Sprite constructor reads this field.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySelectionBackAtlas();
    public static readonly IVFSprite ChoiceBustUpBackground =
        new Sprite("shizuo_room");

    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySelectionAtlas; } }

    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        { }
    }
}
