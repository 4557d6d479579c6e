using LANNEZO.Core;

/// <summary>
/// ボーダーチェック取得Dao
/// </summary>
public class BorderCheckDao : AbstractVFHttpConnectLitDao<BorderCheckListDto>
{
	// コール元よりネットワーク通信処理完了応答を受け取るDelegate クラス
	/// <param name="callback">ボーダーチェック報酬</param>
	public BorderCheckDao (System.Action<BorderCheckListDto> callback) : base (callback, null)
	{ }
	
	/// <summary>
	/// CGI取得
	/// </summary>
	protected override IVFCgi Cgi {
		// Endpoint for the border list; the response is read as BorderCheckListDto.
		get { return WebCgi.BorderCheckCgi; }
	}
}
