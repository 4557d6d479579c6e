/*
 * Shows the offer battle ready screen and routes its three buttons. Create takes the ready DTO,
 * registers this instance on EventOfferStaminaRecoveryConfirmPopupBuilder, passes each deck to the
 * passion, cool or pure deck controller by deck_type, then fills the view and wires the buttons.
 * Remaining time is limit_timestamp minus the real seconds elapsed since Start; Update recomputes
 * it every frame for the label, and IsTimeOver recomputes it on every button press. The start,
 * give-up and retry-later buttons all check the time first, and past the limit they show a
 * time-over popup leading to the event my page instead of acting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace EventOfferBattle
{
// EventBattleOffer ready
public class EventBattleOfferReadyController : MonoBehaviour
{

    /// <summary>
    /// SetView gives text_01 only to NORMAL_OFFER; every other offer_type, BIG_OFFER included, gets
    /// text_02.
    /// </summary>
    public const int NORMAL_OFFER = 1;
    public const int BIG_OFFER = 2;

    [SerializeField]
    EventBattleOfferUnit
        battleUnit;
    [SerializeField]
    UITexture
        BackgroundTexture;
    [SerializeField]
    UISprite
        OfferTitlePlate;
    [SerializeField]
    UISprite
        EnemyAttributeIcon;
    [SerializeField]
    UILabel
        OfferTitleLabel;
    [SerializeField]
    UITexture
        CoactorTexture;
    [SerializeField]
    UILabel
        TimeLimitLabel;
    [SerializeField]
    UILabel
        BattleOfferTargetPointLabel;
    [SerializeField]
    UIProgressBar
        OfferPointProgressBar;
    [SerializeField]
    UILabel
        BattleOfferTargetPointRemainLabel;
    [SerializeField]
    EventBattleOfferDeckController
        passionDeckController;
    [SerializeField]
    EventBattleOfferDeckController
        coolDeckController;
    [SerializeField]
    EventBattleOfferDeckController
        pureDeckController;
    [SerializeField]
    EventBattleOfferTeamBoostController
        teamBoostController;
    [SerializeField]
    UIButton
        BattleStartButton;
    [SerializeField]
    List<UISprite>
        OfferStaminaProgressSpriteList;
    [SerializeField]
    UILabel
        OfferStaminaLabel;
    [SerializeField]
    UIButton
        BattleGiveUpButton;
	[SerializeField]
	UIButton
		BattleRetryLaterButton;

    float TimeStamp;
    TimeSpan TimeFormat;

    /// <summary>
    /// Until Create supplies the real DTO, limit_timestamp is 0, so Update computes a non-positive
    /// rest time and shows 00:00.
    /// </summary>
    EventBattleOfferReadyDto Dto = new EventBattleOfferReadyDto();

    void Start()
    {
        // The countdown starts when this component starts, not when Create receives the DTO, using
        // real time, which Time.timeScale does not affect.
        TimeStamp = Time.realtimeSinceStartup;
    }


    public void Create(EventBattleOfferReadyDto eventBattleReadyDto)
    {
        Dto = eventBattleReadyDto;
        // Stored in a static field, so the popup builder holds a reference to the most recently
        // created ready controller.
        EventOfferStaminaRecoveryConfirmPopupBuilder.readyController = this;

        foreach(EventDeckDto dto in Dto.deck_list)
        {
            // Deck types other than passion, cool and pure match no case and are skipped.
            switch(dto.deck_type){
                case Attribute.passion:
                    passionDeckController.SetData(dto, (Attribute)Dto.enemy_attribute);
                    break;
                case Attribute.cool:
                    coolDeckController.SetData(dto, (Attribute)Dto.enemy_attribute);
                    break;
                case Attribute.pure:
                    pureDeckController.SetData(dto, (Attribute)Dto.enemy_attribute);
                    break;
            }
        }
        SetView();
        SetEvent();
    }

    public void SetView()
    {
        SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(BackgroundTexture, SrcServer.EventOfferBattle + Dto.bg_image_file_name);
        if(Dto.offer_type == NORMAL_OFFER)
        {
            OfferTitlePlate.spriteName = "object_event_offer_text_01";
        } else
        {
            OfferTitlePlate.spriteName = "object_event_offer_text_02";
        }

        // Values 1, 2 and 3 select the passion, cool and pure icons; any other value leaves the
        // sprite as it was.
        switch (Dto.enemy_attribute)
        {
            case 1:
                EnemyAttributeIcon.spriteName = "object_icon_passion";
                break;
            case 2:
                EnemyAttributeIcon.spriteName = "object_icon_cool";
                break;
            case 3:
                EnemyAttributeIcon.spriteName = "object_icon_pure";
                break;
        }

        OfferTitleLabel.text = Dto.offer_title;
        BattleOfferTargetPointLabel.text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_target_point_title"), Dto.hurdle_point);
        // For example, 400 of 1000 points fills 0.4 of the bar. With hurdle_point 0, float
        // division gives Infinity or NaN instead of throwing.
        OfferPointProgressBar.value = (float)Dto.player_offer_point / (float)Dto.hurdle_point;
        // Shown as it is, so the label goes negative once player_offer_point exceeds hurdle_point.
        BattleOfferTargetPointRemainLabel.text = (Dto.hurdle_point - Dto.player_offer_point).ToString();
        SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.BUSTUP, CoactorTexture, Dto.event_rival_m_card_id, Dto.event_rival_evolved_flag);

        SetViewOfferStamina();

    }

    public void SetViewOfferStamina()
    {
        // Re-runs the boost controller's SetData, which rebuilds its key list and labels. The
        // stamina figures below come from the session, not from the DTO.
        teamBoostController.SetData(Dto);

        SetViewOfferStaminaBar();
        OfferStaminaLabel.text = SessionManager.EventCommon.event_battle_stamina.ToString() + " / " + SessionManager.EventCommon.recover_event_battle_stamina_max.ToString();
    }

    void Update()
    {
        // For example, a 300 s limit with 12.4 s elapsed leaves 287.6 s; Ceiling rounds this to
        // 288, which shows as 4 minutes 48 seconds.
        float restTime = (Dto.limit_timestamp) - (Time.realtimeSinceStartup - TimeStamp);
        TimeFormat = TimeSpan.FromSeconds(Math.Ceiling(restTime));

        // The expiry check comes before the tutorial check, so even at reg_step 40 the label reads
        // 00:00 once time runs out.
        if (restTime <= 0.0f)
        {
            TimeLimitLabel.text = "00:00";
        } else if(SessionManager.EventCommon.reg_step == 40)
        {
            TimeLimitLabel.text = SingletonBehaviour<ExternalTextController>.Instance.GetText("event_tutorial_offer_unlimited");
        } else
        {
            TimeLimitLabel.text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_rest_time"), TimeFormat.Minutes, TimeFormat.Seconds);
        }
    }
    void SetViewOfferStaminaBar()
    {
        // Loops up to the session maximum, so the sprite list needs at least that many entries.
        // With stamina 3 and a maximum of 5, sprites 0 to 2 are shown and 3 and 4 are hidden.
        for (int i = 0; i < SessionManager.EventCommon.recover_event_battle_stamina_max; i++)
        {
            if (i <= SessionManager.EventCommon.event_battle_stamina - 1)
            {
                OfferStaminaProgressSpriteList[i].gameObject.SetActive(true);
            } else
            {
                OfferStaminaProgressSpriteList[i].gameObject.SetActive(false);
            }
        }
    }

    void SetEvent()
    {
        EventDelegate.Set(BattleStartButton.onClick, () => this.OnBattleStartButton());
        EventDelegate.Set(BattleGiveUpButton.onClick, () => this.OnOfferGiveUpButton());
		EventDelegate.Set(BattleRetryLaterButton.onClick, () => this.OnOfferRetryLaterButton());
    }

    public void OnBattleStartButton()
    {
        // Checks run in order: time, then stamina, then deck. A stamina shortage opens the
        // recovery popup with the DTO's item list before the deck is ever checked.
        if (IsTimeOver())
        {
            TimeOver();
        // スタミナ足らない
        } else if (SessionManager.EventCommon.event_battle_stamina < teamBoostController.GetUseStaminaByBoostIndex())
        {
            EventOfferStaminaRecoveryPopupBuildHelper.CreatePanel(Dto.offer_stamina_recover_item_list).Create();
        // デッキ検査
        } else if (IsDeckFixed())
        {
            // The chosen stamina cost is stored in the session before moving to battle main.
            SessionManager.EventOfferStaminaRecovery.UseOfferStamina = teamBoostController.GetUseStaminaByBoostIndex();
            battleUnit.GoToBattleMain();
        } else
        {
            EventOfferMemberShortAlertPopupBuildHelper.CreatePanel().Create();
        }
    }

    public void OnOfferGiveUpButton()
    {
        if (IsTimeOver())
        {
            TimeOver();
        } else
        {
            EventBattleOfferGiveUpPopupBuilder.CreatePanel().Create();
        }
    }

    public void OnOfferRetryLaterButton()
    {
        if (IsTimeOver())
        {
            TimeOver();
        } else
        {
            Scene.EventMypage.Move();
        }
    }

    private bool IsTimeOver()
    {
        // Uses the same formula as Update but recomputes it at click time, so a click after expiry
        // leads to TimeOver even before the label has refreshed.
        float restTime = (Dto.limit_timestamp) - (Time.realtimeSinceStartup - TimeStamp);
        if (restTime <= 0.0f)
        {
            return true;
        }
        return false;
    }

    void TimeOver()
    {
        // The popup shows the time-over title, and its close callback moves to the event my page.
        PopupBuildHelper.CreateCommonClosePopup(
            new LANNEZO.Core.VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_time_over_title")),
            () =>
            {
                Scene.EventMypage.Move();
            },
            PopUpAtlas.CommonMaskBackground
        );
    }

    private bool IsDeckFixed()
    {
        int count = 0;
        // Counts non-null cards across all decks together, so four cards pass however they are
        // spread, for example two passion and two cool.
        foreach (EventDeckDto dto in Dto.deck_list)
        {
            foreach (DeckCardDto card in dto.card_list)
            {
                if(card != null)
                {
                    count++;
                }
            }
        }

        if (count >= 4)
        {
            return true;
        } else
        {
            return false;
        }

    }

}
}
