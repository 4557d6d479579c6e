using LANNEZO.Core;

/// <summary>
/// キャラ専用チャットのテクスチャ.
/// </summary>
public static class CharaChatTexture
{
    /// <summary>
    /// ロード中画面
    /// </summary>
    public static readonly IVFTexture Splash = new DlTexture("bg_storychat_splash.png");

    /// <summary>
    /// ユーザー1人用背景
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture(
        "bg_storychat_talk.png");
}
