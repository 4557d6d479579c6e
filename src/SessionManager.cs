using System;
using System.Reflection;
using System.Text;
using LitJson;

/// <summary>
/// Holds the session objects shared between screens. Every server reply may carry top-level
/// objects named after these members in snake case (EventCommon as "event_common"); the shared
/// result check copies each one present onto its session object.
/// </summary>
public static class SessionManager
{
    public static CommonSession Common { get; private set; }
    public static CardCommonSession CardCommon { get; private set; }
    public static CardDetailSession CardDetail { get; private set; }
    public static EventCommonSession EventCommon { get; private set; }
    public static EventDeckSession EventDeckList { get; private set; }
    public static EventMemberChangeRequestParams EventMemberChangeRequestParam { get; private set; }
    public static EventBattleOfferSession EventBattleOffer { get; private set; }
    public static EventStaminaRecoverySession EventStaminaRecovery { get; private set; }
    public static EventOfferStaminaRecoverySession EventOfferStaminaRecovery { get; private set; }
    public static EventRankingSession EventRanking { get; private set; }
    public static GachaSession Gacha { get; private set; }
    public static MissionBattleSession MissionBattle { get; private set; }
    public static ShopSession Shop { get; private set; }
    public static StorySession Story { get; private set; }
    public static StoryMapSession StoryMap { get; private set; }
    public static TransferSession Transfer { get; private set; }

    static SessionManager()
    {
        Clear();
    }

    // New, empty session objects: the state of a fresh start.
    public static void Clear()
    {
        foreach (var property in Sessions())
        {
            property.SetValue(null, Activator.CreateInstance(property.PropertyType));
        }
    }

    // Copies each top-level object of the reply that names a session onto that session object;
    // the members the reply leaves out keep their values.
    public static void Fill(JsonData reply)
    {
        if (reply == null || !reply.IsObject) return;
        foreach (var property in Sessions())
        {
            var key = ToSnakeCase(property.Name);
            if (!reply.ContainsKey(key) || reply[key] == null || !reply[key].IsObject) continue;
            var json = reply[key];
            var source = JsonMapper.ToObject(json.ToJson(), property.PropertyType);
            var target = property.GetValue(null);
            foreach (var member in property.PropertyType.GetProperties())
            {
                if (member.CanWrite && json.ContainsKey(member.Name)) member.SetValue(target, member.GetValue(source));
            }
        }
    }

    static PropertyInfo[] Sessions()
    {
        return Array.FindAll(typeof(SessionManager).GetProperties(BindingFlags.Public | BindingFlags.Static), p => p.PropertyType.IsClass);
    }

    static string ToSnakeCase(string name)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < name.Length; i++)
        {
            if (char.IsUpper(name[i]) && i > 0) sb.Append('_');
            sb.Append(char.ToLowerInvariant(name[i]));
        }
        return sb.ToString();
    }
}
