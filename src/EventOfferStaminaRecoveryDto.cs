
/// <summary>
/// イベントオファー 
/// スタミナ回復Dto
/// </summary>
public class EventOfferStaminaRecoveryDto
{
    /// <summary>
    /// 回復前のスタミナ
    /// </summary>
    public int before_recover_event_offer_battle_stamina { get; set; }

    /// <summary>
    /// 回復ステータス
    /// 0は成功
    /// 1はコイン足りない
    /// 2はアイテムなかった
    /// 3はエラー（回復する必要なし）
    /// </summary>
    public int recover_status { get; set; }
}
