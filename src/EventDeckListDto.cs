/*
 * Plain property bag for an event deck list with no logic. It holds heroine info, three
 * attribute-named ints, the deck entries, routine stamina cost and id, total power, and recovery
 * coin and recovery item data.
 */
using System.Collections.Generic;

public class EventDeckListDto
{
	public string heroine_thumbnail_file_name { get; set; }
	public Attribute heroine_type { get; set; }
    public int passion { get; set; }
    public int cool { get; set; }
    public int pure { get; set; }
	public List<EventDeckDto> deck_list { get; set; }
	public int routine_need_stamina { get; set; }
    public int m_event_routine_id { get; set; }
	public int total_power { get; set; }
	public int recovery_coin_number { get; set; }
	public List<EventRoutineStaminaRecoverItemList> event_routine_stamina_recover_item_list { get; set; }
}
