/// <summary>
/// Links a selection evidence id to the story it belongs to.
/// </summary>
public class StorySelectionEvidenceDto
{
    public int SelectionEvidenceId { get; set; }
    public int StoryId { get; set; }
}
