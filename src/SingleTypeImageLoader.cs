using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads one kind of image: the file for an id comes from string.Format(serverUrlTemplate, id),
/// is cached on disk at string.Format(cachePathTemplate, id) and read from there afterwards.
/// </summary>
public class SingleTypeImageLoader
{
    readonly string serverUrlTemplate;
    readonly string cachePathTemplate;
    readonly int memoryCacheSize;
    // Textures kept in memory by cache path, oldest first; at most memoryCacheSize (0 keeps none).
    readonly List<KeyValuePair<string, Texture2D>> textureCache = new List<KeyValuePair<string, Texture2D>>();

    // The first int is 0 for every caller and its meaning is not known; it is not used.
    public SingleTypeImageLoader(string serverUrlTemplate, string cachePathTemplate, int unused, int memoryCacheSize)
    {
        this.serverUrlTemplate = serverUrlTemplate;
        this.cachePathTemplate = cachePathTemplate;
        this.memoryCacheSize = memoryCacheSize;
    }

    public IEnumerator LoadTexture(UITexture targetTexture, string id, Action<bool> completeCallback)
    {
        Texture2D texture = null;
        var iter = LoadTexture(id, t => texture = t);
        while (iter.MoveNext()) yield return iter.Current;
        if (texture != null && targetTexture != null) targetTexture.mainTexture = texture;
        if (completeCallback != null) completeCallback(texture != null);
    }

    public IEnumerator LoadTexture(MeshRenderer targetTexture, string id, Action<bool> completeCallback)
    {
        Texture2D texture = null;
        var iter = LoadTexture(id, t => texture = t);
        while (iter.MoveNext()) yield return iter.Current;
        if (texture != null && targetTexture != null) targetTexture.material.mainTexture = texture;
        if (completeCallback != null) completeCallback(texture != null);
    }

    // Hands on the texture, or null when the file is neither cached nor on the server.
    public IEnumerator LoadTexture(string id, Action<Texture2D> completeCallback)
    {
        var cachePath = string.Format(cachePathTemplate, id);
        var texture = textureCache.Find(e => e.Key == cachePath).Value;
        if (texture == null)
        {
            var url = File.Exists(cachePath) ? new Uri(Path.GetFullPath(cachePath)).AbsoluteUri : string.Format(serverUrlTemplate, id);
            WWW www = null;
            var iter = Fetch(url, cachePath, w => www = w);
            while (iter.MoveNext()) yield return iter.Current;
            if (www.error == null)
            {
                texture = www.texture;
                texture.name = Path.GetFileName(cachePath);
                if (memoryCacheSize > 0)
                {
                    textureCache.Add(new KeyValuePair<string, Texture2D>(cachePath, texture));
                    if (textureCache.Count > memoryCacheSize) textureCache.RemoveAt(0);
                }
            }
        }
        if (completeCallback != null) completeCallback(texture);
    }

    public void AddDownloadList(ImagePreDownloader downloader, string id)
    {
        downloader.Add(string.Format(serverUrlTemplate, id), string.Format(cachePathTemplate, id));
    }

    public void ClearTextureCacheAll()
    {
        textureCache.Clear();
    }

    // Fetches url and, when it came from the server without error, writes it to cachePath.
    internal static IEnumerator Fetch(string url, string cachePath, Action<WWW> done)
    {
        var www = new WWW(url);
        yield return www;
        if (www.error == null && !url.StartsWith("file:"))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
            File.WriteAllBytes(cachePath, www.bytes);
        }
        else if (www.error != null)
            Debug.Log(string.Format("[ImageLoader] failed {0} : {1}", url, www.error));
        done(www);
    }
}
