/*
 * Defines the single sprite atlas for the event-story popup, with its name and local directory
 * coming from the overridden properties; every public sprite here is bound to it through the
 * nested Sprite class.
 */
using LANNEZO.Core;

public class EventStoryMapAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "EventStoryMapAtlas";

    private EventStoryMapAtlas()
    {
        return;
    }

    /// <summary>
    /// Declared before the sprite fields, so it is already set when their static initializers pass
    /// it to Sprite's base constructor.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new EventStoryMapAtlas();

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceAssetBundle.StoryMap; }
    }

    /*** Background ***/
    public static readonly IVFSprite Background = new Sprite("bg_event_storyselect_popup");

    /*** Select Button ***/
    public static readonly IVFSprite ButtonOn = new Sprite("button_event_story_title_base_gold");
    public static readonly IVFSprite ButtonOff = new Sprite("button_event_story_title_base_gray");

    /*** Charm ***/
    public static readonly IVFSprite HighHeel = new Sprite("object_popup_charm_knight_right");

    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
