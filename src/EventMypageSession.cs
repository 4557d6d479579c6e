/// <summary>
/// Holds one settable boolean, EntryFlag, and has no behaviour of its own.
/// </summary>
public class EventMypageSession
{
	public bool EntryFlag { get; set; }
}
