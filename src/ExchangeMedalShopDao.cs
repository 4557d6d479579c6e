using System.Collections.Generic;
using LANNEZO.Core;

// Medal - shop API
public class ExchangeMedalShopDao : AbstractVFHttpConnectLitDao<ExchangeMedalShopDto>
{
  /// <summary>
  /// The items of the tab in SessionManager.Shop.TabNumber and the shop's tabs.
  /// </summary>
  public ExchangeMedalShopDao(System.Action<ExchangeMedalShopDto> callback) : base(callback, null) { }

  protected override IVFCgi Cgi { get { return WebCgi.ExchangeMedalShop; } }
}

// Medal - shop dto
public class ExchangeMedalShopDto
{
  public List<ExchangeMedalItemDto> medal_exchange_list { get; set; }
  public List<ExchangeMedalTabDto> tab_list { get; set; }
}

public class ExchangeMedalTabDto
{
  /// <summary>True for the tab shown.</summary>
  public bool open_flag { get; set; }
  public int tab_number { get; set; }
}

public class ExchangeMedalItemDto
{
  /// <summary>
  /// Whether the item can be exchanged now, numbered as the exchange reply's
  /// MedalExchangeDto.ExchangeStatus (ExchangeEnable as Success).
  /// </summary>
  public enum ExpandStatus
  {
    ExchangeEnable = 0,
    MedalShortage = 2,
  }

  public int m_medal_exchange_id { get; set; }
  public string name { get; set; }
  /// <summary>An item image under SrcServer.Item; when empty the card m_card_id is shown.</summary>
  public string bonus_icon_file_name { get; set; }
  public int m_card_id { get; set; }
  /// <summary>The exchanges left, as the server words it.</summary>
  public string exchange_limit_count { get; set; }
  public int need_medal_count { get; set; }
  public bool exchange_button_enable_flag { get; set; }
  /// <summary>False masks the item.</summary>
  public bool exchange_flag { get; set; }
  public ExpandStatus exchange_status { get; set; }
  public string information_url { get; set; }
}
