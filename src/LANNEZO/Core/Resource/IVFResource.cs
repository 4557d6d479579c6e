using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>A folder of local files: GetPath gives a file's full local path, GetUrl where it is downloaded from.</summary>
	public interface IVFLocalDirectory : IVFDirectory
	{
		/// <summary>The folder's path relative to its local root.</summary>
		string Name { get; }

		string GetUrl(string name);
	}

	/// <summary>An asset bundle file; its assets are addressed through it as a directory.</summary>
	public interface IVFAssetBundle : IVFLocalDirectory
	{
		/// <summary>The bundle file's local path (the bundle manager's key).</summary>
		string Path { get; }

		/// <summary>The bundle file as a URL for WWW.</summary>
		string WWWPath { get; }
	}

	/// <summary>A file of the game: a prefab, an atlas, a texture, a database.</summary>
	public interface IVFResource
	{
		/// <summary>The file name without extension (an asset's name in a bundle or in Resources).</summary>
		string FileName { get; }

		/// <summary>The directory path plus FileName: the Resources.Load path and the resource's key.</summary>
		string Path { get; }

		/// <summary>The full local path of the file, extension included.</summary>
		string PathWithExtention { get; }

		/// <summary>Where the file is downloaded from.</summary>
		string Url { get; }

		bool IsAssetBundle { get; }
		IVFAssetBundle AssetBundle { get; }
	}

	/// <summary>An NGUI atlas resource.</summary>
	public interface IVFResourceAtlas : IVFResource
	{
		IVFSprite GetSprite(string name);
	}

	/// <summary>A sprite of an atlas.</summary>
	public interface IVFSprite
	{
		IVFResourceAtlas Atlas { get; }
		string Name { get; }
	}

	/// <summary>A texture file.</summary>
	public interface IVFTexture : IVFResource
	{
		Texture2D Load();
	}

	public interface IVFResourceSE
	{
		string Name { get; }
		void Play();
	}

	public interface IVFResourceBGM
	{
		string Name { get; }
		void Play();
	}

	public interface IVFResourceFont
	{
		string Name { get; }
		UIFont GetUIFont();
	}
}
