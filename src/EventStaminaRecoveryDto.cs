/*
 * Holds the recovery response; the confirm popup compares recover_status with its RecoverMessage
 * values.
 */
using LANNEZO.Core;

public class EventStaminaRecoveryDto
{
    public EventStaminaRecoveryDto()
    {

    }

    public int before_recover_event_routine_stamina
    {
        get;
        set;
    }

    public int recover_status
    {
        get;
        set;
    }
}
