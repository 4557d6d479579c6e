namespace LANNEZO.Core
{
	/// <summary>
	/// One API endpoint: its name, where it lives, and what is sent with it.
	/// </summary>
	public interface IVFCgi
	{
		string Name { get; }
		string Url { get; }
		string UrlWithParams { get; }
		VFJsonDictionary Params { get; }
		VFJsonDictionary GetParams { get; }
		IVFEncryptType EncryptType { get; }
		bool IsPost { get; }
		bool IsDummyJson { get; }
		string ApiName { get; }
	}

	/// <summary>
	/// A folder that files or endpoints are named under.
	/// </summary>
	public interface IVFDirectory
	{
		string GetPath(string name);
	}

	/// <summary>
	/// How a request body is encrypted. The game sends plain requests, so no scheme is set.
	/// </summary>
	public interface IVFEncryptType
	{
	}
}
