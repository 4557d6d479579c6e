using System.IO;
using LANNEZO.Core;
using UnityEngine;

/// <summary>Keys of the flags kept in the local common data file.</summary>
public enum ExternalCommonDataKey
{
	event_mypage_guide_hide_flag,
}

/// <summary>
/// Local data kept on the device, as JSON under Application.persistentDataPath. Each get reads the
/// file afresh (none gives an empty dictionary); a set writes the whole dictionary back.
/// </summary>
public static class ExternalFileDataUtil
{
	static string CommonFilePath { get { return Path.Combine(Application.persistentDataPath, "common_external_data.json"); } }

	public static VFJsonDictionary CommonExternalFileData
	{
		get { return new VFJsonDictionary(File.Exists(CommonFilePath) ? File.ReadAllText(CommonFilePath) : null); }
		set
		{
			Directory.CreateDirectory(Path.GetDirectoryName(CommonFilePath));
			File.WriteAllText(CommonFilePath, value.Json);
		}
	}
}
