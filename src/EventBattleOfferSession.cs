using System.Collections.Generic;

/// <summary>
/// [HINT] 星オファー課金用セッション.
/// </summary>
public class EventBattleOfferSession
{
    /// <summary>
    /// [HINT] 選択したデッキの種類
    /// </summary>
    public int u_card_deck_id
    {
        get;
        set;
    }

    /// <summary>
    /// プレイヤーが選択したカードリスト.
    /// </summary>
    public List<int> PlayerSelectCardList
    {
        get;
        set;
    }

    /// <summary>
    /// ブースト.
    /// </summary>
    public int BoostIndex
    {
        // This is a 0-based boost level, written by the scene's Init unless isRedraw is set.
        get;
        set;
    }

    /// <summary>
    /// リドロー状態.
    /// </summary>
    public bool isRedraw
    {
        // When true, the next scene Init keeps BoostIndex and then resets this to false.
        get;
        set;
    }
}
