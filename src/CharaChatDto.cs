/// <summary>
/// A character chat's talk data, carried by CharaChatDetailSession.
/// </summary>
public class CharaChatDto
{
}

/// <summary>
/// The data a character chat starts from, carried by CharaChatDetailSession.
/// </summary>
public class CharaChatStartDto
{
}
