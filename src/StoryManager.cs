/// <summary>
/// Starts the game's story player. The story scenes are not part of this project: the chosen
/// story is kept in the session and the story scene loads empty.
/// </summary>
public static class StoryManager
{
    public static void SelectStoryStart(int storyId)
    {
        SessionManager.Story.SelectStoryId = storyId;
        Scene.Story.Move();
    }
}
