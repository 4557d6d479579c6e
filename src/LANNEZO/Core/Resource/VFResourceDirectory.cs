using SolteDor.Core;

namespace LANNEZO.Core
{
	/// <summary>
	/// A folder of downloaded files: under the download save root in Application.persistentDataPath,
	/// and at the same path under the server's download root (VCAppConfig), where the DLC updater
	/// and VFDownloadDao put and fetch them.
	/// </summary>
	public class VFResourceDirectory : IVFLocalDirectory
	{
		public static readonly IVFLocalDirectory UnitPrefab = new VFResourceDirectory("Prefab/Unit/");
		public static readonly IVFLocalDirectory Images = new VFResourceDirectory("Images/");

		public VFResourceDirectory(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public string GetPath(string name)
		{
			return VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT + Name + name;
		}

		public string GetUrl(string name)
		{
			return VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_URL_ROOT + Name + name;
		}
	}

	/// <summary>An asset bundle file in the download folder's AssetBundle/, loaded with WWW.</summary>
	public class VFAssetBundle : IVFAssetBundle
	{
		readonly string FileName;

		public VFAssetBundle(string fileName)
		{
			FileName = fileName;
		}

		/// <summary>Asset keys of this bundle start with this.</summary>
		public string Name { get { return "AssetBundle/" + System.IO.Path.GetFileNameWithoutExtension(FileName) + "/"; } }
		public string Path { get { return VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT + "AssetBundle/" + FileName; } }
		public string WWWPath { get { return "file://" + Path; } }

		/// <summary>An asset's local file is the bundle itself.</summary>
		public string GetPath(string name)
		{
			return Path;
		}

		public string GetUrl(string name)
		{
			return VCAppConfig.SOLTEDOR_DOWNLOAD_API_DLC_URL_ROOT + "AssetBundle/" + FileName;
		}
	}
}
