using LANNEZO.Core;

/// <summary>
/// イベントポイントランキングデータアクセスオブジェクトクラス
/// </summary>
public class EventRankingDao : AbstractVFHttpConnectLitDao<EventRankingDto>
{
    // コール元よりネットワーク通信処理完了応答を受け取るDelegate クラス
    /// <param name="callback">イベントポイントランキング一覧データ転送オブジェクト</param>
    public EventRankingDao(System.Action<EventRankingDto> callback) : base(callback, null)
	{ }

    /// <summary>
    /// CGI取得
    /// </summary>
	protected override IVFCgi Cgi 
	{
		// Ranking endpoint; the response is read as EventRankingDto and passed to the callback.
		get { return WebCgi.EventRankingCgi; }
	}
}
