/// <summary>
/// One way to recover routine stamina: an item, or exchange coins.
/// </summary>
public class EventRoutineStaminaRecoverItemList
{
    public int m_event_routine_stamina_recover_item_id { get; set; }
    public string name { get; set; }
    public int recover_count { get; set; }
    public int item_count { get; set; }
    public string message { get; set; }
}
