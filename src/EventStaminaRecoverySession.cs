/*
 * Holds the recovery state shared by the selection and confirmation popups: the chosen item id and
 * recover_count written on selection, the coin threshold compared with coin_count, and the option
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventStaminaRecoverySession
{
    public EventStaminaRecoverySession()
    {
        
    }

    /// <summary>
    /// イベントスタミナ回復を使用するアイテムId
    /// </summary>
    public int m_event_routine_stamina_recover_item_id
    {
        get;
        set;
    }

    /// <summary>
    ///交換コイン数
    /// </summary>
    public int recovery_coin_number
    {
        get;
        set;
    }

    /// <summary>
    ///何回回復できるか表示用
    /// </summary>
    public int recover_count
    {
        get;
        set;
    }

    /// <summary>
    ///規定スタミナ回復数、アイテム数
    /// </summary>
    public List<EventRoutineStaminaRecoverItemList> eventRoutineStaminaRecoverItemList
    {
        get;
        set;
    }
}
