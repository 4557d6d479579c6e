using System.Collections.Generic;

/// <summary>
/// Local push notifications (stamina recovered, ...), one pending per id. Stand-in for the
/// device's notification service, which is not here: it records what it was asked to show and
/// when, and shows nothing.
/// </summary>
public static class LocalPushHelper
{
    /// <summary>The pending notifications by id: message and seconds from the reservation.</summary>
    public static readonly Dictionary<int, (string message, int seconds)> Reserved = new Dictionary<int, (string message, int seconds)>();

    public static void ReserveLocalPush(string message, int seconds, int id)
    {
        Reserved[id] = (message, seconds);
    }

    public static void CancelLocalPush(int id)
    {
        Reserved.Remove(id);
    }
}
