using LANNEZO.Core;

/// <summary>
/// One answer offered by a story selection.
/// </summary>
public class StorySelectionChoiceDto
{
    public int StorySelectionChoiceId { get; set; }
    public int StorySelectionId { get; set; }
    public IVFMessage ChoiceText { get; set; }
    public string SwfFileName { get; set; }
    public string SeFileName { get; set; }
}
