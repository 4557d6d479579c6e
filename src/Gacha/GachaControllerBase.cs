/*
 * Shows or hides the gacha type carousel according to gachaTypeObjectList, reusing carousel
 * objects kept on the shared GachaUnit. Its virtual hooks do nothing here, apart from
 * GetInitGachaId, which returns 0, and subclasses override them. The two judgement helpers compare
 * costs and card counts for callers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Gacha;
using LANNEZO.Core;

namespace Gacha
{
	public class GachaControllerBase : MonoBehaviour
	{
		protected GameObject commonPopupInstance;

		//パネルの資材
		//ガチャのリスト
		[SerializeField]
		private UIGrid carouselGrid;

		[SerializeField]
		private GameObject showObjectPrefab;

		[SerializeField]
		private GameObject carouselPrefab;

		[SerializeField]
		private GameObject gachaTypePanel; //ガチャの種類一覧が入っているパネル

		[SerializeField]
		private GameObject gachaTypeNothingMessage; //ガチャの種類が一つもない場合のメッセージ

		public List<GachaList> gachaTypeObjectList = new List<GachaList>();

		/// <summary>
		/// With an empty list it hides the type panel, shows the empty message and returns without
		/// touching the carousel.
		/// </summary>
		public virtual void Init()
		{
			//ガチャ種類の数を増やす
			int nextTypeMax = 0;
			nextTypeMax = gachaTypeObjectList.Count;
			if (nextTypeMax == 0)
			{
				gachaTypePanel.SetActive(false);
				gachaTypeNothingMessage.SetActive(true);
				return;
			}

			gachaTypePanel.SetActive(true);
			gachaTypeNothingMessage.SetActive(false);

			int nowTypeMax = GachaUnit.gachaUnit.carouselList.Count;
			// Adds carousels only for the shortfall: with 2 existing and 4 needed it adds 2, and
			// with 5 existing and 3 needed it adds none.
			for (int i = nowTypeMax; i < nextTypeMax; i++)
			{
				GameObject carousel = NGUITools.AddChild(carouselGrid.gameObject, carouselPrefab);
				GachaUnit.gachaUnit.carouselList.Add(carousel.GetComponent<UISprite>());
			}

			//今のガチャ数分を非表示
			for (int i = 0; i < nowTypeMax; i++)
			{
				// Hides every item that existed before, then the next loop shows the first
				// nextTypeMax, so with 5 items and 3 types, items 3 and 4 stay hidden.
				GachaUnit.gachaUnit.carouselList[i].gameObject.SetActive(false);
			}

			for (int i = 0; i < nextTypeMax; i++)
			{
				GachaUnit.gachaUnit.carouselList[i].gameObject.SetActive(true);
			}

			//ガチャ種類に応じて表示順を並び替え
			carouselGrid.Reposition();
		}

		/// <summary>
		/// The base implementation ignores gachaId and returns 0.
		/// </summary>
		public virtual int GetInitGachaId(int gachaId)
		{
			return 0;
		}

		public virtual void SetResponseData(GachaTopDto resData)
		{
		}

		/// <summary>
		/// 詳細を表示するブロック
		/// </summary>
		public virtual void ShowGachaDetails()
		{
		}

		/// <summary>
		/// ガチャを引く
		/// </summary>
		public virtual void OnGachaPlay(int index, int playPattern, ChoiceCardList choiceCard = null)
		{
		}

		/// <summary>
		/// ガチャを引く
		/// </summary>
		public virtual void OnGachaPlayAgain(GachaList playPatternData, GachaCategory gachaType, ChoiceCardList choiceCard = null)
		{
		}

		/// <summary>
		/// 確認画面を表示する
		/// </summary>
		public virtual void ShowConfirmPopup(string message)
		{
		}

		public virtual void OnConfirmPositive()
		{   
		}

		// 石判定
		public bool IsJudgementNeedCost(int needCost, int userCost) {
			// Returns true when the cost does not exceed what the user holds, so equal values
			// pass.
			if (needCost > userCost){
				return false;
			}
			return true;
		}

		// カードの最大枚数判定
		public bool IsJudgementCardCount(int currentCard, int maxCard, int playCount) {
			// Fails only when the total exceeds the maximum: 95 owned plus 5 drawn passes against
			// 100, while 95 plus 10 fails.
			int gachaCardCount = currentCard + playCount;

			if (gachaCardCount > maxCard){
				// 最大数を超えていた
				return false;
			}
			return true;
		}
	}
}
