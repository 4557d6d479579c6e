using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// One banner of the event home's carousel: its image under SrcServer.EventMypage and the page it
/// opens (sent as the banner web page's tf parameter).
/// </summary>
public class MyPageFlickBannerDto
{
    public string image_file_name { get; set; }
    public string url { get; set; }
}

/// <summary>
/// The event home's banner carousel: one banner at a time, the next one after the switch time or
/// on a flick, with a guide dot per banner under it. A tap opens the banner's page in a web view.
/// </summary>
public static class MyPageFlickBannerHelper
{
    private const int BannerWidth = 380;
    private const int BannerHeight = 150;
    private const int GuideSize = 16;

    public static IVFGameObjectBuilder Create(List<MyPageFlickBannerDto> bannerList, VFPosition position)
    {
        var settings = new FlickBannerBuildDto
        {
            OnGuideSprite = EventMypageAtlas.PopupFlickGuideOn,
            OffGuideSprite = EventMypageAtlas.PopupFlickGuideOff
        };
        foreach (var banner in bannerList)
        {
            var texture = new VFTexture(banner.image_file_name, ResourceDirectory.EventMypage);
            string url = banner.url;
            settings.BannerList.Add(texture);
            settings.BannerDictionary.Add(texture, () =>
            {
                new WebViewBuilder(0) { Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + url }.Create(null);
            });
            SingletonBehaviour<ImageLoader>.Instance.AddPreDownloadGeneralImage(SrcServer.EventMypage + banner.image_file_name, ImageLoader.SaveDirectoryType.PERSISTENT);
        }

        int index = 0;
        int shownIndex = -1;
        bool isLoaded = false;
        float timer = 0f;
        UITexture uiTexture = null;
        Action<int> move = step =>
        {
            index = (index + step + settings.BannerList.Count) % settings.BannerList.Count;
            timer = 0f;
        };

        var builder = new VFButtonBuilder
        {
            Name = "FlickBanner",
            Depth = 1,
            Width = BannerWidth,
            Height = BannerHeight,
            LocalPosition = position,
            FlickType = VFFlickType.EightWay,
            AddSetting = gameObject =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                // The banners are shown once all their images are in the cache.
                SingletonBehaviour<ImageLoader>.Instance.StartPreDownload(ok => isLoaded = true);
            },
            OnFlick = direction =>
            {
                if (direction == VFFlickDirection.Left) move(1);
                else if (direction == VFFlickDirection.Right) move(-1);
            },
            OnClick = () =>
            {
                if (settings.IsButton) settings.BannerDictionary[settings.BannerList[index]]();
            },
            Update = () =>
            {
                timer += Time.deltaTime;
                if (timer >= settings.BannerSwitchWaitTime) move(1);
                if (isLoaded && shownIndex != index)
                {
                    uiTexture.mainTexture = settings.BannerList[index].Load();
                    shownIndex = index;
                }
            }
        };
        builder.SE = ResourceSE.SE_01;

        // The dots sit under the banner, centred, one lit for the banner shown.
        float step = GuideSize + settings.GuideBetweenDistance;
        for (int i = 0; i < settings.BannerList.Count; i++)
        {
            int guideIndex = i;
            builder.Children.Add(new VFGameObjectBuilder
            {
                Name = "Guide" + i,
                Depth = 2,
                Sprite = settings.OffGuideSprite,
                Width = GuideSize,
                Height = GuideSize,
                LocalPosition = new VFPosition((i - (settings.BannerList.Count - 1) / 2f) * step, -(BannerHeight / 2f + settings.GuideUnderDistance)),
                UpdateSprite = () => guideIndex == index ? settings.OnGuideSprite : settings.OffGuideSprite
            });
        }
        return builder;
    }
}
