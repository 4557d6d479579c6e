namespace LANNEZO.Core
{
	/// <summary>A directory that names files: GetPath gives a file's full path or URL.</summary>
	public interface IVFDirectory
	{
		string GetPath(string name);
	}
}
