// The story SNS pages' build helpers, as StorySnsMoveHelper uses them before each move. The
// pages themselves are not in the project, so the page helpers hold no built objects to reset.

public static class StorySnsProfileBuildHelper
{
    public static void Reset() { }
}

public static class StorySnsTimelineLinkBuildHelper
{
    public static void Reset() { }
}

public static class StorySnsPostBuildHelper
{
    public static void Reset() { }
}

public static class StorySnsCommentBuildHelper
{
    public static void Reset() { }
}

/// <summary>
/// The scroll offset of the story SNS page shown. Start() takes the offset saved with the page
/// that is current in the back history, so the next page built opens where it was left.
/// </summary>
public static class StorySnsScrollBuildHelper
{
    public static float OffsetY { get; set; }

    public static void Start()
    {
        OffsetY = SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY;
    }
}
