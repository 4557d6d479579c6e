// Stand-in for the Unity engine (not the real engine): WWW, fetching http(s) with HttpClient and files with File,
// off the frame; the frame loop waits for it before the next frame, so runs repeat frame for frame.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;
        byte[] data = new byte[0];
        string err;

        public WWW(string url)
        {
            this.url = url;
            Engine.fetches.Add(Task.Run(Fetch));
        }

        async Task Fetch()
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (var resp = await client.GetAsync(url))
                    {
                        data = await resp.Content.ReadAsByteArrayAsync();
                        if ((int)resp.StatusCode >= 400) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                else
                    data = File.ReadAllBytes(url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url);
            }
            catch (Exception e) { err = e.Message; }
            finally { done = true; }
        }

        public string url { get; }
        public bool isDone => done;
        public override bool keepWaiting => !done;
        public float progress => done ? 1f : 0f;
        public string error => done ? err : null;
        public byte[] bytes => done ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        // A bundle the stand-in cannot read: its assets are placeholders.
        public AssetBundle assetBundle => done && err == null ? new AssetBundle { name = Path.GetFileNameWithoutExtension(url) } : null;
        public void Dispose() { }
    }
}
