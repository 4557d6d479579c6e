/*
 * Moves between StorySns screens through one static helper. Each public method first changes the
 * session's scene history, then calls BeforeMove, then calls Move on the target scene. BeforeMove
 * resets the profile, timeline-link, post and comment build helpers and then calls the scroll
 * helper's Start. ToLink saves the current scroll offset before pushing a new scene, and ToHome
 * zeroes it after reinitializing the history.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// StorySnsのシーン移動のヘルパー
/// </summary>
public static class StorySnsMoveHelper
{
    /// <summary>
    /// commentからどっかに移動する
    /// </summary>
    /// <param name="dto">渡したいデータ</param>
    public static void ToLink(StorySnsSceneDto dto)
    {
        // リンク移動の前にスクロール位置の記憶
        SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = StorySnsScrollBuildHelper.OffsetY;
        Debug.Log("SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY : " + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);

        // The offset is written to CurrentSceneDto as it stands before AddSceneHistory receives
        // the new dto.
        SessionManager.StorySns.AddSceneHistory(dto);
        BeforeMove();
        Scene.StorySns.Move();
    }

    /// <summary>
    /// 前のシーンに戻る
    /// </summary>
    public static void ToBack()
    {
        // 履歴削除
        SessionManager.StorySns.RemoveSceneHistory();
        BeforeMove();
        Scene.StorySns.Move();
    }

    /// <summary>
    /// ホームに戻る
    /// </summary>
    public static void ToHome()
    {
        // History is reinitialized first, so the offset reset below applies to whatever
        // CurrentSceneDto is afterwards.
        SessionManager.StorySns.InitSceneHistory();

        // 位置をリセット
        SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = 0;

        BeforeMove();
        Scene.StorySns.Move();
    }

    /// <summary>
    /// 外部の処理 
    /// </summary>
    /// <param name="scene"></param>
    public static void ToOther(IVFScene scene = null)
    {
        // scene指定したら別画面
        if (scene != null)
        {
            SessionManager.StorySns.ClearSceneHistory();
            BeforeMove();
            scene.Move();
            // Returning keeps the BackScene branch from also running after a move.
            return;
        }

        // なければ1つ前の画面
        if (SessionManager.StorySns.BackScene != null)
        {
            SessionManager.StorySns.ClearSceneHistory();
            BeforeMove();
            SessionManager.StorySns.BackScene.Move();
        }
    }

    /// <summary>
    /// 移動前での初期化処理 
    /// </summary>
    private static void BeforeMove()
    {
        // プロフィールゲームオブジェクトのリセット
        StorySnsProfileBuildHelper.Reset();

        // 遷移タブのゲームオブジェクトのリセット
        StorySnsTimelineLinkBuildHelper.Reset();

        // 投稿ゲームオブジェクトのリセット
        StorySnsPostBuildHelper.Reset();

        // コメントゲームオブジェクトのリセット
        StorySnsCommentBuildHelper.Reset();

        // scroll位置をペースト
        StorySnsScrollBuildHelper.Start();
    }
}
