using System;
using System.Collections.Generic;

using LANNEZO.Core;


/// <summary>
/// Carousel settings. By default each banner shows for 6 seconds before switching, and guide
/// markers sit 15 below and 8 apart. BannerDictionary and BannerList are separate collections, and
/// nothing here keeps them in step. Each texture key must be distinct.
/// </summary>
public class FlickBannerBuildDto
{
    /// <summary>
    /// On状態
    /// </summary>
    public IVFSprite OnGuideSprite;

    /// <summary>
    /// Off状態
    /// </summary>
    public IVFSprite OffGuideSprite;

    /// <summary>
    /// On状態
    /// </summary>
    public IVFTexture OnGuideTexture;

    /// <summary>
    /// Off状態
    /// </summary>
    public IVFTexture OffGuideTexture;

    /// <summary>
    /// ボタン
    /// </summary>
    public bool IsButton = true;

    /// <summary>バナー表示時間</summary>
    public float BannerSwitchWaitTime = 6f;

    /// <summary>
    /// バナーのディクショナリ
    /// </summary>
    public Dictionary<IVFTexture, Action> BannerDictionary = new Dictionary<IVFTexture, Action>();

    /// <summary>
    /// バナーのリスト
    /// </summary>
    public IList<IVFTexture> BannerList = new List<IVFTexture>();

    /// <summary>
    /// ガイドオブジェクト距離 下の距離
    /// </summary>
    public float GuideUnderDistance = 15f;

    /// <summary>
    /// ガイドオブジェクト距離 ガイドオブジェクト間の距離
    /// </summary>
    public float GuideBetweenDistance = 8f;

}
