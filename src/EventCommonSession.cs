/// <summary>
/// Plain settable properties with no logic, holding event state. Routine and battle stamina each
/// have the same five fields: current value, recover max, recovery time, max recovery time and
/// recover count at once.
/// </summary>
public class EventCommonSession
{
	public int m_event_id {get; set;}
	public int event_point {get; set;}
	public string event_title {get; set;}
	public int event_routine_stamina {get; set;}
	public int recover_event_routine_stamina_max {get; set;}
	public int event_routine_stamina_recovery_time {get; set;}
	public int max_event_routine_stamina_recovery_time {get; set;}
	public int event_routine_stamina_recover_count_at_once {get; set;}
	public int event_battle_stamina {get; set;}
	public int recover_event_battle_stamina_max {get; set;}
	public int event_battle_stamina_recovery_time {get; set;}
	public int max_event_battle_stamina_recovery_time {get; set;}
	public int event_battle_stamina_recover_count_at_once {get; set;}
	/// <summary>
	/// The end date is kept as a string and is not parsed anywhere in this class.
	/// </summary>
	public string event_end_date {get; set;}
	public bool event_open_flag {get; set;}
	public bool ranking_fix_flag {get; set;}
    /// <summary>
    /// The ranking fix and ranking calculating flags are independent bools, and nothing here keeps
    /// them consistent with each other.
    /// </summary>
    public bool ranking_calculating_flag { get; set; }
    public int reg_step {get; set;}
}
