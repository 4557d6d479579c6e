using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's images from the server's image roots into widgets or callbacks, each file
/// cached on disk after its first fetch. Loads run as coroutines on this permanent object.
/// </summary>
public class ImageLoader : SingletonBehaviour<ImageLoader>
{
    public enum CardImageType { THUMB_SQUARE, CARD_LARGE, BUSTUP, MEMORY_CHECK }
    public enum ChibiCharaImageType { NORMAL, HAPPY }
    public enum SaveDirectoryType { PERSISTENT }

    // One card image to pre-download.
    public class ImageDownloadeList
    {
        public CardImageType cardType;
        public int cardId;
    }

    // The server stand-in serves card and other images from one root.
    public static string IMAGE_SERVER_ROOT { get { return SolteDor.Core.VCAppConfig.ServerUrl + "img/"; } }
    public static string CARD_IMAGE_SERVER_ROOT { get { return IMAGE_SERVER_ROOT; } }
    public static string IMAGE_CACHE_ROOT { get { return CacheRoot(SaveDirectoryType.PERSISTENT); } }

    // The cache folder of a save directory (PERSISTENT, the only one, is under persistentDataPath).
    static string CacheRoot(SaveDirectoryType directory) { return Application.persistentDataPath + "/image_cache/"; }

    readonly CardImageLoader cardImageLoader = new CardImageLoader();
    readonly Dictionary<SaveDirectoryType, SingleTypeImageLoader> generalLoaders = new Dictionary<SaveDirectoryType, SingleTypeImageLoader>();
    ImagePreDownloader preDownloader = new ImagePreDownloader();

    // General images are named by their path under the image root, e.g. SrcServer.Item + "x.png".
    SingleTypeImageLoader GeneralLoader(SaveDirectoryType directory)
    {
        SingleTypeImageLoader loader;
        if (!generalLoaders.TryGetValue(directory, out loader))
            generalLoaders[directory] = loader = new SingleTypeImageLoader(IMAGE_SERVER_ROOT + "{0}", CacheRoot(directory) + "{0}", 0, 0);
        return loader;
    }

    public void LoadCardImage(CardImageType imageType, UITexture targetTexture, long cardId, bool evolved = false, Action<bool> completeCallback = null)
    {
        StartCoroutine(cardImageLoader.LoadImage(imageType, targetTexture, cardId.ToString(), evolved, completeCallback));
    }

    public void LoadCardImage(CardImageType imageType, long cardId, bool evolved, Action<Texture2D> completeCallback)
    {
        StartCoroutine(cardImageLoader.LoadImage(imageType, cardId.ToString(), evolved, completeCallback));
    }

    public void LoadGeneralImage(UITexture targetTexture, string path, Action<bool> completeCallback = null, SaveDirectoryType directory = SaveDirectoryType.PERSISTENT)
    {
        StartCoroutine(GeneralLoader(directory).LoadTexture(targetTexture, path, completeCallback));
    }

    public void LoadGeneralImage(string path, Action<Texture2D> completeCallback, SaveDirectoryType directory = SaveDirectoryType.PERSISTENT)
    {
        StartCoroutine(GeneralLoader(directory).LoadTexture(path, completeCallback));
    }

    // Queues an image for the next StartPreDownload.
    public void AddPreDownloadGeneralImage(string path, SaveDirectoryType directory)
    {
        GeneralLoader(directory).AddDownloadList(preDownloader, path);
    }

    // Fetches the queued images; the callback gets whether all of them are now cached.
    public void StartPreDownload(Action<bool> completeCallback)
    {
        var downloader = preDownloader;
        preDownloader = new ImagePreDownloader();
        StartCoroutine(downloader.Download(completeCallback));
    }
}
