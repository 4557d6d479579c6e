/*
 * Holds event deck state: the deck list, the selected card ids, and several deck ids and a display
 * type.
 */
using System.Collections.Generic;

public class EventDeckSession
{
    public IList<EventDeckDto> event_deck_list { get; set; }

    /// <summary>
    /// Starts as an empty list so Count reads 0 before any assignment. The setter does not check,
    /// and can still replace it with null.
    /// </summary>
    private IList<int> _select_card_list = new List<int>();
    public IList<int> select_card_list
    {
        get { return _select_card_list; }
        set { _select_card_list = value; }
    }

    public int reset_deck_id { get; set; }
    public int skill_check_deck_id { get; set; }
    public Attribute display_deck_type { get; set; }
}
