using LANNEZO.Core;

/// <summary>
/// The rank hurdles and mission clears of the episode in SessionManager.StoryMap.EpisodeId.
/// </summary>
public class AchievementHurdleCheckDao : AbstractVFHttpConnectLitDao<AchievementHurdleDto>
{
    public AchievementHurdleCheckDao(System.Action<AchievementHurdleDto> callback) : base(callback, null)
    { }

    protected override IVFCgi Cgi { get { return WebCgi.AchievementHurdleCheck; } }
}

/// <summary>
/// The achievement detail of the episode in SessionManager.StoryMap.EpisodeId.
/// </summary>
public class AchievementInfoDao : AbstractVFHttpConnectLitDao<AchievementInfoDto>
{
    public AchievementInfoDao(System.Action<AchievementInfoDto> callback) : base(callback, null)
    { }

    protected override IVFCgi Cgi { get { return WebCgi.AchievementInfo; } }
}
