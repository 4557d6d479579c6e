/*
 * Checks ImageLoader's card and general image loads against files the test server serves from
 * DataDir. The first load of a card fetches it from the server and writes it to the image cache in
 * the persistent folder, and a second load of the same card sends no request. A zero id, a missing
 * file or a missing general image reports false or a null texture through the callback and leaves
 * the target texture empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 20 (images): card images come from the server once, then from the cache; failures report false.
public class ImageLoaderTests : GameTest
{
    [Fact]
    public void CardImageIsFetchedOnceThenReadFromTheCache()
    {
        var file = Path.Combine(DataDir, "img/card/thumb_square_1001.png");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // The test checks these exact bytes in the cache file written after the fetch.
        File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
        var results = new List<bool>();
        var first = new GameObject("first").AddComponent<UITexture>();
        var second = new GameObject("second").AddComponent<UITexture>();

        // Loads finish later, so each RunUntil waits for its callback, and the second load starts
        // only after the first has cached the file.
        SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, first, 1001, false, results.Add);
        Assert.True(RunUntil(() => results.Count == 1));
        ImageLoader.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, second, 1001, false, results.Add);
        Assert.True(RunUntil(() => results.Count == 2));

        Assert.Equal(new[] { true, true }, results);
        Assert.Equal("thumb_square_1001.png", first.mainTexture.name);
        Assert.Equal("thumb_square_1001.png", second.mainTexture.name);
        // Assert.Single shows the second load read the cache instead of the server.
        Assert.Single(Server.Requests, r => r.StartsWith("GET /img/card/thumb_square_1001.png"));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "image_cache/card/thumb_square_1001.png")));
    }

    [Fact]
    public void InvalidOrMissingImageReportsFailure()
    {
        var results = new List<bool>();
        var textures = new List<Texture2D>();
        var target = new GameObject("t").AddComponent<UITexture>();
        ImageLoader.Instance.LoadCardImage(ImageLoader.CardImageType.BUSTUP, target, 0, false, results.Add);
        // The zero id reports false with no request, while the true flag asks for
        // bustup_evolve_4040.png, which the server does not have.
        ImageLoader.Instance.LoadCardImage(ImageLoader.CardImageType.BUSTUP, target, 4040, true, results.Add);
        ImageLoader.Instance.LoadGeneralImage(SrcServer.Item + "none.png", textures.Add);
        Assert.True(RunUntil(() => results.Count == 2 && textures.Count == 1));

        Assert.Equal(new[] { false, false }, results);
        Assert.Null(textures[0]);
        Assert.Null(target.mainTexture);
        // The requests are trimmed and sorted because the two loads that reach the server may
        // finish in either order.
        Assert.Equal(new[] { "GET /img/card/bustup_evolve_4040.png", "GET /img/item/none.png" }, Server.Requests.Select(r => r.Trim()).OrderBy(r => r));
    }
}
