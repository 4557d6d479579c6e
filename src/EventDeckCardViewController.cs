/*
 * Shows one card slot of an event deck: its three attribute values, level, experience gauge,
 * attribute frame and thumbnail, or a blank slot when no card is set. Initialize stores the card,
 * deck id and slot position, then redraws through SetCardData. A tap writes the slot into the
 * shared member change request and opens the member change list once the owned card list arrives.
 * A long tap fetches card details and shows them in the detail unit owned by the deck edit screen.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using DeckUnitCardDetail = CardDetail.CardDetailUnit;

public class EventDeckCardViewController : MonoBehaviour
{
	#region 定数

	/// <summary>
	/// 無属性の枠画像名
	/// </summary>
	private const string NONE_BG = "object_card_nomember";

	/// <summary>
	/// パッションの枠画像
	/// </summary>
	private const string PASSION_BG = "object_card_frame_member_passion";

	/// <summary>
	/// クールの枠画像
	/// </summary>
	private const string COOL_BG = "object_card_frame_member_cool";

	/// <summary>
	/// ピュアの枠画像
	/// </summary>
	private const string PURE_BG = "object_card_frame_member_pure";

	#endregion

	#region serializeField

	[Header( "カードサムネ" )]
	[SerializeField]
	private UITexture thumbnail;
	[Header( "カードのタップコントローラ")]
	[SerializeField]
	private LongTapButton cardTapController;
	[SerializeField, Header("パッションラベル")]
	private UILabel passionLabel;
	[Header( "クールラベル" )]
	[SerializeField]
	private UILabel coolLabel;
	[Header( "ピュアラベル")]
	[SerializeField]
	private UILabel pureLabel;
	[Header( "経験値ゲージ")]
	[SerializeField]
	private UISprite expBar;
	[SerializeField, Header("カード枠背景")]
	private UISprite frame;
	[Header( "レベルのラベル" )]
	[SerializeField]
	private UILabel levelLabel;
	[SerializeField, Header("レベル画像")]
	private GameObject levelSprite;

	#endregion serializeField

	#region variable

	/// <summary>
	/// メンバーを変更したときに実行するアクション
	/// </summary>
	public Action<EventDeckDto> OnChangeMember;
	private DeckCardDto cardData;
	private DeckUnitCardDetail cardDetailUnit;
	private bool isEventSet;
	private bool isLongTapSet;
	private int index;
	private int deckId;

	#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize(DeckCardDto card, int deckId, int index)
	{
		// The detail unit comes from the deck edit screen's static instance and is shared by every
		// slot, so that screen must be initialized before any slot is.
		cardDetailUnit = EventDeckEdit.EventDeckEditUnit.deckEditUnit.cardDetailUnit;

		cardDetailUnit.InitUnit();
		this.index = index;
		this.deckId = deckId;
		cardData = card;
		SetCardData();

		// The guard keeps repeated Initialize calls, such as the refresh after a detail change,
		// from stacking more tap handlers on the same button.
		if ( !isEventSet )
		{
			cardTapController.OnTap += () =>{
				// メンバーが居なかったらパラメータに0を入れる
				if (cardData == null || cardData.u_card_collect_id == 0)
				{
					SessionManager.EventMemberChangeRequestParam.prev_card_collect_id = 0;
				}
				else
				{
					SessionManager.EventMemberChangeRequestParam.prev_card_collect_id = cardData.u_card_collect_id;
				}
				SessionManager.EventMemberChangeRequestParam.event_deck_id = deckId;
				// The offset sent is one-based: slot index 0 goes out as 1 and slot index 3 as 4.
				SessionManager.EventMemberChangeRequestParam.edit_offset = index+1;

				// カード一覧表示
				EventMemberChangeUnit memberChangeController = null;

				VFPrefabBuilder builder = new VFPrefabBuilder(null);
				builder.Prefab = new EventMemberChangeUnitPrefab();
				builder.Name = builder.Prefab.FileName;
				// The DAO callback below uses the controller assigned here, so the prefab must be
				// created before the card list response is handled.
				builder.Create(obj =>
				{
					memberChangeController = obj.GetComponent<EventMemberChangeUnit>();
					// Forwards the changed deck to this slot's OnChangeMember, which the deck page
					// sets so the page rebuilds and reports the new total power.
					memberChangeController.OnChangeMember += OnChangeMember;
				});

				new EventDeckEditCardListDao( (OwnCardListDto cardList) => {
					memberChangeController.Initialize( cardList, cardData );
					memberChangeController.SlideIn();
				}).Execute();
			};
			isEventSet = true;
		}
	}

	/// <summary>
	/// カード情報をセット
	/// </summary>
	private void SetCardData()
	{
		// カード設定
		if (cardData == null || cardData.u_card_collect_id == 0)
		{
			RemoveCardData();
			return;
		}

		// ラベル設定
		passionLabel.text = cardData.passion.ToString();
		coolLabel.text = cardData.cool.ToString();
		pureLabel.text = cardData.pure.ToString();
		levelLabel.text = cardData.level + "/" + cardData.max_level;
		levelSprite.SetActive(true);
		expBar.parent.gameObject.SetActive(true);
		// Fill ratio of current to needed experience: 30 of 120 gives 0.25. A need_exp of 0 gives
		// infinity or NaN from the float division rather than an exception.
		expBar.fillAmount = (float)cardData.current_exp / (float)cardData.need_exp;

		// 枠の設定
		switch ((Attribute)cardData.m_card_type_id)
		{
			case Attribute.passion:
				frame.spriteName = PASSION_BG;
				break;
			case Attribute.cool:
				frame.spriteName = COOL_BG;
				break;
			case Attribute.pure:
				frame.spriteName = PURE_BG;
				break;
			default:
				frame.spriteName = NONE_BG;
				break;
		}

		// Added once, like OnTap. The handler reads the cardData field, so it follows data from
		// later Initialize calls, and does nothing once the slot is empty.
		if ( !isLongTapSet )
		{
			cardTapController.OnLongTap += () =>
			{
				if ( cardData == null || cardData.u_card_collect_id == 0 )
				{
					return;
				}
				SessionManager.CardDetail.u_card_collect_id = cardData.u_card_collect_id;

				// ロングタップで詳細を開く
				new CardDetailDao( (CardDetailDto cardDetail) =>
				{
					cardDetailUnit.OnExclusion();
					cardDetailUnit.Show( cardDetail, DeckUnitCardDetail.ViewType.NORMAL, null );
					// When flags change in the detail view, the deck list is fetched again and
					// this slot redraws from the card at its deck id and position.
					cardDetailUnit.OnChangeFlags = () =>
					{
						new EventDeckEditTopDao( (EventDeckListDto deckList) =>
						{
							foreach(var deck in deckList.deck_list)
							{
								if(deck.event_deck_id == deckId)
								{
									// Re-entering Initialize passes the existing guards, so no tap
									// or long tap handler is added twice.
									this.Initialize(deck.card_list[index], deckId, index);
								}
							}
						}).Execute();
					};
				}).Execute();
			};
			isLongTapSet = true;
		}

		// カードサムネの設定
		SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(
			 ImageLoader.CardImageType.THUMB_SQUARE, cardData.m_card_id, cardData.evolve_illust_flag, texture =>
			  {
				  // MarkAsChanged makes NGUI redraw the widget with the loaded texture.
				  thumbnail.mainTexture = texture;
				  thumbnail.MarkAsChanged();
			  } );
	}

	/// <summary>
	/// カードデータを削除する
	/// </summary>
	private void RemoveCardData()
	{
		// Resets the slot to its empty look: blank labels, hidden gauge and level image, no
		// thumbnail. Handlers stay attached; the tap then sends 0 as the card to remove.
		passionLabel.text = string.Empty;
		coolLabel.text = string.Empty;
		pureLabel.text = string.Empty;
		pureLabel.text = string.Empty;
		levelLabel.text = string.Empty;
		expBar.parent.gameObject.SetActive(false);
		levelSprite.SetActive(false);
		this.gameObject.GetComponent<UISprite>().spriteName = NONE_BG;
		thumbnail.mainTexture = null;
		// The empty slot stays visible so it can still be tapped to add a member.
		this.gameObject.SetActive(true);
	}
}
