/// <summary>
/// Holds the user's free and charged coin counts.
/// </summary>
public class OwnExchangeCoinDto
{
  #region プロパティ
  public int free_coin_count { get; set; }
  public int charge_coin_count { get; set; }
  #endregion プロパティ
}
