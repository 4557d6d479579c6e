/*
 * Maps each card image type to its own SingleTypeImageLoader, built with a server URL pattern and
 * a cache path pattern whose {0} is filled with the card id. It checks card ids and adds the
 * evolved prefix before passing the work to that loader, running its enumerator inside the
 * caller's coroutine. MEMORY_CHECK uses the same card_{0}.jpg paths as CARD_LARGE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardImageLoader
{
	private Dictionary<ImageLoader.CardImageType,SingleTypeImageLoader> loaders;
	
	public CardImageLoader()
	{
		loaders = new Dictionary<ImageLoader.CardImageType,SingleTypeImageLoader>();

        loaders.Add(ImageLoader.CardImageType.THUMB_SQUARE, new SingleTypeImageLoader(
            ImageLoader.CARD_IMAGE_SERVER_ROOT + SrcServer.Card + "thumb_square_{0}.png",
            ImageLoader.IMAGE_CACHE_ROOT + SrcServer.Card + "thumb_square_{0}.png", 0, 0));

		loaders.Add(ImageLoader.CardImageType.CARD_LARGE, new SingleTypeImageLoader(
			ImageLoader.CARD_IMAGE_SERVER_ROOT + SrcServer.Card + "card_{0}.jpg",
			ImageLoader.IMAGE_CACHE_ROOT + SrcServer.Card + "card_{0}.jpg", 0, 2));

		loaders.Add(ImageLoader.CardImageType.BUSTUP, new SingleTypeImageLoader(
			ImageLoader.CARD_IMAGE_SERVER_ROOT + SrcServer.Card + "bustup_{0}.png",
			ImageLoader.IMAGE_CACHE_ROOT + SrcServer.Card + "bustup_{0}.png", 0, 10));

        loaders.Add(ImageLoader.CardImageType.MEMORY_CHECK, new SingleTypeImageLoader(
            ImageLoader.CARD_IMAGE_SERVER_ROOT + SrcServer.Card + "card_{0}.jpg",
            ImageLoader.IMAGE_CACHE_ROOT + SrcServer.Card + "card_{0}.jpg", 0, 0));
	}

	/// <summary>
	/// Accepts only strings that parse as a non-zero int. "123" and "-5" pass, while "0", "abc", ""
	/// and null fail and are logged.
	/// </summary>
	bool IsValidCardId(string cardId)
	{
		bool ret = true;

		if(string.IsNullOrEmpty(cardId))
		{
			ret = false;
		}
		else
		{
			int idNum = 0;
			if(int.TryParse(cardId, out idNum))
			{
				if(idNum == 0)
				{
					ret = false;
				}
			}
			else
			{
				ret = false;
			}
		}

		if(!ret)
		{
			Debug.Log(string.Format("[ImageLoader] invalid cardId : {0}", cardId));
		}
		return ret;
	}

	public IEnumerator LoadImage(ImageLoader.CardImageType imageType, UITexture targetTexture, string cardId, bool evolved, System.Action<bool> completeCallback)
	{
		// An invalid id reports failure through the callback at once and yields nothing, so the
		// loader is never called.
		if(!IsValidCardId(cardId))
		{
			if(completeCallback != null)
				completeCallback(false);
			yield break;
		}
		string idString;
		if(evolved)
		{
			// An evolved card uses a different file name. For example, "123" with CARD_LARGE
			// becomes card_evolve_123.jpg.
			idString = string.Format("evolve_{0}", cardId);
		}
		else
		{
			idString = cardId;
		}
		
		// The indexer throws for a type that has no loader registered in the constructor.
		var loader = loaders[imageType];
		var iter = loader.LoadTexture(targetTexture, idString, completeCallback);
		// Passes each step of the inner enumerator through, so the caller's coroutine waits on the
		// same values the loader yields.
		while(iter.MoveNext())
		{
			yield return iter.Current;
		}
	}
	
	public IEnumerator LoadImage(ImageLoader.CardImageType imageType, MeshRenderer targetTexture, string cardId, bool evolved, System.Action<bool> completeCallback)
	{
		if(!IsValidCardId(cardId))
		{
			if(completeCallback != null)
				completeCallback(false);
			yield break;
		}
		string idString;
		if(evolved)
		{
			idString = string.Format("evolve_{0}", cardId);
		}
		else
		{
			idString = cardId;
		}
		
		var loader = loaders[imageType];
		var iter = loader.LoadTexture(targetTexture, idString, completeCallback);
		while(iter.MoveNext())
		{
			yield return iter.Current;
		}
	}

	/// <summary>
	/// Variant that hands the Texture2D to the caller instead of applying it to a target, and gives
	/// null for an invalid id.
	/// </summary>
	public IEnumerator LoadImage(ImageLoader.CardImageType imageType, string cardId, bool evolved, System.Action<Texture2D> completeCallback)
	{
		if(!IsValidCardId(cardId))
		{
			if(completeCallback != null)
				completeCallback(null);
			yield break;
		}
		string idString;
		if(evolved)
		{
			idString = string.Format("evolve_{0}", cardId);
		}
		else
		{
			idString = cardId;
		}
		
		var loader = loaders[imageType];
		var iter = loader.LoadTexture(idString, completeCallback);
		while(iter.MoveNext())
		{
			yield return iter.Current;
		}
	}

	/// <summary>
	/// Ids are passed through without validation and without the evolved prefix, so only base card
	/// images are queued here.
	/// </summary>
	public void AddDownloadList(ImagePreDownloader downloader ,ImageLoader.CardImageType imageType, List<string> cardIdList) //登録のみ
	{
		var loader = loaders[imageType];
		foreach(var cardId in cardIdList)
		{
			loader.AddDownloadList(downloader, cardId.ToString());
		}
	}

    /// <summary>
    /// Each entry picks its own loader by cardType, so one list can queue several image types. A
    /// null list is ignored.
    /// </summary>
    public void AddMultiDownloadList(ImagePreDownloader downloader, List<ImageLoader.ImageDownloadeList> cardIdList)
    {
        if (cardIdList == null)
            return;

        for (int i = 0; i < cardIdList.Count; i++)
        {
            var loader = loaders[cardIdList[i].cardType];
            loader.AddDownloadList(downloader, cardIdList[i].cardId.ToString());
        }
    }

	public void ClearTextureCacheAll(ImageLoader.CardImageType imageType)
	{
		var loader = loaders[imageType];
		loader.ClearTextureCacheAll();
	}
}
