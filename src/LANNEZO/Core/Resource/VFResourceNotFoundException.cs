namespace LANNEZO.Core
{
	/// <summary>A resource (an asset bundle) that could not be loaded.</summary>
	public class VFResourceNotFoundException : AbstractVFException
	{
		public VFResourceNotFoundException(IVFAssetBundle assetBundle)
		{
			AssetBundle = assetBundle;
			VFDebug.LogError("ResourceNotFound : ", assetBundle.Path);
		}

		public IVFAssetBundle AssetBundle { get; private set; }
	}
}
