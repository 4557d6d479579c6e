/*
 * Builds the event deck edit screen: the heroine's image, attribute values and background, one
 * deck page per event deck in a centered scroll grid, a pager dot per deck, and the back, auto
 * edit and arrow buttons. Initialize stores the instance in the static deckEditUnit field, which
 * card slots read to reach the shared card detail unit. deckIndex tracks the centered deck; the
 * arrows and StartSideSlide wrap it around, the center callback updates it, and the pager and
 * total power label follow it. Auto edit either hands the deck to the auto edit popup when it
 * already has members or asks the server to fill it directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace EventDeckEdit
{
	public class EventDeckEditUnit : MonoBehaviour 
	{
		#region 定数

		private const string PAGER_ON = "object_card_indicator_on";
		private const string PAGER_OFF = "object_card_indicator_off";
		/// <summary>
		/// Number of slots checked per deck when choosing between the popup and a direct auto edit;
		/// each card_list must hold at least this many entries.
		/// </summary>
		private const int MAX_DECK_CARD_COUNT = 4;
		private const string HEROINE_BACKGROUND_PASSION = "object_event_heroine_base_passion";
		private const string HEROINE_BACKGROUND_COOL = "object_event_heroine_base_cool";
		private const string HEROINE_BACKGROUND_PURE = "object_event_heroine_base_pure";

		#endregion

		#region serializeField

		[Header("Labels")]
		[SerializeField] private UILabel heroinePassionLabel;
		[SerializeField] private UILabel heroineCoolLabel;
		[SerializeField] private UILabel heroinePureLabel;
		[SerializeField] private UILabel totalPowerLabel;

		[Header("Grid")]
		[SerializeField] private UIGrid pagerGrid;
		[SerializeField] private UIGrid deckGrid;
		[SerializeField, Header("ScrollView")] private UIScrollView deckView;

		[Header("Buttons")]
		[SerializeField] private UIButton autoButton;
		[SerializeField] private UIButton leftArrow;
		[SerializeField] private UIButton rightArrow;
		[SerializeField] private UIButton backButton;

		[Header("Texture")]
		[SerializeField] private UITexture heroineIcon;

		[Header("Prefab")]
		[SerializeField] private GameObject deckPrefab;
		[SerializeField] private GameObject autoDeckEditPopup;

		[SerializeField, Header("Sprite")] private UISprite pager;
		[SerializeField] private UISprite heroineBack;

		#endregion

		#region 変数

		/// <summary>
		/// Static pointer to the live screen; each Initialize overwrites it with the latest
		/// instance.
		/// </summary>
		internal static EventDeckEditUnit deckEditUnit;
		public Action OnClose;
		public EventDeckListDto deckList;
		/// <summary>
		/// Position of the centered deck in deckList.deck_list; it also indexes pagerList and the
		/// deck grid's children.
		/// </summary>
		private int deckIndex = 0;
		private int defaultIndex = 0;
		private IList<UISprite> pagerList = new List<UISprite>();
		/// <summary>
		/// デッキカードの詳細情報
		/// </summary>
		public CardDetail.CardDetailUnit cardDetailUnit;
		private UICenterOnChild uiCenter;
		private bool isDisplayAutoEditPopup = false;
		private bool isTutorialDisplay = false;

		#endregion

		public void Initialize( EventDeckListDto deckList, Action callBack = null )
		{
			EventDeckEditUnit.deckEditUnit = this;
			this.deckList = deckList;
			this.OnClose = callBack;
			this.deckIndex = 0;
			this.isDisplayAutoEditPopup = false;
			// Requested before the deck pages are built, because their card slots read
			// cardDetailUnit.
			CreateCardDetail();

			// ヒロイン画像の設定
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage( SrcServer.Player + deckList.heroine_thumbnail_file_name,
				(Texture2D texture) =>
				{
					heroineIcon.mainTexture = texture;
				},
				 ImageLoader.SaveDirectoryType.PERSISTENT );

			heroinePassionLabel.text = deckList.passion.ToString();
			heroineCoolLabel.text = deckList.cool.ToString();
			heroinePureLabel.text = deckList.pure.ToString();

			// Any other heroine type leaves the background sprite unchanged.
			switch ( deckList.heroine_type )
			{
				case Attribute.passion:
					heroineBack.spriteName = HEROINE_BACKGROUND_PASSION;
					break;
				case Attribute.cool:
					heroineBack.spriteName = HEROINE_BACKGROUND_COOL;
					break;
				case Attribute.pure:
					heroineBack.spriteName = HEROINE_BACKGROUND_PURE;
					break;
			}

			if ( deckList.deck_list == null || deckList.deck_list.Count <= 0 )
			{
				// With no decks, a single placeholder page is built from a null deck. A missing list
				// is kept as an empty one, which the pager, arrows and auto edit read.
				deckList.deck_list = new List<EventDeckDto>();
				var prefab = NGUITools.AddChild( deckGrid.gameObject, deckPrefab );
				var uidragScrollView = prefab.GetComponentInChildren<UIDragScrollView>();
				uidragScrollView.scrollView = deckView;
				var deckController = prefab.GetComponent<EventDeckViewController>();
				deckController.Initialize( null );

			} else
			{
				// deckの数分生成して初期化
				for ( int i = 0; i < deckList.deck_list.Count; i++ )
				{
					var prefab = NGUITools.AddChild( deckGrid.gameObject, deckPrefab );
					var uidragScrollView = prefab.GetComponentInChildren<UIDragScrollView>();
					uidragScrollView.scrollView = deckView;
					var deckController = prefab.GetComponent<EventDeckViewController>();
					deckController.index = i;
					// Lets a page update the shared total power label after one of its members
					// changes.
					deckController.UpdateTotalPower = ( int totalPower ) =>
					{
						totalPowerLabel.text = totalPower.ToString();
					};
					deckController.Initialize( deckList.deck_list[i] );
					// The deck whose type matches the session's display type becomes the first
					// centered page. If several match, the last wins; if none match, deckIndex
					// stays 0.
					if ( deckList.deck_list[i].deck_type == SessionManager.EventDeckList.display_deck_type )
					{
						deckIndex = i;
					}
				}
			}

			// ぽちぽちを設定
			pagerList.Add( pager );
			// The template dot serves deck 0 and one copy is added per further deck, so 3 decks
			// give 3 dots; with no decks only the template remains.
			for ( int i = 1; i < deckList.deck_list.Count; i++ )
			{
				GameObject obj = NGUITools.AddChild( pagerGrid.gameObject, pager.gameObject );
				pagerList.Add( obj.GetComponent<UISprite>() );
				pagerList[i].spriteName = PAGER_OFF;
			}

			// グリッドの変更を通知する
			uiCenter = deckGrid.gameObject.GetComponent<UICenterOnChild>();

			// Captured by the handler below so that only the first center notice jumps to the
			// chosen starting deck instead of reading the centered page.
			bool isInitDisplay = false;
			// 現在のデッキがセンターの時に通知されるデリゲートの設定
			uiCenter.onCenter += ( GameObject obj ) =>
			{
				var deckController = obj.GetComponent<EventDeckViewController>();

				if ( !isInitDisplay )
				{
					isInitDisplay = true;
					// 初回通知時には明示的に所持しているデッキをセンターする
					uiCenter.CenterOn( deckGrid.GetChildList()[deckIndex] );
				} else
				{
					// Later notices take the index of whichever page ended up centered, whether by
					// drag or by CenterOn.
					deckIndex = deckController.index;
				}
				// With an empty deck list only the placeholder page exists, so there is no total
				// power to show.
				if ( deckList.deck_list.Count > 0 )
				{
					totalPowerLabel.text = deckList.deck_list[deckIndex].total_power.ToString();
				}
				UpdatePager();
			};

			// 戻るボタンの設定
			EventDelegate.Add( backButton.onClick, () =>
			 {
				 if ( this.OnClose != null )
				 {
					 this.OnClose();
				 }
				 // OnClose runs before the screen destroys itself.
				 Destroy( this.gameObject );
			 } );

			// オート編集ボタンの設定
			EventDelegate.Add( autoButton.onClick, () =>
			{
				if ( deckList.deck_list == null || deckList.deck_list.Count <= 0 )
				{
					SessionManager.EventMemberChangeRequestParam.event_deck_id = 0;
					// With no decks there is no team to fill.
					return;
				} else
				{
					SessionManager.EventMemberChangeRequestParam.event_deck_id = deckList.deck_list[deckIndex].event_deck_id;
				}
				var popup = autoDeckEditPopup.GetComponent<AutoDeckEditPopupController>();
				autoDeckEditPopup.SetActive( false );
				this.isDisplayAutoEditPopup = false;
				// The popup path is taken when any of the first four slots holds a card; a deck
				// with only slot 2 filled still goes through the popup.
				for ( int i = 0; i < MAX_DECK_CARD_COUNT; i++ )
				{
					if ( this.deckList.deck_list[deckIndex].card_list[i] != null && this.deckList.deck_list[deckIndex].card_list[i].u_card_collect_id != 0 )
					{
						this.isDisplayAutoEditPopup = true;
					}
				}
				if ( this.isDisplayAutoEditPopup )
				{
					popup.Initialize( deck =>
					{
						UpdateAutoEditPopup(deck);
					}, deckList.deck_list[deckIndex].deck_type );
				} else
				{
					Action onChange = null;
					// Session deck lists are indexed by deck type minus one, so a deck type of 1
					// maps to index 0.
					foreach ( var card in SessionManager.EventDeckList.event_deck_list[(int)deckList.deck_list[deckIndex].deck_type - 1].card_list )
					{
						if ( card == null )
						{
							continue;
						}
						int collectId = card.u_card_collect_id;
						// Cards of this deck that are marked in select_card_list are queued for
						// removal, and the removals run only after the server response arrives.
						if ( SessionManager.EventDeckList.select_card_list.Contains( collectId ) )
						{
							onChange += () =>
							{
								SessionManager.EventDeckList.select_card_list.Remove( collectId );
							};
						}
					}

					SessionManager.EventMemberChangeRequestParam.deck_type = (int)deckList.deck_list[deckIndex].deck_type;
					new EventAutoDeckEditDao( ( EventDeckListDto deck ) =>
					 {
						 // The response carries the single edited deck at position 0; it replaces
						 // both the session copy and this screen's card list before the page
						 // redraws.
						 SessionManager.EventDeckList.event_deck_list[(int)deck.deck_list[0].deck_type - 1] = deck.deck_list[0];
						 deckList.deck_list[deckIndex].card_list = deck.deck_list[0].card_list;
						 this.UpdateAutoEditPopup(deck.deck_list[0]);
						 if(onChange != null)
						 {
							 onChange();
						 }
					 } ).Execute();
				}
			} );

			// 右矢印ボタンの設定
			EventDelegate.Add( rightArrow.onClick, () =>
			 {
				 // Right wraps from the last deck to the first: with 3 decks, index 2 goes to 0.
				 // An empty list also lands on 0.
				 if ( deckIndex < deckList.deck_list.Count - 1 )
				 {
					 deckIndex++;
				 } else
				 {
					 // 一番右のデッキでタップしたら先頭に戻る
					 deckIndex = 0;
				 }
				 uiCenter.CenterOn( deckGrid.GetChildList()[deckIndex] );
			 } );

			// 左矢印ボタンの設定
			EventDelegate.Add( leftArrow.onClick, () =>
			 {
				 if ( deckIndex > 0 )
				 {
					 deckIndex--;
				 } else
				 {
					 // 先頭のデッキでタップしたら一番右に移動する
					 deckIndex = Mathf.Max( deckList.deck_list.Count - 1, 0 );
				 }
				 uiCenter.CenterOn( deckGrid.GetChildList()[deckIndex] );
			 } );
		}

		/// <summary>
		/// オート編集ポップアップの更新処理
		/// </summary>
		/// <param name="deck"></param>
		private void UpdateAutoEditPopup( EventDeckDto deck )
		{
			// Sets the total power from the given deck and rebuilds only the page whose index
			// matches the centered deck.
			this.isDisplayAutoEditPopup = false;
			this.totalPowerLabel.text = deck.total_power.ToString();
			foreach(var deckView in this.deckGrid.GetComponentsInChildren<EventDeckViewController>())
			{
				if(deckView.index == this.deckIndex)
				{
					deckView.Initialize(deck);
				}
			}
		}

		/// <summary>
		/// 現在のデッキに応じてポチポチの紫を更新する
		/// </summary>
		private void UpdatePager()
		{
			// Only the dot at deckIndex is lit; with an empty deck list no dot is changed.
			for ( int i = 0; i < deckList.deck_list.Count; i++ )
			{
				if ( i == deckIndex )
				{
					// 対象のデッキのポチポチを紫にする
					pagerList[i].spriteName = PAGER_ON;
					continue;
				}
				// それ以外を白にする
				pagerList[i].spriteName = PAGER_OFF;
			}
		}

		/// <summary>
		/// デッキカードの詳細情報を生成する
		/// </summary>
		private void CreateCardDetail()
		{
			// The unit is stored and initialized in the builder's callback and created under this
			// screen's object.
			var builder = new VFPrefabBuilder( obj =>
			{
				cardDetailUnit = obj.GetComponent<CardDetail.CardDetailUnit>();
				cardDetailUnit.InitUnit();
			});
			builder.Name = "CardDetailUnit";
			builder.Prefab = new CardDetailUnitPrefab();

			builder.Create( this.gameObject, null );
		}

		/// <summary>
		/// 画面左右のデッキ選択
		/// </summary>
		/// <param name="step"></param>
		public void StartSideSlide(int step)
		{
			// The step is added, then the index wraps: with 4 decks, 0 minus 1 goes to 3 and 3
			// plus 1 goes to 0. Larger steps past either end also land on the last deck or on 0
			// rather than wrapping by modulo.
			this.deckIndex += step;

			// デッキが0つ以下(本来ありえない)だったら一番後ろのデッキにセンターにする
			if (this.deckIndex < 0)
			{
				this.deckIndex = Mathf.Max(this.deckList.deck_list.Count - 1, 0);
			}
			// デッキが枚数を超えたら0番目のデッキにセンターにする
			else if (this.deckIndex >= this.deckList.deck_list.Count)
			{
				this.deckIndex = 0;
			}
			this.uiCenter.CenterOn(this.deckGrid.GetChildList()[this.deckIndex]);
		}
	}
}
