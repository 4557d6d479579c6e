/*
 * HTTP DAO for WebCgi.MedalExchange whose callback receives a MedalExchangeDto.
 */
using LANNEZO.Core;

// Medal - API
public class MedalExchangeDao : AbstractVFHttpConnectLitDao<MedalExchangeDto>
{
  public MedalExchangeDao(System.Action<MedalExchangeDto> callback) : base(callback) { }

  #region property

  protected override IVFCgi Cgi { get { return WebCgi.MedalExchange; } }

  #endregion
}
