/// <summary>
/// Holds one evidence choice: its ids, score and sort position within a selection evidence.
/// </summary>
public class StorySelectionEvidenceChoiceDto
{
    public int SelectionEvidenceChoiceId { get; set; }
    public int SelectionEvidenceId { get; set; }
    public int EvidenceId { get; set; }
    public int Score { get; set; }
    public int SortNumber { get; set; }
}
