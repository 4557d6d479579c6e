using System.Collections.Generic;

/// <summary>
/// The owned cards offered for a team slot (card_list), with the sort orders to choose from.
/// </summary>
public class OwnCardListDto
{
    public SortTypeDto current_sort_type { get; set; }
    public List<SortTypeDto> sort_type_list { get; set; }
    public List<DeckCardDto> card_list { get; set; }
}

public class SortTypeDto
{
    public string sort_type_name { get; set; }
}
