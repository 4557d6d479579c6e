/*
 * Root of the offer battle flow, switching between the ready, main and result child controllers.
 * Initialize registers the static BattleUnit, keeps the object across scene loads and shows only
 * the ready controller behind the black panel. SetData either shows a time-over popup that returns
 * to the event my page, or hands the ready data to the ready controller and lifts the black panel.
 * GoToBattleMain sends the play request, resets the stamina push and shows the main controller if
 * the event is still open. The main controller then calls GoToBattleResult, which gives the stored
 * play response to the result controller.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using EventOfferBattle;

namespace EventOfferBattle
{
    public class EventBattleOfferUnit : MonoBehaviour
    {
        [Header("Controller")]
        [SerializeField] private EventBattleOfferReadyController readyController;
        [SerializeField] private EventBattleOfferMainController mainController;
        [SerializeField] private EventBattleOfferResultController resultController;

        [SerializeField] private GameObject blackPanel;

        /// <summary>
        /// Set in Initialize and cleared in OnDestroy, so it is non-null only while an initialized
        /// unit exists.
        /// </summary>
        internal static EventBattleOfferUnit BattleUnit = null;
        public EventBattleOfferReadyDto eventBattleOfferReadyDto = null;
        public EventBattleOfferPlayDto eventBattleOfferPlayDto = null;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            BattleUnit = this;
            // Keeps the unit alive across scene loads, so OnDestroy only clears BattleUnit when
            // the object is explicitly destroyed.
            DontDestroyOnLoad(this.gameObject);
            readyController.gameObject.SetActive(true);
            mainController.gameObject.SetActive(false);
            resultController.gameObject.SetActive(false);
            blackPanel.SetActive(true);
        }

        public void OnDestroy()
        {
            BattleUnit = null;
        }

        public void SetData(EventBattleOfferReadyDto dto)
        {
            // On time over, the black panel stays up and the ready controller is hidden until the
            // popup moves to the event my page.
            if (dto.is_time_over)
            {
                readyController.gameObject.SetActive(false);
                PopupBuildHelper.CreateCommonClosePopup(new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_time_over_title")), () =>
                {
                    Scene.EventMypage.Move();
                });
            }
            else
            {
                eventBattleOfferReadyDto = dto;
                readyController.Create(dto);
                blackPanel.SetActive(false);
            }
        }

        public void GoToBattleMain()
        {
            if (SessionManager.EventCommon.reg_step == EventTutorialStep.OfferReady)
            {
                // This runs before the request, so the arrow and masks of OfferStartArrow are
                // removed even if the request returns nothing.
                EventBattleOfferTutorialHelper.SetTutorialNumber(EventBattleOfferTutorialHelper.Tutorial.OfferReadyTutorialEnd);
            }

            new EventBattleOfferPlayDao((dto) =>
            {
                if (dto == null)
                {
                    // With no response, the screen stays on the ready controller and nothing is
                    // stored.
                    return;
                }
                // Cancelling first means only one stamina recovery push is scheduled, timed with
                // the session's maximum recovery time.
                LocalPushHelper.CancelLocalPush(Message.EventBattleOfferStaminaRecover.Type);
                LocalPushHelper.ReserveLocalPush(Message.EventBattleOfferStaminaRecover.Message, SessionManager.EventCommon.max_event_battle_stamina_recovery_time, Message.EventBattleOfferStaminaRecover.Type);
                if (SessionManager.EventCommon.event_open_flag)
                {
                    // Stored so GoToBattleResult can pass it to the result controller later.
                    eventBattleOfferPlayDto = dto;
                    EventHeaderBuildHelper.Hide();
                    FooterBuildHelper.Hide();
                    readyController.gameObject.SetActive(false);
                    mainController.gameObject.SetActive(true);
                    resultController.gameObject.SetActive(false);
                    mainController.Initialize(dto);
                }
                else
                {
                    PopupBuildHelper.CreateCommonClosePopup(new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_finish_popup_label")), () =>
                    {
                        Scene.EventMypage.Move();
                    });
                }
            }, null).Execute();
        }

        public void SetMainActive(bool flag)
        {
            mainController.gameObject.SetActive(flag);
        }

        /// <summary>
        /// Reads eventBattleOfferPlayDto, so it must follow a successful GoToBattleMain. The main
        /// controller is left active here.
        /// </summary>
        public void GoToBattleResult()
        {
            readyController.gameObject.SetActive(false);
            resultController.gameObject.SetActive(true);
            resultController.SetData(eventBattleOfferPlayDto);
        }
    }
}
