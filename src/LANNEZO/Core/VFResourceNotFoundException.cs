/*
 * Raised for a missing asset bundle: the constructor keeps the bundle and logs an error naming its
 * path, or that it is null.
 */
namespace LANNEZO.Core
{
	//==============================
	//　ResourceNotFoundException
	//==============================
	public class VFResourceNotFoundException : AbstractVFException
	{
		public VFResourceNotFoundException(IVFAssetBundle assetBundle)
		{
			AssetBundle = assetBundle;
			VFDebug.LogError("ResourceNotFound : ", assetBundle == null ? "AssetBundle is null." : assetBundle.Path);
		}

		public IVFAssetBundle AssetBundle { get; set; }
	}
}
