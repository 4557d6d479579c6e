namespace LANNEZO.Core
{
	// Scratch until branch builder is merged (it writes IVFResource in this file): only what VFDownloadDao reads.
	public interface IVFResource
	{
		string PathWithExtention { get; }
		string Url { get; }
	}
}
