/// <summary>
/// An episode's achievement rank, from the story missions cleared (none below the C hurdle).
/// </summary>
public enum AchievementRank
{
    None = 0,
    C = 1,
    B = 2,
    A = 3,
    S = 4,
}

/// <summary>
/// One reward of an achievement rank.
/// </summary>
public class AchievementRankItemDto
{
    public string name { get; set; }
    public int count { get; set; }
}

/// <summary>
/// One story mission of an episode.
/// </summary>
public class StoryMapMissionDto
{
    public string name { get; set; }
    public bool clear_flag { get; set; }
}
