/*
 * Runs the DLC updater and VFDownloadDao against files the test server serves from DataDir, then
 * checks what lands under Persistent/dlc and in the saved list vc_dlc_version_list.dat. Dlc writes
 * a server file and returns its list entry with the content's MD5. ServeList writes the
 * download_api.php reply, including is_force_calc_hash. Run starts the updater coroutine on
 * VFApiConnectManager and pumps frames until the result callback leaves Downloading. Fetched reads
 * the GET paths from Server.Requests to show which files were actually downloaded in a run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LANNEZO.Core;
using SolteDor;
using UnityEngine;
using Xunit;
using Updater = SolteDor.VCDownloadUtility.VCDownloadApiHandler;

// Job 20 (downloads): the DLC updater and VFDownloadDao against the server stand-in.
public class DownloadTests : GameTest
{
    /// <summary>
    /// Downloaded files and the saved version list both live directly in this folder.
    /// </summary>
    static string SaveRoot { get { return Path.Combine(Persistent, "dlc"); } }

    [Fact]
    public void UpdaterFetchesTheServersFilesAndSavesTheList()
    {
        // The shipped replies: the list and its files.
        var shipped = Path.Combine(AppContext.BaseDirectory, "data");
        // Passing null shows up in the list request as download_group_list=null.
        Assert.Equal(Updater.Result.Success, Run(new Updater(null)));
        Assert.Equal(File.ReadAllText(Path.Combine(shipped, "dlc/master/event_info.csv")), File.ReadAllText(Path.Combine(SaveRoot, "event_info.csv")));
        Assert.True(File.Exists(Path.Combine(SaveRoot, "se_list.csv")));
        Assert.Equal(8, SavedList().Count);
        Assert.Contains(Server.Requests, r => r.StartsWith("POST /download_api.php download_group_list=null"));
        // Each file GET carries v= with the lowercase hex MD5 of its content.
        Assert.Contains("GET /dlc/master/event_info.csv v=" + Md5("event_id,title\n1,Summer Festival\n"), Server.Requests);
    }

    [Fact]
    public void UpdaterKeepsUnchangedFetchesChangedAndRemovesStale()
    {
        ServeList(true, Dlc("a.txt", "A"), Dlc("b.txt", "B1"), Dlc("c.txt", "C"));
        Assert.Equal(Updater.Result.Success, Run(new Updater(null)));

        // Removing c.txt from the server as well means any attempt to fetch it in the second run
        // would fail.
        File.Delete(Path.Combine(DataDir, "dlc/files/c.txt"));
        ServeList(true, Dlc("a.txt", "A"), Dlc("b.txt", "B2"), Dlc("d.txt", "D"));
        // Clearing the requests leaves Fetched with only the second run's downloads.
        Server.Requests.Clear();
        Assert.Equal(Updater.Result.Success, Run(new Updater(null)));

        // a.txt keeps its hash and is skipped, b.txt's hash changed and d.txt is new, so only
        // those two are fetched. c.txt is no longer listed and is deleted locally.
        Assert.Equal(new[] { "/dlc/files/b.txt", "/dlc/files/d.txt" }, Fetched().OrderBy(p => p));
        Assert.Equal("A", File.ReadAllText(Path.Combine(SaveRoot, "a.txt")));
        Assert.Equal("B2", File.ReadAllText(Path.Combine(SaveRoot, "b.txt")));
        Assert.False(File.Exists(Path.Combine(SaveRoot, "c.txt")));
        Assert.Equal("D", File.ReadAllText(Path.Combine(SaveRoot, "d.txt")));
        var saved = SavedList().Cast<IDictionary>().ToDictionary(e => e["file_path"].ToString(), e => e["hash"].ToString());
        Assert.Equal(new[] { "a.txt", "b.txt", "d.txt" }, saved.Keys.OrderBy(k => k));
        Assert.Equal(Md5("B2"), saved["b.txt"]);
    }

    // An ordinary run trusts the saved hashes; a forced one hashes the files on disk.
    [Fact]
    public void OnlyAForcedRunRehashesTheFilesOnDisk()
    {
        ServeList(false, Dlc("a.txt", "A"));
        Assert.Equal(Updater.Result.Success, Run(new Updater(null)));
        File.WriteAllText(Path.Combine(SaveRoot, "a.txt"), "broken");

        Server.Requests.Clear();
        Assert.Equal(Updater.Result.Success, Run(new Updater(null)));
        // An ordinary run compares the listed hash with the saved one, so the corrupted file on
        // disk goes unnoticed.
        Assert.Empty(Fetched());

        // A forced run hashes a.txt on disk, finds it differs from the list, and downloads it
        // again.
        ServeList(true, Dlc("a.txt", "A"));
        Assert.Equal(Updater.Result.Success, Run(new Updater(null)));
        Assert.Equal("A", File.ReadAllText(Path.Combine(SaveRoot, "a.txt")));
    }

    [Fact]
    public void UpdaterRetriedAfterAFailedFileFinishesAndSavesTheList()
    {
        ServeList(false, Dlc("a.txt", "A"), Dlc("b.txt", "B"), Dlc("c.txt", "C"));
        // With b.txt gone the server answers 404 for it.
        File.Delete(Path.Combine(DataDir, "dlc/files/b.txt"));
        var updater = new Updater(null);

        Assert.Equal(Updater.Result.ErrorDownloadConnect, Run(updater));
        // The list order is a, b, c, so c.txt missing shows the run stopped at the failed file.
        Assert.False(File.Exists(Path.Combine(SaveRoot, "c.txt")));
        // The version list is saved only after a successful run.
        Assert.Null(SavedList());

        Dlc("b.txt", "B");
        // The same updater instance is run again and finishes the remaining files.
        Assert.Equal(Updater.Result.Success, Run(updater));
        Assert.Equal("C", File.ReadAllText(Path.Combine(SaveRoot, "c.txt")));
        Assert.Equal(3, SavedList().Count);
    }

    [Fact]
    public void UpdaterReportsAFailedListRequest()
    {
        // No download_api.php reply: the server answers 404.
        File.Delete(Path.Combine(DataDir, "download_api.php"));
        Assert.Equal(Updater.Result.ErrorApiUnknown, Run(new Updater(null)));
        Assert.Null(SavedList());
    }

    [Fact]
    public void DownloadDaoSavesTheResource()
    {
        Dlc("card.png", "PNG");
        var resource = new VFTexture("card.png", new VFResourceDirectory("files/"));
        var results = new List<bool>();
        new VFDownloadDao(resource, (r, ok) => results.Add(ok)).Execute();

        // RunUntil pumps frames until the callback has fired once.
        Assert.True(RunUntil(() => results.Count == 1));
        Assert.True(results[0]);
        Assert.Equal("PNG", File.ReadAllText(resource.PathWithExtention));
    }

    [Fact]
    public void FailedDownloadReachesTheErrorHandler()
    {
        var resource = new VFTexture("missing.png", new VFResourceDirectory("files/"));
        var results = new List<bool>();
        new VFDownloadDao(resource, (r, ok) => results.Add(ok)).Execute();

        Assert.True(RunUntil(() => results.Count == 1));
        Assert.False(results[0]);
        Assert.False(File.Exists(resource.PathWithExtention));
        // A failed download is also written to the engine log with its result name.
        Assert.Contains(Engine.Log, line => line.Contains("DownloadError : ErrorDownloadConnect"));
    }

    static Updater.Result Run(Updater updater)
    {
        // Downloading serves as a sentinel that the callback overwrites. If the updater never
        // leaves it, RunUntil gives up and the assert fails.
        var result = Updater.Result.Downloading;
        VFApiConnectManager.Instance.StartCoroutine(updater.ConnectStartAsync(info => result = info.result));
        Assert.True(RunUntil(() => result != Updater.Result.Downloading));
        return result;
    }

    // Puts a file on the server under dlc/files/ and gives its list entry.
    Dictionary<string, object> Dlc(string path, string content)
    {
        var file = Path.Combine(DataDir, "dlc/files", path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, content);
        // The hash comes from the same Md5 helper, so entries match what the updater computes for
        // unchanged content.
        return new Dictionary<string, object> { { "file_path", path }, { "file_dir", "files/" }, { "hash", Md5(content) }, { "download_group", 1 } };
    }

    void ServeList(bool forceCalcHash, params Dictionary<string, object>[] files)
    {
        File.WriteAllText(Path.Combine(DataDir, "download_api.php"), MiniJson.Serialize(new Dictionary<string, object> { { "status", true }, { "is_force_calc_hash", forceCalcHash }, { "dlc_list", files } }));
    }

    IEnumerable<string> Fetched()
    {
        // Request lines read "METHOD path rest", so the second space-separated field is the path.
        return Server.Requests.Where(r => r.StartsWith("GET ")).Select(r => r.Split(' ')[1]);
    }

    static IList SavedList()
    {
        var file = Path.Combine(SaveRoot, "vc_dlc_version_list.dat");
        // Null means no list has been saved yet.
        return File.Exists(file) ? (IList)MiniJson.Deserialize(File.ReadAllText(file)) : null;
    }

    static string Md5(string content)
    {
        // The MD5 is taken over the UTF-8 bytes and written as lowercase hex, matching the hash
        // format in the list and the v= query.
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(content))).ToLowerInvariant();
    }
}
