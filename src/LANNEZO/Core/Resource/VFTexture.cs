using System.IO;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// A texture file in a local directory or an asset bundle. Load reads the local file; a file not
	/// there yet gives a blank texture.
	/// </summary>
	public class VFTexture : AbstractVFResource, IVFTexture
	{
		readonly string _Name;
		readonly IVFLocalDirectory _LocalDir;
		readonly IVFDirectory _ServerDir;

		public VFTexture(string name, IVFLocalDirectory localDir, IVFDirectory serverDir = null)
		{
			_Name = name;
			_LocalDir = localDir;
			_ServerDir = serverDir;
		}

		protected override string Name { get { return _Name; } }
		protected override IVFLocalDirectory LocalDir { get { return _LocalDir; } }
		protected override IVFDirectory ServerDir { get { return _ServerDir; } }

		public Texture2D Load()
		{
			if (IsAssetBundle)
			{
				return (Texture2D)VFAssetBundleManager.GetAssetBundle(AssetBundle).LoadAsset(FileName, typeof(Texture2D));
			}
			var texture = new Texture2D(2, 2);
			texture.name = FileName;
			if (File.Exists(PathWithExtention)) texture.LoadImage(File.ReadAllBytes(PathWithExtention));
			return texture;
		}
	}
}
