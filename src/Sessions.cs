/// <summary>
/// The player's state shown on every screen.
/// </summary>
public class CommonSession
{
    public int coin_count { get; set; }
    public int medal_count { get; set; }
    public int card_slot_count { get; set; }
    public int reg_step { get; set; }
}

/// <summary>Values of reg_step: the tutorial step the player is on.</summary>
public static class UStatusRegStep
{
    public const int TUTORIAL_MISSION_BATTLE = 50;
}

public class CardCommonSession
{
    public int own_card_count { get; set; }
}

/// <summary>
/// The card whose detail is opened next.
/// </summary>
public class CardDetailSession
{
    public int u_card_collect_id { get; set; }
}

/// <summary>
/// The routine to play next (sent with the play request) and the last play's reply.
/// </summary>
public class EventRoutinePlaySession
{
    public int m_event_id { get; set; }
    public int m_event_routine_id { get; set; }
    public EventRoutinePlayDto eventRoutinePlayData { get; set; }
}

/// <summary>
/// The ranking bracket shown; sent with the ranking request.
/// </summary>
public class EventRankingSession
{
    public int BorderId { get; set; }
}

/// <summary>
/// The player's picks in the current mission battle, 1-based deck slots in turn order; sent with
/// the result request.
/// </summary>
public class MissionBattleSession
{
    public System.Collections.Generic.List<int> PlayerSelectCardList { get; set; }
}

public class ShopSession
{
    public int TabNumber { get; set; }
    public int MedalExchangeId { get; set; }
}

public class StorySession
{
    public int SelectStoryId { get; set; }
}

public class StoryMapSession
{
    public int EpisodeId { get; set; }
}

/// <summary>
/// The story SNS pages visited, home first; the last one is shown. An empty history opens on the
/// home page. BackScene is the scene the SNS goes back to when it is left.
/// </summary>
public class StorySnsSession
{
    readonly System.Collections.Generic.List<StorySnsSceneDto> SceneHistory = new System.Collections.Generic.List<StorySnsSceneDto>();

    public LANNEZO.Core.IVFScene BackScene { get; set; }

    public StorySnsSceneDto CurrentSceneDto
    {
        get
        {
            if (SceneHistory.Count == 0) SceneHistory.Add(new StorySnsSceneDto());
            return SceneHistory[SceneHistory.Count - 1];
        }
    }

    public void AddSceneHistory(StorySnsSceneDto dto)
    {
        SceneHistory.Add(dto);
    }

    public void RemoveSceneHistory()
    {
        if (SceneHistory.Count > 0) SceneHistory.RemoveAt(SceneHistory.Count - 1);
    }

    // Back to the home page alone.
    public void InitSceneHistory()
    {
        if (SceneHistory.Count > 1) SceneHistory.RemoveRange(1, SceneHistory.Count - 1);
    }

    public void ClearSceneHistory()
    {
        SceneHistory.Clear();
    }
}

/// <summary>
/// The transfer ID and password typed on the data transfer forms; sent with the transfer requests.
/// </summary>
public class TransferSession
{
    public string private_code { get; set; }
    public string password { get; set; }
}

/// <summary>
/// The card attribute: passion, cool or pure. Team lists are ordered by it.
/// </summary>
public enum Attribute
{
    passion = 1,
    cool = 2,
    pure = 3,
    PASSION = passion,
    COOL = cool,
    PURE = pure,
}
