/// <summary>
/// Wraps a single boolean result flag with no other data.
/// </summary>
public class EventDeckResultDto
{
    public bool result { get; set; }
}
