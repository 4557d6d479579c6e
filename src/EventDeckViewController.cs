/*
 * Draws one event deck page: an attribute background, the skill badge, a skill check button and
 * four card slots. Initialize with a deck rebuilds the slots from its card list and wires each
 * slot so a member change redraws this page and reports the new total power. A null deck falls
 * back to SetNoDeckData, which shows four empty slots. The skill button asks the server for the
 * deck's skills and shows either a no-skill notice or the skill popup.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベントでのデッキユニットの表示管理
/// </summary>
public class EventDeckViewController : MonoBehaviour 
{
	#region 定数

	private const string DECK_BACKGROUND_PASSION = "object_event_deck_base_large_passion_sliced";
	private const string DECK_BACKGROUND_COOL = "object_event_deck_base_large_cool_sliced";
	private const string DECK_BACKGROUND_PURE = "object_event_deck_base_large_pure_sliced";

	#endregion

	#region serializeField

	[SerializeField, Header("カード情報を入れるグリッド")] private UIGrid grid;
	[SerializeField, Header("スキル確認ボタン")] private UIButton skillButton;
	[SerializeField, Header("スキルバッジ")] private UISprite skillBadge;
	[SerializeField, Header("デッキ背景")] private UISprite deckBg;
	[SerializeField, Header("スキル数ラベル")] private UILabel skillCountLabel;
	[SerializeField, Header("カード1枚分のオブジェクト")] private GameObject cardObject;
	[SerializeField, Header("スキル確認ポップアップのプレハブ")] private GameObject skillPopupPrefab;
	[SerializeField, Header("デッキ背景")] private UISprite deckBackground;

	#endregion

	#region 変数

	/// <summary>
	/// デッキのインデックス
	/// </summary>
	public int index;
	/// <summary>
	/// Set by the deck edit screen before Initialize; slot member changes call it, so it must be
	/// assigned for pages built from deck data.
	/// </summary>
	public Action<int> UpdateTotalPower;

	#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="deck">デッキ情報</param>
	public void Initialize( EventDeckDto deck )
	{
		// デッキ情報がなければ初期化
		if ( deck == null )
		{
			SetNoDeckData();
		} else
		{
			// デッキの属性によって背景の切り替え
			switch ( deck.deck_type )
			{
				case Attribute.passion:
					this.deckBackground.spriteName = DECK_BACKGROUND_PASSION;
					break;
				case Attribute.cool:
					this.deckBackground.spriteName = DECK_BACKGROUND_COOL;
					break;
				case Attribute.pure:
					this.deckBackground.spriteName = DECK_BACKGROUND_PURE;
					break;
			}

			// スキルカウントのセット
			// スキルスロットが 0 の場合は非表示
			if ( deck.skill_badge_count > 0 )
			{
				skillBadge.gameObject.SetActive( true );
				skillCountLabel.text = deck.skill_badge_count.ToString();
			} else
			{
				skillBadge.gameObject.SetActive( false );
			}

			// スキルボタンをタップされたらスキルポップを表示する
			EventDelegate.Set( skillButton.onClick, () =>
			{
				var deckId = deck.event_deck_id;
				SessionManager.EventDeckList.skill_check_deck_id = deckId;
				new EventSkillCheckDao( ( DeckSkillListDto skillList ) =>
					{
						if ( skillList == null || skillList.skill_list == null || skillList.skill_list.Count == 0 )
						{
							// スキルが獲得されてなかったらポップアップを生成しない
							PopupBuildHelper.CreateCommonClosePopup(
								SingletonBehaviour<ExternalTextController>.Instance.GetText( "deck_team_skill_none_title" ),
								 SingletonBehaviour<ExternalTextController>.Instance.GetText( "deck_team_skill_none" ),
								 null, PopUpAtlas.CommonMaskBackground );
							return;
						}
						var popup = NGUITools.AddChild( VFSceneManager.MainCamera, skillPopupPrefab );
						var popupController = popup.GetComponent<SkillPopupController>();
						popupController.Initialize( skillList.skill_list );
					} ).Execute();
			} );

			// カードを表示
			// 一旦全削除
			foreach ( Transform child in grid.GetChildList() )
			{
				// Old slots are destroyed before four new ones are added, so repeated redraws
				// don't pile up slots; Unity removes them at the end of the frame.
				Destroy( child.gameObject );
			}
			// 4枚作る
			for ( int i = 0; i < 4; i++ )
			{
				var prefab = NGUITools.AddChild( grid.gameObject, cardObject );
				var cardDetail = prefab.GetComponent<EventDeckCardViewController>();

				// データがあったらそれを渡す
				if ( i < deck.card_list.Count )
				{
					cardDetail.Initialize( deck.card_list[i], deck.event_deck_id, i );
				} else
				{
					cardDetail.Initialize( null ,deck.event_deck_id, i);
				}
				// Assigned after the slot's Initialize; the slot reads OnChangeMember only later,
				// when its member change list is created.
				cardDetail.OnChangeMember = ( EventDeckDto deckData ) =>
				{
					Initialize( deckData );
					UpdateTotalPower( deckData.total_power );
				};
			}
			grid.enabled = true;
		}
	}

	/// <summary>
	/// デッキ情報がないとき orデッキ編集用最大デッキ数がないときの初期化関数
	/// </summary>
	public void SetNoDeckData()
	{
		// カードを表示
		// 一旦全削除
		var childList = grid.GetChildList();
		// Keeps the first grid child and removes any others; the cardObject template then serves
		// as slot 0 and three copies are added for slots 1 to 3.
		if ( childList.Count > 1 )
		{
			for ( int i = 1; i < childList.Count; i++ )
			{
				Destroy( childList[i].gameObject );
			}
		}
		var cardController = cardObject.GetComponent<EventDeckCardViewController>();
		cardController.Initialize( null, 0, 0 );
		// 4枚作る
		for ( int i = 1; i < 4; i++ )
		{
			cardObject.name = i.ToString();
			var prefab = NGUITools.AddChild( grid.gameObject, cardObject );
			var cardDetail = prefab.GetComponent<EventDeckCardViewController>();
			cardDetail.Initialize( null, 0, i );
		}
		grid.enabled = true;
	}
}
