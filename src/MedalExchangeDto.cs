// Medal - request dto
public class MedalExchangeDto
{
  /// <summary>
  /// Outcome of a medal exchange request, from Success at 0 to OtherError at 4.
  /// </summary>
  public enum ExchangeStatus
  {
    Success = 0,
    OutsidePeriod = 1,
    MedalShortage = 2,
    ExceedLimit = 3,
    OtherError = 4
  }

  #region property

  public ExchangeStatus exchange_status { get; set; }
  #endregion property
}
