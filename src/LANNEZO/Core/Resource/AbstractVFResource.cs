namespace LANNEZO.Core
{
	/// <summary>
	/// A file named by Name (with extension) in the directory LocalDir. A LocalDir that is an asset
	/// bundle makes it an asset of that bundle.
	/// </summary>
	public abstract class AbstractVFResource : IVFResource
	{
		protected abstract string Name { get; }
		protected abstract IVFLocalDirectory LocalDir { get; }

		/// <summary>The server directory to download from; null: LocalDir's own server folder.</summary>
		protected virtual IVFDirectory ServerDir { get { return null; } }

		public string FileName { get { return System.IO.Path.GetFileNameWithoutExtension(Name); } }
		public string Path { get { return LocalDir.Name + FileName; } }
		public string PathWithExtention { get { return LocalDir.GetPath(Name); } }
		public string Url { get { return ServerDir != null ? ServerDir.GetPath(Name) : LocalDir.GetUrl(Name); } }
		public bool IsAssetBundle { get { return LocalDir is IVFAssetBundle; } }
		public IVFAssetBundle AssetBundle { get { return LocalDir as IVFAssetBundle; } }
	}

	/// <summary>An atlas resource; its sprites are made with GetSprite or as VFSprite subclasses.</summary>
	public abstract class AbstractVFResourceAtlas : AbstractVFResource, IVFResourceAtlas
	{
		public IVFSprite GetSprite(string name)
		{
			return new VFSprite(this, name);
		}
	}

	/// <summary>An atlas in an asset bundle, given by name.</summary>
	public class VFAtlas : AbstractVFResourceAtlas
	{
		readonly string _Name;
		readonly IVFAssetBundle _AssetBundle;
		readonly IVFDirectory _ServerDir;

		public VFAtlas(string name, IVFAssetBundle assetBundle, IVFDirectory serverDir = null)
		{
			_Name = name;
			_AssetBundle = assetBundle;
			_ServerDir = serverDir;
		}

		protected override string Name { get { return _Name; } }
		protected override IVFLocalDirectory LocalDir { get { return _AssetBundle; } }
		protected override IVFDirectory ServerDir { get { return _ServerDir; } }
	}

	public class VFSprite : IVFSprite
	{
		public VFSprite(IVFResourceAtlas atlas, string name)
		{
			Atlas = atlas;
			Name = name;
		}

		public IVFResourceAtlas Atlas { get; private set; }
		public string Name { get; private set; }
	}
}
