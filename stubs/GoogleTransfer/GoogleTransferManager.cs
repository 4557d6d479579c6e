// Stand-in for the Google account cloud save (not the real service): the signed-in account's cloud
// is the folder GoogleCloud under Application.persistentDataPath, holding the saved transfer ID.
using System;
using System.IO;
using UnityEngine;

public class GoogleTransferManager
{
    public static readonly GoogleTransferManager Instance = new GoogleTransferManager();

    // Runs when a SaveToCloud has finished.
    public Action CompleteSaveData;

    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "GoogleCloud", "private_code.txt"); } }

    public void SaveToCloud(string privateCode)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, privateCode);
        if (CompleteSaveData != null) CompleteSaveData();
    }

    // Hands the saved transfer ID to callback, or null when the account has none.
    public void LoadFromCloud(Action<string> callback)
    {
        callback(File.Exists(FilePath) ? File.ReadAllText(FilePath) : null);
    }
}
