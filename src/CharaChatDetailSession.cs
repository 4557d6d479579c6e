/// <summary>
/// キャラ専用チャットの画面間情報管理セッション
/// </summary>
public class CharaChatDetailSession
{
    /// <summary>
    /// 会話データ
    /// </summary>
    public CharaChatDto Talk { get; set; }
    /// <summary>
    /// キャラ専用チャットの開始データ
    /// </summary>
    public CharaChatStartDto StartDto { get; set; }
}
