using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Collects image files to bring into the cache before a screen is built, then fetches them.
/// </summary>
public class ImagePreDownloader
{
    // Server URL and cache path of each queued file.
    readonly List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();

    public void Add(string url, string cachePath)
    {
        files.Add(new KeyValuePair<string, string>(url, cachePath));
    }

    // Fetches each queued file not cached yet, one after another; reports whether all are cached.
    public IEnumerator Download(Action<bool> completeCallback)
    {
        bool result = true;
        foreach (var file in files)
        {
            if (File.Exists(file.Value)) continue;
            WWW www = null;
            var iter = SingleTypeImageLoader.Fetch(file.Key, file.Value, w => www = w);
            while (iter.MoveNext()) yield return iter.Current;
            result &= www.error == null;
        }
        if (completeCallback != null) completeCallback(result);
    }
}
