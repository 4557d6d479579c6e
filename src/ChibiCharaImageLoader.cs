/*
 * Keeps one SingleTypeImageLoader for each chibi character image type, NORMAL and HAPPY, each with
 * its own server URL and cache path pattern filled with the character id. Unlike the card loader,
 * it passes ids through unchecked and has no evolved variant.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChibiCharaImageLoader
{
	private Dictionary<ImageLoader.ChibiCharaImageType,SingleTypeImageLoader> loaders;
	
	public ChibiCharaImageLoader()
	{
		loaders = new Dictionary<ImageLoader.ChibiCharaImageType,SingleTypeImageLoader>();

		loaders.Add(ImageLoader.ChibiCharaImageType.NORMAL, new SingleTypeImageLoader(
			ImageLoader.IMAGE_SERVER_ROOT + SrcServer.CharaSD + "chibi_normal_{0}.png",
			ImageLoader.IMAGE_CACHE_ROOT + SrcServer.CharaSD + "chibi_normal_{0}.png", 0, 0));

		loaders.Add(ImageLoader.ChibiCharaImageType.HAPPY, new SingleTypeImageLoader(
			ImageLoader.IMAGE_SERVER_ROOT + SrcServer.CharaSD + "chibi_happy_{0}.png",
			ImageLoader.IMAGE_CACHE_ROOT + SrcServer.CharaSD + "chibi_happy_{0}.png", 0, 0));
	}
	
	public IEnumerator LoadImage(ImageLoader.ChibiCharaImageType imageType, UITexture targetTexture, string chibiCharaId, System.Action<bool> completeCallback)
	{
		var loader = loaders[imageType];
		// Passes the inner loader's yields through so that the caller's coroutine drives the load.
		var iter = loader.LoadTexture(targetTexture, chibiCharaId, completeCallback);
		while(iter.MoveNext())
		{
			yield return iter.Current;
		}
	}
	
	public void AddDownloadList(ImagePreDownloader downloader ,ImageLoader.ChibiCharaImageType imageType, List<object> cardIdList) //登録のみ
	{
		var loader = loaders[imageType];
		foreach(var cardId in cardIdList)
		{
			// Each element is converted with ToString, so numeric ids and string ids both produce
			// the file name.
			loader.AddDownloadList(downloader, cardId.ToString());
		}
	}
	
	public void ClearTextureCacheAll(ImageLoader.ChibiCharaImageType imageType)
	{
		var loader = loaders[imageType];
		loader.ClearTextureCacheAll();
	}
}
