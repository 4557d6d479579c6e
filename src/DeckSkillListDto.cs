using System.Collections.Generic;

/// <summary>
/// The skills a team's members bring, shown in the skill check popup.
/// </summary>
public class DeckSkillListDto
{
    public List<DeckSkillDto> skill_list { get; set; }
}

public class DeckSkillDto
{
    public string skill_name { get; set; }
    public string skill_comment { get; set; }
}
