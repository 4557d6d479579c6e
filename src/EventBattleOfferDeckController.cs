/*
 * Shows one event deck on screen (heroine icon, a thumbnail per slot, special ability marks and an
 * advantage balloon) and binds its reset and edit buttons. SetData stores the deck and the enemy
 * attribute, then SetView draws the deck and SetEvent binds the buttons, so SetData must run
 * before either button can be used. Reset asks for confirmation, puts the deck id into the
 * session, sends a reset request and reloads the offer scene. Edit puts the deck type into the
 * session, fetches the edit data and opens an edit unit that also returns to the offer scene when
 * it is done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventBattleOfferDeckController : MonoBehaviour
{
    /// <summary>
    /// Placeholder thumbnail used for a null slot and for a slot whose card id is 0.
    /// </summary>
    private const string ICON_NOT_EXIST_TEXTURE_NAME = "object_deck_icon_no.png";

    /// <summary>
    /// The three slot lists below are indexed in step with the deck's card list, so each needs at
    /// least as many entries as dto.card_list has slots.
    /// </summary>
    [SerializeField] private List<UITexture> CharaTextureList;
    [SerializeField] private List<UISprite> SpecialAbilityMarkList;
    [SerializeField] private List<SpecialAbilityEffectController> SpecialAbilityEffectList;
    [SerializeField] private UITexture HeroineTexture;
    [SerializeField] private UIButton TeamResetButton;
    [SerializeField] private UIButton TeamEditButton;
    [SerializeField] private UISprite AdvantageBalloon;

    /// <summary>
    /// SetData replaces this with dto.card_list itself, so it is the same list that IsDeckCardSet
    /// later walks through Dto.
    /// </summary>
    private List<DeckCardDto> EventBattleDeckList = new List<DeckCardDto>();

    private EventDeckDto Dto;
    /// <summary>
    /// Compared with Dto.deck_type to decide whether the advantage balloon is shown.
    /// </summary>
    private Attribute AdvantageAttrribute;

    /// <summary>
    /// Call once per deck. Because the buttons are bound with EventDelegate.Set, calling it again
    /// replaces the handlers instead of adding more.
    /// </summary>
    public void SetData(EventDeckDto dto, Attribute enemyAttribute)
    {
        Dto = dto;
        EventBattleDeckList = dto.card_list;
        AdvantageAttrribute = enemyAttribute;
        SetView();
        SetEvent();
    }

    private void SetView()
    {
        // With no file name the heroine texture is left as it is.
        if (Dto.heroine_icon_image_file_name != null)
        {
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(HeroineTexture, SrcServer.Player + Dto.heroine_icon_image_file_name, null, ImageLoader.SaveDirectoryType.PERSISTENT);
        }

        // A null slot gets the placeholder and hidden marks. A non-null slot with card id 0 also
        // gets the placeholder, but its ability mark is still evaluated.
        for (int index = 0; index < EventBattleDeckList.Count; index++)
        {
            if (EventBattleDeckList[index] != null)
            {
                // デッキカードの画像を表示
                if (EventBattleDeckList[index].m_card_id != 0)
                {
                    SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, CharaTextureList[index], EventBattleDeckList[index].m_card_id, EventBattleDeckList[index].evolve_illust_flag);
                }
                else
                {
                    SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(CharaTextureList[index], SrcServer.EventOfferBattle + ICON_NOT_EXIST_TEXTURE_NAME, null, ImageLoader.SaveDirectoryType.PERSISTENT);
                }


                // 特殊アビリティマーク初期化
                if (EventBattleDeckList[index].special_ability_type > 0)
                {
                    // Any positive type shows the mark and the effect. Only types 1 and 2 set a
                    // sprite and start the effect.
                    SpecialAbilityMarkList[index].gameObject.SetActive(true);
                    SpecialAbilityEffectList[index].gameObject.SetActive(true);
                    switch (EventBattleDeckList[index].special_ability_type)
                    {
                        case 1:
                            SpecialAbilityMarkList[index].spriteName = "object_event_deck_special_ability_small_1";
                            // The effect is placed one depth below its mark, so it draws behind
                            // it. For example, a mark at depth 10 gives an effect at depth 9.
                            SpecialAbilityEffectList[index].Init(1, SpecialAbilityMarkList[index].depth - 1);
                            break;

                        case 2:
                            SpecialAbilityMarkList[index].spriteName = "object_event_deck_special_ability_small_2";
                            SpecialAbilityEffectList[index].Init(2, SpecialAbilityMarkList[index].depth - 1);
                            break;
                    }
                }
                else
                {
                    SpecialAbilityMarkList[index].gameObject.SetActive(false);
                    SpecialAbilityEffectList[index].gameObject.SetActive(false);
                }
            }
            else
            {
                SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(CharaTextureList[index], SrcServer.EventOfferBattle + ICON_NOT_EXIST_TEXTURE_NAME, null, ImageLoader.SaveDirectoryType.PERSISTENT);
                SpecialAbilityMarkList[index].gameObject.SetActive(false);
                SpecialAbilityEffectList[index].gameObject.SetActive(false);
            }
        }

        // The balloon is shown only when the enemy attribute equals this deck's type.
        if (AdvantageAttrribute == Dto.deck_type)
        {
            AdvantageBalloon.gameObject.SetActive(true);
        }
        else
        {
            AdvantageBalloon.gameObject.SetActive(false);
        }
    }

    private void SetEvent()
    {
        // The lambdas call the handlers at click time, so they read whatever Dto holds then.
        EventDelegate.Set(TeamResetButton.onClick, () => { OnTeamReset(); });
        EventDelegate.Set(TeamEditButton.onClick, () => { OnTeamEdit(); });
    }

    private void OnTeamReset()
    {
        // With every slot null, the click does nothing and no popup is shown.
        if (IsDeckCardSet())
        {
            PopupBuildHelper.CreateCommonYesNoCharmRightPopup("event_member_reset_confirm_popup", "common_button_yes", "common_button_no", () =>
            {
                // The deck id is placed in the session before the reset request is executed.
                SessionManager.EventDeckList.reset_deck_id = Dto.event_deck_id;
                new EventDeckResetDao((deck) =>
                {
                    PopupBuildHelper.CreateCommonClosePopup(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_member_reset_finish_popup"), () =>
                    {
                        // Moving to the offer scene again redraws it with the reset deck.
                        Scene.EventBattleOffer.Move();
                    });
                }).Execute();
            }, null);
        }
    }

    /// <summary>
    /// Returns true as soon as any slot is non-null, and false for an empty list. A slot with card
    /// id 0 still counts as set.
    /// </summary>
    private bool IsDeckCardSet()
    {
        bool flag = false;
        foreach (DeckCardDto dto in Dto.card_list)
        {
            if (dto != null)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }

    private void OnTeamEdit()
    {
        // 使用属性を設定
        SessionManager.EventDeckList.display_deck_type = Dto.deck_type;

        // The deck type is stored before this request. On the response, the deck list is stored in
        // the session and the edit unit is built on the main camera, initialized with the same
        // response.
        new EventDeckEditTopDao((dto) =>
        {
            // デッキカードをSet
            SessionManager.EventDeckList.event_deck_list = dto.deck_list;

            new VFPrefabBuilder(obj =>
            {
                EventDeckEdit.EventDeckEditUnit unit = obj.GetComponent<EventDeckEdit.EventDeckEditUnit>();
                unit.Initialize(dto, () =>
                {
                    // Closing the edit unit reloads the offer scene so the edited deck is shown.
                    Scene.EventBattleOffer.Move();
                });
            })
            {
                Name = "EventDeckEditUnit",
                Prefab = new EventDeckEditUnitPrefab()
            }
            .Create(VFSceneManager.MainCamera, null);
        }).Execute();
    }
}
