/*
 * Runs the member change panel for an event deck. Initialize shows the current card or an empty
 * slot, fills the list, count and sort labels, and wires the sort and OK buttons. The sort button
 * opens a popup under the main panel, and choosing a sort type there rewrites the sort label. The
 * OK button runs EventMemberChangeDao, writes the returned deck into the session, removes the
 * replaced card from the selected list, plays the close tween and raises OnChangeMember. When the
 * close tween finishes, the game object is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// イベント用メンバー変更Unit.
/// </summary>
public class EventMemberChangeUnit : MonoBehaviour
{
    /// <summary>
    /// 背景情熱アセット.
    /// </summary>
    private const string PASSION_BG = "object_card_frame_select_passion";

    /// <summary>
    /// 背景クール.
    /// </summary>
    private const string COOL_BG = "object_card_frame_select_cool";

    /// <summary>
    /// 背景ピュア.
    /// </summary>
    private const string PURE_BG = "object_card_frame_select_pure";

    /// <summary>
    /// 閉じるときのアニメーション.
    /// </summary>
    [SerializeField]
    [Header("Tween")]
    private UIPlayTween closeTween;

    /// <summary>
    ///  開くときのアニメーション.
    /// </summary>
    [SerializeField]
    private TweenPosition openTween;

    /// <summary>
    /// 変更確定ボタン.
    /// </summary>
    [SerializeField]
    [Header("Buttons")]
    private UIButton okButton;

    /// <summary>
    /// ソートポップアップボタン.
    /// </summary>
    [SerializeField]
    private UIButton sortButton;

    /// <summary>
    /// カード数表示ラベル.
    /// </summary>
    [SerializeField]
    private UILabel cardNumLabel;

    /// <summary>
    /// ソートタイプ表示ラベル.
    /// </summary>
    [SerializeField]
    private UILabel sortLabel;

    /// <summary>
    /// カードリスト本体.
    /// </summary>
    [SerializeField]
    [Header("Components")]
    private OwnCardListMainController mainController;

    /// <summary>
    /// カード選択控え.
    /// </summary>
    [SerializeField]
    private OwnCardListSelectorController selectorController;

    /// <summary>
    /// ソートポップアップ.
    /// </summary>
    [SerializeField]
    private GameObject sortPopupPrefab;

    /// <summary>
    /// 選択中カードのレベル.
    /// </summary>
    [SerializeField]
    [Header("Labels")]
    private UILabel levelLabel;

    /// <summary>
    /// 選択中カードの名前.
    /// </summary>
    [SerializeField]
    private UILabel cardNameLabel;

    /// <summary>
    /// 選択中カードの情熱相性表示.
    /// </summary>
    [SerializeField]
    private UILabel passionLabel;

    /// <summary>
    /// 選択中カードのクール相性表示.
    /// </summary>
    [SerializeField]
    private UILabel coolLabel;

    /// <summary>
    /// 選択中カードのピュア相性表示.
    /// </summary>
    [SerializeField]
    private UILabel pureLabel;

    /// <summary>
    /// 選択中のカードのサムネイル.
    /// </summary>
    [SerializeField]
    [Header("Texture")]
    private UITexture thumnail;

    /// <summary>
    ///  背景画像.
    /// </summary>
    [SerializeField]
    [Header("Sprite")]
    private UISprite prevMemberBg;

    /// <summary>
    /// 選択中カードのレベル背景画像.
    /// </summary>
    [SerializeField]
    private UISprite levelImage;

    /// <summary>
    /// 選択中カード名前背景画像.
    /// </summary>
    [SerializeField]
    private UISprite cardTitleFrame;

    /// <summary>
    /// メインパネル.
    /// </summary>
    [SerializeField]
    [Header("GameObject")]
    private GameObject mainPanel;

    /// <summary>
    /// メンバーを変更したときのイベント.
    /// </summary>
    public Action <EventDeckDto> OnChangeMember;

    /// <summary>
    /// EventMemberChangeUnitの初期化.
    /// </summary>
    /// <param name="cardList">カードリスト.</param>
    /// <param name="selectCard">選択中のカード.</param>
    public void Initialize(OwnCardListDto cardList, DeckCardDto selectCard)
    {
        this.mainPanel.SetActive(true);

        // 開いたらすぐに現在の編成中のカードを表示する.
        // 0が外した状態を表す.
        if (selectCard == null || selectCard.u_card_collect_id == 0)
        {
            this.SelectEmpty();
        }
        else
        {
            // Fills the labels and starts the thumbnail load for the card currently in the slot.
            this.SelectCard(selectCard);
        }

        this.mainController.Initialize(cardList);
        // Registered here so that playing closeTween, as happens after a successful change, ends
        // by destroying this unit's game object.
        EventDelegate.Add(this.closeTween.onFinished, () =>
        {
            UnityEngine.Object.Destroy(this.gameObject);
        });

        this.cardNumLabel.color = Color.white;
        if (SessionManager.CardCommon.own_card_count > SessionManager.Common.card_slot_count) 
        {
            // When owned cards exceed the slots, the count is wrapped in the [d0001f] color tag:
            // 105 owned of 100 slots gives [d0001f]105[000000]/100. An equal count, such as 100 of
            // 100, uses the [000000] form.
            this.cardNumLabel.text = "[d0001f]" + SessionManager.CardCommon.own_card_count 
                                               + "[000000]/" + SessionManager.Common.card_slot_count;
        }
        else 
        {
            this.cardNumLabel.text = "[000000]" + SessionManager.CardCommon.own_card_count 
                                               + "/" + SessionManager.Common.card_slot_count;
        }

        // ソートのテキストを指定.
        if (cardList.current_sort_type == null)
        {
            this.sortLabel.text = SingletonBehaviour<ExternalTextController>.Instance.GetText("common_button_label_sort_default");
        } 
        else
        {
            this.sortLabel.text = cardList.current_sort_type.sort_type_name;
        }

        EventDelegate.Add(this.sortButton.onClick, () =>
        {
            // Each click adds a new popup as a child of mainPanel and passes it the sort types and
            // selectorController; its callback only updates sortLabel.
            var sortObj = NGUITools.AddChild(this.mainPanel, this.sortPopupPrefab);
            var popupController = sortObj.GetComponent<DeckCardSortPopupController>();
            popupController.Initialize(cardList.sort_type_list, this.selectorController, (SortTypeDto sortType) => 
            {
                this.sortLabel.text = sortType.sort_type_name;
            }, true);
        });

        EventDelegate.Add(this.okButton.onClick, () =>
        {
            // The request is built and executed on each click, and everything below happens in its
            // callback, in order.
            new EventMemberChangeDao(dto =>
            {
                // deck_type is one-based: deck_type 1 replaces event_deck_list[0], and deck_type 3
                // replaces index 2.
                SessionManager.EventDeckList.event_deck_list[(int)dto.deck_type - 1] = dto;

                // The null test covers an Initialize call with no card; the outgoing collect id is
                // removed only when it is in the list.
                if (selectCard != null && SessionManager.EventDeckList.select_card_list.Contains(selectCard.u_card_collect_id))
                {
                    SessionManager.EventDeckList.select_card_list.Remove(selectCard.u_card_collect_id);
                }

                // This triggers the onFinished handler added in Initialize, which destroys this
                // object. OnChangeMember is invoked right after the tween starts, not when it
                // finishes.
                this.closeTween.Play(true);

                if (this.OnChangeMember != null)
                {
                    this.OnChangeMember.Invoke(dto);
                }
            }).Execute();
        });

        // 初期値
        this.okButton.isEnabled = false;
    }

    /// <summary>
    /// 開くアニメーション.
    /// </summary>
    public void SlideIn()
    {
        // Plays the open tween forward; closing uses the separate closeTween.
        this.openTween.PlayForward();
    }

    /// <summary>
    /// カードが選択されていない場合.
    /// </summary>
    private void SelectEmpty()
    {
        // Clears the text labels and hides the thumbnail, the level background and the name frame.
        // prevMemberBg keeps whatever sprite it had.
        this.levelLabel.text = string.Empty;
        this.cardNameLabel.text = string.Empty;
        this.passionLabel.text = string.Empty;
        this.coolLabel.text = string.Empty;
        this.pureLabel.text = string.Empty;
        this.thumnail.enabled = false;
        this.levelImage.enabled = false;
        this.cardTitleFrame.enabled = false;
    }

    /// <summary>
    /// カードを選択したとき.
    /// </summary>
    /// <param name="selectCard">選択中のカード.</param>
    private void SelectCard(DeckCardDto selectCard)
    {
        // Shown as current over maximum, so level 40 with max_level 60 reads 40/60.
        this.levelLabel.text = selectCard.level + "/" + selectCard.max_level;
        this.cardNameLabel.text = selectCard.card_name;
        this.passionLabel.text = selectCard.passion.ToString();
        this.coolLabel.text = selectCard.cool.ToString();
        this.pureLabel.text = selectCard.pure.ToString();
        this.levelImage.enabled = true;
        this.cardTitleFrame.enabled = true;
        this.thumnail.enabled = true;
        // The texture arrives through the callback, so the thumbnail is enabled before it has an
        // image.
        SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(
            ImageLoader.CardImageType.THUMB_SQUARE,
            selectCard.m_card_id,
            selectCard.evolve_illust_flag,
            texture =>
            {
                this.thumnail.mainTexture = texture;
            });

        // Type id 1 selects the passion frame, 2 cool and 3 pure; any other id leaves prevMemberBg
        // unchanged.
        switch (selectCard.m_card_type_id)
        {
            case 1:
                this.prevMemberBg.spriteName = PASSION_BG;
                break;
            case 2:
                this.prevMemberBg.spriteName = COOL_BG;
                break;
            case 3:
                this.prevMemberBg.spriteName = PURE_BG;
                break;
            default:
                break;
        }
    }
}
