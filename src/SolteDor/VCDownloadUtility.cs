/*
 * Compares a server list of downloadable content with a version list saved on disk, fetches only
 * the files that are missing or changed, and then writes the saved list again.
 * VCDownloadApiHandler.ConnectStartAsync runs ProcessConnectApi and then ProcessDownload as one
 * coroutine, and processStatus records which stage has finished, so calling it again re-enters at
 * the stage that did not finish. ProcessConnectApi loads the saved list into dlcVersionList, calls
 * the download API, filters the returned entries through IsInsideSaveRoot and IsNeedDownload, and
 * fills a VCDownloadRequestDownloadOnly. ProcessDownload runs that request and serializes
 * dlcVersionList back to disk. The static StartDownload methods pass straight through to
 * VCDownloadRequest.
 */
namespace SolteDor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.IO;
    using SolteDor.Core;
    using UnityEngine;

    public static class VCDownloadUtility
    {
        /// <summary>
        /// Location of the saved version list under the DLC save root. ProcessConnectApi reads it
        /// first and deletes it when it is malformed. ProcessDownload deletes it and writes it anew
        /// after every queued file has downloaded.
        /// </summary>
        private static readonly string SOLTEDOR_DOWNLOAD_LIST_PATH = VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT + "vc_dlc_version_list.dat";

        /// <summary>
        /// Holds the state of one update run. ProcessConnectApi builds dlcVersionList and request,
        /// and ProcessDownload consumes them, so ProcessDownload is only meaningful after a
        /// successful ProcessConnectApi on the same instance.
        /// </summary>
        public class VCDownloadApiHandler
        {
            /// <summary>
            /// Only ConnectStartAsync changes this. On an error it stays at the failing stage, so a
            /// repeated call on the same handler starts again from there.
            /// </summary>
            public ProcessStatus processStatus { get; private set; }
            /// <summary>
            /// Group ids sent to the API. Null or empty means every group, and only in that case
            /// are saved files that are absent from the server list deleted.
            /// </summary>
            private List<int> groupList;
            /// <summary>
            /// Seconds handed to VCDownloadRequestDownloadOnly and on to each downloader. Access
            /// casts it to int for VHttp.SetTimeout, so 10.0 becomes 10.
            /// </summary>
            private float timeout;

            /// <summary>
            /// Rebuilt from disk at the start of each ProcessConnectApi. It then receives every
            /// accepted server entry with the server hash, so it describes the state the files will
            /// be in once the downloads finish.
            /// </summary>
            private DlcVersionList dlcVersionList;

            /// <summary>
            /// Stays null on a fresh handler when the server returns no files to fetch.
            /// ProcessDownload then skips downloading and only rewrites the list.
            /// </summary>
            private VCDownloadRequestDownloadOnly request;

            public VCDownloadApiHandler(List<int> group_list)
            {
                processStatus = ProcessStatus.None;
                groupList = group_list;
                timeout = 10.0f;
            }

            private static readonly string API_REQUEST_KEY_DOWNLOAD_GROUP_LIST = "download_group_list";
            private static readonly string API_RESPONSE_KEY_STATUS = "status";
            private static readonly string API_RESPONSE_KEY_DLC_LIST = "dlc_list";
            private static readonly string API_RESPONSE_KEY_IS_FORCE_CALC_HASH = "is_force_calc_hash";
            private static readonly string API_RESPONSE_KEY_FILE_PATH = "file_path";
            private static readonly string API_RESPONSE_KEY_FILE_DIR = "file_dir";
            private static readonly string API_RESPONSE_KEY_HASH = "hash";
            private static readonly string API_RESPONSE_KEY_DOWNLOAD_GROUP = "download_group";

            /// <summary>
            /// onAction receives progress updates while files download. It also receives one final
            /// call whose result is Success or the first error. For example, an API timeout
            /// produces a single call with ErrorApiTimeout and leaves processStatus at ConnectApi.
            /// </summary>
            public IEnumerator ConnectStartAsync(System.Action<ProgressInfo> onAction)
            {
                var progress_info = new ProgressInfo();
                progress_info.result = Result.Downloading;

                // API通信中
                if (processStatus == ProcessStatus.None)
                {
                    // Only a fresh handler starts at the API stage. A handler left at Download by
                    // a failed earlier run skips straight to the download stage and reuses the
                    // request it already built.
                    processStatus = ProcessStatus.ConnectApi;
                }
                yield return null;
                if (processStatus == ProcessStatus.ConnectApi)
                {
                    var res = Result.None;
                    // The inner coroutine reports its result through the callback, so res is read
                    // only after it has been stepped to the end.
                    var proc = ProcessConnectApi(a => { res = a; });
                    while (proc.MoveNext()) yield return null;
                    if (res == Result.Success)
                    {
                        processStatus = ProcessStatus.Download;
                    }
                    else
                    {
                        progress_info.result = res;
                        onAction(progress_info);
                        yield break;
                    }
                }
                yield return null;
                if (processStatus == ProcessStatus.Download)
                {
                    var res = Result.None;
                    // Every progress callback hands over the same progress_info object with result
                    // still set to Downloading. A caller that keeps the reference sees it change.
                    var proc = ProcessDownload(
                        onProgress: (_progress, _downloaded_count, _request_count) =>
                        {
                            progress_info.downloadFileProgress = _progress;
                            progress_info.downloadedCount = _downloaded_count;
                            progress_info.downloadRequestCount = _request_count;
                            onAction(progress_info);
                        },
                        result: a => { res = a; }
                    );
                    while (proc.MoveNext()) yield return null;
                    if (res == Result.Success)
                    {
                        // Complete is terminal. A later call on this handler skips both stages and
                        // reports Success at once.
                        processStatus = ProcessStatus.Complete;
                    }
                    else
                    {
                        progress_info.result = res;
                        onAction(progress_info);
                        yield break;
                    }
                }

                progress_info.result = Result.Success;
                onAction(progress_info);
            }

            /// <summary>
            /// Reads and validates the saved list, then posts the group list. It compares the
            /// response with the saved list, deletes obsolete files and queues the downloads that
            /// are needed. result is called once: with the first API error, or with Success at the
            /// end.
            /// </summary>
            private IEnumerator ProcessConnectApi(System.Action<Result> result)
            {
                var res = Result.None;
                IList dlc_list = null;
                List<IDictionary> delete_list = new List<IDictionary>();

                dlcVersionList = new DlcVersionList();

                byte[] local_list_data = null;
                // ReadAsync yields its state while it reads, and the last yielded value is kept as
                // the file contents. A null final value leaves dlcVersionList empty.
                var read_async_proc = VCLocalFileAccess.ReadAsync(SOLTEDOR_DOWNLOAD_LIST_PATH);
                while (read_async_proc.MoveNext())
                {
                    local_list_data = read_async_proc.Current;
                    yield return local_list_data;
                }
                if (local_list_data != null)
                {
                    bool is_broken_list = false;

                    var list_str = Encoding.UTF8.GetString(local_list_data);
                    // Shape check before parsing. The text must contain '[' followed by '{' … '}'
                    // and then ']'. An empty array "[]" or truncated text therefore marks the list
                    // as broken.
                    var regex = new System.Text.RegularExpressions.Regex("\\[(\\{.*\\})\\]");
                    if (!regex.IsMatch(list_str))
                    {
                        is_broken_list = true;
                    }
                    else
                    {
                        IList list_data = MiniJson.Deserialize(list_str) as IList;
                        if (list_data != null && list_data.Count > 0)
                        {
                            foreach (IDictionary list_item in list_data)
                            {
                                // Each entry must carry all four keys with non-null values. A
                                // single bad entry makes the whole list broken; the entry is not
                                // merely skipped.
                                if (!list_item.Contains(DlcVersionList.itemKeyFilePath) || !list_item.Contains(DlcVersionList.itemKeyFileDir) || !list_item.Contains(DlcVersionList.itemKeyHash) || !list_item.Contains(DlcVersionList.itemKeyDownloadGroup))
                                {
                                    is_broken_list = true;
                                    break;
                                }
                                if (list_item[DlcVersionList.itemKeyFilePath] == null || list_item[DlcVersionList.itemKeyFileDir] == null || list_item[DlcVersionList.itemKeyHash] == null || list_item[DlcVersionList.itemKeyDownloadGroup] == null)
                                {
                                    is_broken_list = true;
                                    break;
                                }
                                // Values are kept as strings. download_group is parsed to int and
                                // AddItem turns it back into a string. A repeated file_path
                                // overwrites the earlier entry.
                                dlcVersionList.AddItem(list_item[DlcVersionList.itemKeyFilePath].ToString(), list_item[DlcVersionList.itemKeyFileDir].ToString(), list_item[DlcVersionList.itemKeyHash].ToString(), int.Parse(list_item[DlcVersionList.itemKeyDownloadGroup].ToString()));
                            }
                        }
                    }
                    if (is_broken_list)
                    {
                        // A broken list is discarded in memory and on disk, including entries
                        // added before the bad one. With Count at zero, every existing file is
                        // then checked by hashing.
                        dlcVersionList.Clear();
                        VCLocalFileAccess.Delete(SOLTEDOR_DOWNLOAD_LIST_PATH);
                    }
                }

                Dictionary<string, object> postData = new Dictionary<string, object>();
                // groupList is posted as it is, including when it is null.
                postData[API_REQUEST_KEY_DOWNLOAD_GROUP_LIST] = groupList;

                bool isAllDownload = true;
                if (groupList != null && groupList.Count > 0)
                {
                    isAllDownload = false;
                }

                var webRequest = new VCHttpWebRequest();
                webRequest.SetURL("download_api.php");
                webRequest.SetRequestParam(postData);
                // Runs inside webRequest's coroutine. It writes res, dlc_list and delete_list,
                // which belong to this method, and the loop below reads them after each step.
                var endWebAPICallback = new System.Action<ApiResponseInfo>(
                    response =>
                    {
                        if (response.result)
                        {
                            Dictionary<string, object> responseData = null;
                            responseData = MiniJson.Deserialize(response.data) as Dictionary<string, object>;
                            // status and is_force_calc_hash are read with bool.Parse on their
                            // string form, for example "True" or "false".
                            bool responseStatus = bool.Parse(responseData[API_RESPONSE_KEY_STATUS].ToString());
                            if (responseStatus)
                            {
                                bool isForceCalcHash = false;
                                isForceCalcHash = bool.Parse(responseData[API_RESPONSE_KEY_IS_FORCE_CALC_HASH].ToString());
                                if (responseData.ContainsKey(API_RESPONSE_KEY_DLC_LIST))
                                {
                                    dlc_list = responseData[API_RESPONSE_KEY_DLC_LIST] as IList;
                                    if (dlc_list != null)
                                    {
                                        // Deletion candidates are gathered only when no groups
                                        // were requested. For example, if the saved list has a.bin
                                        // and b.bin and the response lists only a.bin, then b.bin
                                        // goes into delete_list.
                                        if (dlcVersionList != null && isAllDownload)
                                        {
                                            foreach (Dictionary<string, string> item in dlcVersionList)
                                            {
                                                bool find = false;
                                                for (int i = dlc_list.Count - 1; i >= 0; i--)
                                                {
                                                    IDictionary content_file = dlc_list[i] as IDictionary;
                                                    // Both sides are typed string, so == compares values
                                                    // ordinally and is case-sensitive.
                                                    if (item[DlcVersionList.itemKeyFilePath] == content_file[API_RESPONSE_KEY_FILE_PATH].ToString())
                                                    {
                                                        find = true;
                                                        break;
                                                    }
                                                }
                                                if (!find)
                                                {
                                                    delete_list.Add(item);
                                                }
                                            }
                                        }

                                        // The hash source depends on two conditions. The saved
                                        // list is used only when the server does not set
                                        // is_force_calc_hash and the saved list has entries. In
                                        // every other case null is passed, and IsNeedDownload
                                        // hashes each existing file on disk with MD5.
                                        var chack_file_list = dlcVersionList;
                                        if (isForceCalcHash || dlcVersionList.Count == 0)
                                        {
                                            chack_file_list = null;
                                        }
                                        // The loop walks backwards so that removing index i does
                                        // not shift entries that have not been visited yet.
                                        // Entries that remain in dlc_list after this loop are the
                                        // ones downloaded.
                                        for (int i = dlc_list.Count - 1; i >= 0; i--)
                                        {
                                            IDictionary content_file = dlc_list[i] as IDictionary;
                                            string file_path = content_file[API_RESPONSE_KEY_FILE_PATH].ToString();
                                            string file_dir = content_file[API_RESPONSE_KEY_FILE_DIR].ToString();
                                            string file_hash = content_file[API_RESPONSE_KEY_HASH].ToString();
                                            string download_group = content_file[API_RESPONSE_KEY_DOWNLOAD_GROUP].ToString();
                                            // A path that resolves outside the save root is
                                            // removed from the downloads. Because of the continue,
                                            // it is also never recorded in dlcVersionList.
                                            if (!IsInsideSaveRoot(file_path))
                                            {
                                                dlc_list.Remove(dlc_list[i]);
                                                continue;
                                            }
                                            // An up-to-date file is dropped from the downloads but
                                            // still recorded at the next step with the server
                                            // hash, so the rewritten list keeps it.
                                            if (!IsNeedDownload(chack_file_list, file_path, file_hash))
                                            {
                                                dlc_list.Remove(dlc_list[i]);
                                            }
                                            // The server hash is recorded before anything is
                                            // downloaded. The list reaches disk only through
                                            // ProcessDownload, and only after every queued file
                                            // has succeeded.
                                            dlcVersionList.AddItem(file_path, file_dir, file_hash, int.Parse(download_group));
                                        }
                                    }
                                }
                                res = Result.Success;
                            }
                            else
                            {
                                res = Result.ErrorApiUnknown;
                                webRequest = null;
                            }
                        }
                        else
                        {
                            // Maps transport-level failures to API results. Any status not listed
                            // becomes ErrorApiUnknown.
                            switch (response.errorInfo.errorStatus)
                            {
                                case VCHttpWebRequest.ErrorStatus.Timeout:
                                    res = Result.ErrorApiTimeout;
                                    break;
                                case VCHttpWebRequest.ErrorStatus.ForceUpdate:
                                    res = Result.ErrorApiForceUpdate;
                                    break;
                                case VCHttpWebRequest.ErrorStatus.Maintenance:
                                    res = Result.ErrorApiMaintenance;
                                    break;
                                case VCHttpWebRequest.ErrorStatus.MaintenanceParts:
                                    res = Result.ErrorApiMaintenanceParts;
                                    break;
                                case VCHttpWebRequest.ErrorStatus.Transferred:
                                    res = Result.ErrorApiTransferred;
                                    break;
                                default:
                                    res = Result.ErrorApiUnknown;
                                    break;
                            }
                            webRequest = null;
                        }
                    }
                );

                var connect_proc = webRequest.ConnectStartAsync(endWebAPICallback);
                while (connect_proc.MoveNext())
                {
                    // An error aborts as soon as the callback sets it, without stepping
                    // connect_proc any further. Success keeps stepping until the request coroutine
                    // ends.
                    if (res != Result.None && res != Result.Downloading && res != Result.Success)
                    {
                        result(res);
                        yield break;
                    }
                    yield return connect_proc.Current;
                }
                // The callback can run in the last step, so the check is made once more here.
                if (res != Result.None && res != Result.Downloading && res != Result.Success) { result(res); yield break; }

                // 不要list処理
                if (delete_list.Count > 0)
                {
                    // Deletion runs only after a successful response, so a failed API call never
                    // removes files.
                    foreach (IDictionary delete_info in delete_list)
                    {
                        // delete_list holds saved-list entries. Their key "file_path" equals
                        // DlcVersionList.itemKeyFilePath, so reading them with the API key finds
                        // the value.
                        string path = delete_info[API_RESPONSE_KEY_FILE_PATH].ToString();
                        string local_path = VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT + path;
                        // The root check is applied again here because the saved file can hold any
                        // path. A listed file that is already absent is not an error.
                        if (IsInsideSaveRoot(path) && System.IO.File.Exists(local_path))
                        {
                            Debug.Log("delete : " + local_path);
                            VCLocalFileAccess.Delete(local_path);
                        }
                        // リストから削除
                        Dictionary<string, string> item = dlcVersionList.Find(a => a[DlcVersionList.itemKeyFilePath] == path);
                        // The entry leaves the list even when no file was deleted, so it is not
                        // written back to disk.
                        if (item != null)
                        {
                            dlcVersionList.Remove(item);
                        }
                    }
                    yield return null;
                }

                // ダウンロードリクエストを追加
                if (dlc_list != null && dlc_list.Count > 0)
                {
                    // A new request is built on every successful API stage and replaces any
                    // earlier one.
                    request = new VCDownloadRequestDownloadOnly(timeout);
                    foreach (IDictionary dlc_info in dlc_list)
                    {
                        string file_path = dlc_info[API_RESPONSE_KEY_FILE_PATH].ToString();
                        string file_dir = dlc_info[API_RESPONSE_KEY_FILE_DIR].ToString();
                        string file_hash = dlc_info[API_RESPONSE_KEY_HASH].ToString();
                        // For example, file_dir "x/" and file_path "y.bin" give the URL root +
                        // "x/y.bin", and the file is saved to the save root + "y.bin". The hash
                        // goes along as the URL parameter "v".
                        string url = VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_URL_ROOT + file_dir + file_path;
                        request.Add(url, VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT + file_path, new Dictionary<string, string>{
                            { "v", file_hash },
                        });
                    }
                }

                // Success is also reported when the response carried no dlc_list. In that case
                // only the list rewrite remains for ProcessDownload.
                result(Result.Success);
            }

            /// <summary>
            /// Runs the queued request, then replaces the saved list. The list is rewritten only
            /// when every request has completed, so an interrupted run leaves the earlier saved
            /// list on disk, and the next run checks again against it.
            /// </summary>
            private IEnumerator ProcessDownload(System.Action<float, int, int> onProgress, System.Action<Result> result)
            {
                // Starts at Success. The callback changes it only for the four error results
                // mapped below; any other download result leaves it unchanged.
                var res = Result.Success;

                if (request != null)
                {
                    // ダウンロード実行
                    var download_proc = request.ConnectStartAsyncHttpWebRequest(onProgress, download_data =>
                    {
                        switch (download_data.Result)
                        {
                            case VCDownloadResult.ErrorDownloadConnect:
                                res = Result.ErrorDownloadConnect;
                                break;
                            case VCDownloadResult.ErrorDownloadTimeout:
                                res = Result.ErrorDownloadTimeout;
                                break;
                            case VCDownloadResult.ErrorStorage:
                                res = Result.ErrorDownloadStorage;
                                break;
                            case VCDownloadResult.ErrorUnknown:
                                res = Result.ErrorDownloadUnknown;
                                break;
                        }
                    });
                    while (download_proc.MoveNext())
                    {
                        yield return download_proc.Current;
                    }

                    // ダウンロード中断
                    if (!request.IsAllCompleted)
                    {
                        // On an early stop the saved list is not touched.
                        result(res);
                        yield break;
                    }
                }

                // リスト更新
                VCLocalFileAccess.Delete(SOLTEDOR_DOWNLOAD_LIST_PATH);
                // The old list was deleted just before this. If this write fails, no saved list
                // remains, and the next run checks every existing file by MD5.
                var write_dlc_json = dlcVersionList.JsonSerialize();
                var write_dlc_json_data = Encoding.UTF8.GetBytes(write_dlc_json);
                var write_async_proc = VCLocalFileAccess.WriteAsync(SOLTEDOR_DOWNLOAD_LIST_PATH, write_dlc_json_data);
                while (write_async_proc.MoveNext()) yield return write_async_proc.Current;
                // No free space maps to ErrorDownloadStorage. Any other write failure maps to
                // ErrorDownloadUnknown.
                var write_result = VCLocalFileAccess.GetWriteResult(write_async_proc);
                if (write_result == VCLocalFileAccess.Result.ErrorStorageNoSpace)
                {
                    res = Result.ErrorDownloadStorage;
                }
                else if (write_result != VCLocalFileAccess.Result.Success)
                {
                    res = Result.ErrorDownloadUnknown;
                }

                result(res);
            }

            /// <summary>
            /// Accepts file_path only if save root + file_path resolves to a location strictly
            /// below the root directory. For example, root "/save/dlc/" with "../x.bin" resolves to
            /// "/save/x.bin" and is rejected. An empty path, a path that resolves to the root
            /// itself, and paths that make GetFullPath throw all return false.
            /// </summary>
            private static bool IsInsideSaveRoot(string file_path)
            {
                if (string.IsNullOrEmpty(file_path))
                {
                    return false;
                }
                try
                {
                    string root = VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT ?? string.Empty;
                    // Appending "a" lets GetDirectoryName return the root folder itself when root
                    // ends with a separator. For example, "/save/dlc/" + "a" becomes
                    // "/save/dlc/a", whose directory is "/save/dlc".
                    string base_dir = Path.GetDirectoryName(Path.GetFullPath(root + "a"));
                    if (string.IsNullOrEmpty(base_dir))
                    {
                        return false;
                    }
                    // The trailing separator stops "/save/dlc" from accepting a sibling such as
                    // "/save/dlc2/x".
                    if (!base_dir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                    {
                        base_dir += Path.DirectorySeparatorChar;
                    }
                    string full_path = Path.GetFullPath(root + file_path);
                    return full_path.StartsWith(base_dir, StringComparison.Ordinal) && full_path.Length > base_dir.Length;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Decides in order: a missing file needs a download; an empty server hash needs a
            /// download; with list null, the file's MD5 is compared; otherwise the saved hash is
            /// compared. For example, a saved "ABC" against a server "abc" matches ignoring case
            /// and returns false.
            /// </summary>
            private bool IsNeedDownload(DlcVersionList list, string file_path, string check_file_hash)
            {
                if (string.IsNullOrEmpty(file_path))
                {
                    return false;
                }

                string local_path = VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT + file_path;

                // ファイルが無い
                if (!System.IO.File.Exists(local_path))
                {
                    return true;
                }
                // チェック対象のハッシュ値が無い
                if (string.IsNullOrEmpty(check_file_hash))
                {
                    return true;
                }
                // 更新データのリストが無い = 全件データのチェック
                if (list == null)
                {
                    MD5CryptoServiceProvider cryptoProvider = new MD5CryptoServiceProvider();
                    FileStream file_stream = new FileStream(local_path, FileMode.Open, FileAccess.Read);
                    try
                    {
                        byte[] hash_byte = cryptoProvider.ComputeHash(file_stream);
                        // BitConverter gives hex pairs separated by dashes, such as "AB-CD-…".
                        // Removing the dashes leaves 32 upper-case hex characters, which are
                        // compared with the server hash ignoring case.
                        string str_hash = System.BitConverter.ToString(hash_byte).Replace("-", string.Empty);
                        if (!str_hash.Equals(check_file_hash, System.StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                    finally
                    {
                        if (file_stream != null)
                        {
                            file_stream.Dispose();
                        }
                    }
                }
                // 更新データのリストからハッシュ値を取得
                else
                {
                    // An existing file with no entry in the saved list returns false, so it is
                    // kept without being hashed.
                    Dictionary<string, string> item = list.Find(a => a[DlcVersionList.itemKeyFilePath] == file_path);
                    if (item != null)
                    {
                        if (!item[DlcVersionList.itemKeyHash].Equals(check_file_hash, System.StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// A JSON-serializable list of string dictionaries, each keyed by the four constants
            /// below, which match the API response keys. Find is a linear search, so AddItem costs
            /// O(n) and filling the list with n entries costs O(n²).
            /// </summary>
            private class DlcVersionList : List<Dictionary<string, string>>
            {
                public static readonly string itemKeyFilePath = "file_path";
                public static readonly string itemKeyFileDir = "file_dir";
                public static readonly string itemKeyHash = "hash";
                public static readonly string itemKeyDownloadGroup = "download_group";

                /// <summary>
                /// Updates the entry with the same file_path, or appends a new one. Entries added
                /// only through here are therefore unique by path. It always returns true.
                /// </summary>
                public bool AddItem(string file_path, string file_dir,string hash, int download_group)
                {
                    var item = Find(a => a[itemKeyFilePath] == file_path);
                    if (item == null)
                    {
                        item = new Dictionary<string, string>();
                        Add(item);
                    }
                    item[itemKeyFilePath] = file_path;
                    item[itemKeyFileDir] = file_dir;
                    item[itemKeyHash] = hash;
                    item[itemKeyDownloadGroup] = download_group.ToString();
                    return true;
                }

                public string JsonSerialize()
                {
                    return MiniJson.Serialize(this);
                }
            }

            /// <summary>
            /// Shared with callers through onAction. downloadedCount is the number of files
            /// finished before the current one, and downloadFileProgress is the current file's
            /// progress as VHttp reports it. For example, the third of five files gives 2 and 5 in
            /// the two counts.
            /// </summary>
            public class ProgressInfo
            {
                public Result result;
                public float downloadFileProgress;
                public int downloadedCount;
                public float downloadRequestCount;

                public ProgressInfo()
                {
                }
            }
            /// <summary>
            /// Stages in the order ConnectStartAsync advances through them.
            /// </summary>
            public enum ProcessStatus
            {
                None,
                ConnectApi,
                Download,
                Complete,
            }

            /// <summary>
            /// None and Downloading mark work still in progress. ProcessConnectApi treats any other
            /// value except Success as a failure that ends the run.
            /// </summary>
            public enum Result
            {
                None,
                Downloading,
                Success,
                ErrorDownloadTimeout,
                ErrorDownloadConnect,
                ErrorDownloadStorage,
                ErrorDownloadUnknown,
                ErrorApiTimeout,
                ErrorApiMaintenance,
                ErrorApiMaintenanceParts,
                ErrorApiForceUpdate,
                ErrorApiTransferred,
                ErrorApiUnknown
            }
        }

        /// <summary>
        /// Each static method returns VCDownloadRequest's enumerator unchanged, and the caller must
        /// step it for anything to happen.
        /// </summary>
        public static IEnumerator StartDownload(string url, string save_path, Action<VCDownloadRequest.ProgressInfo> onProgress)
        {
            return VCDownloadRequest.StartDownload(url, save_path, onProgress);
        }

        public static IEnumerator StartDownloadTexture2D(string url, string save_path, Action<VCDownloadRequest.ProgressInfo, UnityEngine.Texture2D> onProgress)
        {
            return VCDownloadRequest.StartDownloadTexture2D(url, save_path, onProgress);
        }

        public static IEnumerator StartDownloadAudioClip(string url, string save_path, Action<VCDownloadRequest.ProgressInfo, UnityEngine.AudioClip> onProgress)
        {
            return VCDownloadRequest.StartDownloadAudioClip(url, save_path, onProgress);
        }

        public static IEnumerator StartDownloadOrCache(string url, Action<VCDownloadRequest.ProgressInfo> onProgress)
        {
            return VCDownloadRequest.StartDownloadOrCache(url, onProgress);
        }

        public static IEnumerator StartDownloadOrCacheTexture2D(string url, Action<VCDownloadRequest.ProgressInfo, UnityEngine.Texture2D> onProgress)
        {
            return VCDownloadRequest.StartDownloadOrCacheTexture2D(url, onProgress);
        }

        public static IEnumerator StartDownloadOrCacheAudioClip(string url, Action<VCDownloadRequest.ProgressInfo, UnityEngine.AudioClip> onProgress)
        {
            return VCDownloadRequest.StartDownloadOrCacheAudioClip(url, onProgress);
        }

        /*
         * ダウンロードアセットのみのDL
         * */
        private class VCDownloadRequestDownloadOnly : VCDownloadRequest
        {
            /// <summary>
            /// IsNotMemBytes is passed to every Access call of this request as not_mem_data.
            /// </summary>
            public VCDownloadRequestDownloadOnly(float timeout) : base(timeout)
            {
                IsNotMemBytes = true;
            }

            /// <summary>
            /// Queues one file. It is refused with a logged error while a download is running.
            /// </summary>
            public bool Add(string url, string save_path, Dictionary<string, string> url_param)
            {
                if (IsConnect == true)
                {
                    Debug.LogError("ダウンロード中なのでリクエスト追加できません");
                    return false;
                }

                reqList.Add(new RequestItem(url, save_path, url_param));
                return true;
            }

            /// <summary>
            /// Starts at DownloadedCount, so a rerun after a failure skips files already fetched.
            /// For example, if file 3 of 5 fails, DownloadedCount is 2 and the next call begins at
            /// index 2. It waits for clashing save paths, registers its downloaders, fetches them
            /// in order, stops at the first failure, then unregisters them all and clears
            /// IsConnect.
            /// </summary>
            public IEnumerator ConnectStartAsyncHttpWebRequest(Action<float, int, int> onProgress, Action<VCDownloadData> onOneRequestEnd)
            {
                if (IsConnect == true)
                {
                    Debug.LogError("ダウンロード中です");
                    yield break;
                }

                List<DownloaderHttpWebRequest> list = new List<DownloaderHttpWebRequest>();
                {
                    for (int req_cnt = DownloadedCount; req_cnt < reqList.Count; ++req_cnt)
                    {
                        RequestItem req = reqList[req_cnt];
                        if (string.IsNullOrEmpty(req.savePath))
                        {
                            continue;
                        }
                        // Waits frame by frame while any downloader already in RequestList writes
                        // to the same save path.
                        while (RequestList.Find(find => find.SavePath == req.savePath) != null)
                        {
                            yield return null;
                        }
                    }
                }

                {
                    for (int req_cnt = DownloadedCount; req_cnt < reqList.Count; ++req_cnt)
                    {
                        RequestItem req = reqList[req_cnt];
                        DownloaderHttpWebRequest downloader = new DownloaderHttpWebRequest(req.url, req.savePath, timeout, req.urlParam);
                        list.Add(downloader);
                        RequestList.Add(downloader);
                    }
                }

                // When nothing is left to fetch, this returns without downloading and without
                // setting IsConnect.
                if (list.Count == 0)
                {
                    Debug.LogError("ダウンロードリクエストがありません。");
                    yield break;
                }

                IsConnect = true;

                yield return null;
                // ダウンロードを開始
                {
                    for (int i = 0; i < list.Count; ++i)
                    {
                        // Access runs over frames, one file after another.
                        var access = list[i].Access(progress => {
                            if (onProgress != null)
                            {
                                // The count passed is the number of files finished before the
                                // current one.
                                onProgress(progress, DownloadedCount, reqList.Count);
                            }
                        }, IsNotMemBytes);
                        while (access.MoveNext()) yield return access.Current;
                        // Called after every file, whether it succeeded or failed. ProcessDownload
                        // maps its Result.
                        if (onOneRequestEnd != null)
                        {
                            onOneRequestEnd(list[i]);
                        }

                        if (list[i].Result == VCDownloadResult.Success)
                        {
                            DownloadedCount++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                // kill req
                {
                    // Every created downloader leaves RequestList, including those never started
                    // after a break.
                    for (int i = 0; i < list.Count; ++i)
                    {
                        RequestList.Remove(list[i]);
                    }
                }

                list.Clear();
                IsConnect = false;
            }

            // DownloaderHttpWebRequestはキャッシュを書き込んでいないので、自分で用意
            protected class DownloaderHttpWebRequest : VCDownloadData
            {
                public DownloaderHttpWebRequest(string url, string save_path, float timeout, Dictionary<string, string> url_param)
                {
                    Result = VCDownloadResult.None;

                    Url = url;
                    SavePath = save_path;
                    Timeout = timeout;
                    UrlParam = url_param;
                }

                /// <summary>
                /// Returns at once if this downloader is already running. Otherwise it builds the
                /// URL with GetUrl, downloads to SavePath through VHttp, reports progress, and maps
                /// the response code to Result.
                /// </summary>
                public IEnumerator Access(Action<float> progress, bool not_mem_data)
                {
                    // Access中は待機
                    if (IsDownloading == true)
                    {
                        yield break;
                    }

                    IsDownloading = true;
                    Result = VCDownloadResult.None;

                    // クエリ生成
                    String request_url = GetUrl();

                    var vhttp = new VHttp(request_url);
                    vhttp.SetTimeout((int)Timeout);

                    var download_proc = vhttp.ExecDownload(SavePath);
                    while (download_proc.MoveNext())
                    {
                        // Progress is sent after each step and once more after the loop, so the
                        // final value is reported even when the loop does not step.
                        yield return null;
                        progress(vhttp.progress);
                    }
                    progress(vhttp.progress);

                    // 200 means success and 408 means timeout. Codes 1000 through 1003 map to
                    // ErrorStorage. Every other code counts as a connection error.
                    switch (vhttp.code)
                    {
                        case (int)System.Net.HttpStatusCode.OK:
                            if (not_mem_data) { bytes = vhttp.data; }
                            Result = VCDownloadResult.Success;
                            break;
                        case (int)System.Net.HttpStatusCode.RequestTimeout:
                            Result = VCDownloadResult.ErrorDownloadTimeout;
                            break;
                        case 1000:
                        case 1001:
                        case 1002:
                        case 1003:
                            Result = VCDownloadResult.ErrorStorage;
                            break;
                        default:
                            Result = VCDownloadResult.ErrorDownloadConnect;
                            break;
                    }

                    // Cleared only after Result is set, so a concurrent Access call sees the
                    // download as still running until its outcome is known.
                    IsDownloading = false;
                }
            }
        }
    }
}
