using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>A folder under Application.persistentDataPath (and the same path under the server root).</summary>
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
			return System.IO.Path.Combine(Application.persistentDataPath, Name + name);
		}
	}

	/// <summary>An asset bundle file under persistentDataPath/AssetBundle/, loaded with WWW.</summary>
	public class VFAssetBundle : IVFAssetBundle
	{
		readonly string FileName;

		public VFAssetBundle(string fileName)
		{
			FileName = fileName;
		}

		/// <summary>Asset keys of this bundle start with this.</summary>
		public string Name { get { return "AssetBundle/" + System.IO.Path.GetFileNameWithoutExtension(FileName) + "/"; } }
		public string Path { get { return System.IO.Path.Combine(Application.persistentDataPath, "AssetBundle", FileName); } }
		public string WWWPath { get { return "file://" + Path; } }

		/// <summary>An asset's local file is the bundle itself.</summary>
		public string GetPath(string name)
		{
			return Path;
		}
	}
}
