using System;
using System.Reflection;
using System.Text;
using LANNEZO.Core;
using LitJson;
using UnityEngine;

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
    public static EventRoutinePlaySession EventRoutinePlay { get; private set; }
    public static EventOfferStaminaRecoverySession EventOfferStaminaRecovery { get; private set; }
    public static EventRankingSession EventRanking { get; private set; }
    public static GachaSession Gacha { get; private set; }
    public static MissionBattleSession MissionBattle { get; private set; }
    public static ShopSession Shop { get; private set; }
    public static StorySession Story { get; private set; }
    public static StoryMapSession StoryMap { get; private set; }
    public static StorySnsSession StorySns { get; private set; }
    public static TransferSession Transfer { get; private set; }

    // Event stamina recovers here between replies, as the reply's recovery times say: seconds to the
    // next routine / offer stamina point (0 when full), and whether a point has been recovered since
    // the last reply (the header's stamina labels then follow EventCommon).
    public static float NextEventStaminaRecoveryTime { get; private set; }
    public static float NextEventOfferStaminaRecoveryTime { get; private set; }
    public static bool IsEventStaminaLabelUpdate { get; private set; }
    public static bool IsEventOfferStaminaLabelUpdate { get; private set; }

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
        NextEventStaminaRecoveryTime = NextEventOfferStaminaRecoveryTime = 0f;
        IsEventStaminaLabelUpdate = IsEventOfferStaminaLabelUpdate = false;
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
            var target = property.GetValue(null);
            foreach (var member in property.PropertyType.GetProperties())
            {
                if (!member.CanWrite || !json.ContainsKey(member.Name)) continue;
                // LitJson reads lists into List<T>, not into an IList<T> member.
                var type = member.PropertyType;
                if (type.IsInterface && type.IsGenericType) type = typeof(System.Collections.Generic.List<>).MakeGenericType(type.GetGenericArguments());
                var value = json[member.Name];
                var box = JsonMapper.ToObject("{\"v\":" + (value == null ? "null" : value.ToJson()) + "}", typeof(Box<>).MakeGenericType(type));
                member.SetValue(target, box.GetType().GetProperty("v").GetValue(box));
            }
        }
        if (reply.ContainsKey("event_common")) StartStaminaRecovery();
    }

    class Box<T>
    {
        public T v { get; set; }
    }

    static void StartStaminaRecovery()
    {
        var common = EventCommon;
        NextEventStaminaRecoveryTime = FirstRecoveryTime(common.max_event_routine_stamina_recovery_time, common.event_routine_stamina_recovery_time);
        NextEventOfferStaminaRecoveryTime = FirstRecoveryTime(common.max_event_battle_stamina_recovery_time, common.event_battle_stamina_recovery_time);
        IsEventStaminaLabelUpdate = false;
        IsEventOfferStaminaLabelUpdate = false;
        StaminaClock.Run();
    }

    // With 1500 s to full and a point every 600 s, the next point comes in 300 s.
    static float FirstRecoveryTime(int timeToFull, int interval)
    {
        if (timeToFull <= 0 || interval <= 0) return 0f;
        return timeToFull % interval == 0 ? interval : timeToFull % interval;
    }

    // Each recovery adds the points per recovery (up to the maximum) and shortens the time to full.
    static void RecoverStamina(float deltaTime)
    {
        var common = EventCommon;
        if (NextEventStaminaRecoveryTime > 0f && (NextEventStaminaRecoveryTime -= deltaTime) <= 0f)
        {
            common.event_routine_stamina = Math.Min(common.event_routine_stamina + common.event_routine_stamina_recover_count_at_once, common.recover_event_routine_stamina_max);
            common.max_event_routine_stamina_recovery_time = Math.Max(0, common.max_event_routine_stamina_recovery_time - common.event_routine_stamina_recovery_time);
            NextEventStaminaRecoveryTime = common.max_event_routine_stamina_recovery_time > 0 ? NextEventStaminaRecoveryTime + common.event_routine_stamina_recovery_time : 0f;
            IsEventStaminaLabelUpdate = true;
        }
        if (NextEventOfferStaminaRecoveryTime > 0f && (NextEventOfferStaminaRecoveryTime -= deltaTime) <= 0f)
        {
            common.event_battle_stamina = Math.Min(common.event_battle_stamina + common.event_battle_stamina_recover_count_at_once, common.recover_event_battle_stamina_max);
            common.max_event_battle_stamina_recovery_time = Math.Max(0, common.max_event_battle_stamina_recovery_time - common.event_battle_stamina_recovery_time);
            NextEventOfferStaminaRecoveryTime = common.max_event_battle_stamina_recovery_time > 0 ? NextEventOfferStaminaRecoveryTime + common.event_battle_stamina_recovery_time : 0f;
            IsEventOfferStaminaLabelUpdate = true;
        }
    }

    // Counts the stamina recovery down each frame for the whole run.
    class StaminaClock : AbstractVFPermanent
    {
        public static void Run()
        {
            GetInstance<StaminaClock>();
        }

        void Update()
        {
            RecoverStamina(Time.deltaTime);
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
