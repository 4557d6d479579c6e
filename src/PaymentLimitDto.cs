/// <summary>
/// Holds a payment limit's name, price and parental agreement flag.
/// </summary>
public class PaymentLimitDto
{
  #region property

  public string payment_limit_name { get; set; }
  public int payment_limit_price {get;set;}
  public bool parents_agree_need_flag {get;set;}

  #endregion property
}
