/// <summary>
/// The event tutorial's reg_step values at which the offer battle shows its tutorial.
/// </summary>
public static class EventTutorialStep
{
    public const int OfferReady = 40;
    public const int OfferResult = 50;
}
