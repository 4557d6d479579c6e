/*
 * Drives the event routine result screen. SetData resets the UI and starts OnController, a
 * coroutine that plays the heroine image fade, the point count-up, the member experience
 * animations and the drop-item popups in turn. It then either plays an offer-appearance effect or
 * shows the stamina gauge with the Top and Retry buttons. The static eventRoutineResultController
 * field exposes the current instance, so the point, member and reward controllers can read
 * AnimationSkipFlag and toggle EnableTapSkipPanel. Tapping the skip panel sets that flag, and the
 * optional waits between steps are then skipped. Retry checks card capacity and stamina, perhaps
 * through a recovery popup, then replays the same routine and animates the gauge down before
 * moving to play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace EventRoutineResult
{
    public class EventRoutineResultController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in OnStart. The member and point controllers and the reward greeting
        /// dereference it, so SetData must run before their coroutines start.
        /// </summary>
        internal static EventRoutineResultController eventRoutineResultController;

        [SerializeField, Header("Panel_Member")]
        private GameObject resultMember;
        [SerializeField, Header("Texture")]
        private UITexture heroinImage;
        [SerializeField, Header("Sprite")]
        private UISprite eventStaminaGaugeSprite;
        [SerializeField, Header("Panel")]
        private GameObject offerEffectPanel;
        [SerializeField, Header("Button")]
        private UIButton topButton;

        [SerializeField]
        private UIButton retryButton;

        [SerializeField]
        private UIButton skipPanelButton;
        [SerializeField, Header("Label")]
        private UILabel topButtonLabel;
        [SerializeField]
        private UILabel retryButtonLabel;
        [SerializeField]
        private UILabel eventStaminaLabel;
        [SerializeField]
        private UILabel eventUseStaminaLabel;
        [SerializeField, Header("Particle")]
        private GameObject Particle;
        [SerializeField]
        private ParticleSystem effectShine;
        [SerializeField, Header("Controller")]
        public EventRoutineResultPointController eventRoutineResultPointController;
        [SerializeField]
        public EventRoutineResultMemberController eventRoutineResultMemberController;
        [SerializeField]
        public EventRoutineResultRewardController eventRoutineResultRewardController;
        /// <summary>
        /// Set only by OnClickSkipPanel while EnableTapSkipPanel is true. Cleared at the end of
        /// OnController.
        /// </summary>
        [HideInInspector]
        public bool AnimationSkipFlag;
        /// <summary>
        /// Turned on at the start of OnController and off at its end. The reward greeting also
        /// turns it off while it plays.
        /// </summary>
        [HideInInspector]
        public bool EnableTapSkipPanel = true;

        /// <summary>
        /// Gate for AnimationStaminaGauge. Set to true only in ReplayEventRoutine, just before that
        /// coroutine starts.
        /// </summary>
        private bool IsPushStart;

        #region Unity function
        /// <summary>
        /// Called from SetData rather than by the engine. It registers this instance in the static
        /// field and hides the buttons, members, heroine image and offer panel before any animation
        /// runs.
        /// </summary>
        private void OnStart()
        {
            EventRoutineResultController.eventRoutineResultController = this;
            resultMember.SetActive(false);
            retryButton.gameObject.SetActive(false);
            topButton.gameObject.SetActive(false);
            heroinImage.mainTexture = null;
            heroinImage.alpha = 0;
            offerEffectPanel.SetActive(false);

            // EventDelegate.Set replaces earlier handlers, so calling SetData again does not stack
            // callbacks on the buttons.
            EventDelegate.Set(this.topButton.onClick, () =>
            {
                Scene.EventMypage.Move();
            });
            EventDelegate.Set(this.skipPanelButton.onClick, () =>
            {
                OnClickSkipPanel();
            });

        }
        #endregion

        public void SetData(EventRoutinePlayDto dto)
        {

            OnStart();

            // With no data the screen stays reset, with buttons hidden and no animation.
            if (dto == null)
            {
                return;
            }

            // The retry handler captures this dto, so a retry resends the same routine and deck.
            EventDelegate.Set(this.retryButton.onClick, () =>
            {
                CheckPlayEventRoutine(dto);
            });


            // Clears and hides the point labels before the first wait, so no stale values show
            // during the opening 0.5 s.
            eventRoutineResultPointController.SetResultPoint();
            StartCoroutine(OnController(dto));
        }

        /// <summary>
        /// すべてのコントロールを制御する
        /// spotコントローラ
        /// </summary>
        public IEnumerator OnController(EventRoutinePlayDto dto)
        {

            // Taps during the whole sequence may set AnimationSkipFlag.
            EnableTapSkipPanel = true; //タップスキップを可能にする
            yield return new WaitForSeconds(0.5f);


            // Each step is awaited in turn, and the 0.5 s gap after it is skipped once the skip
            // flag is set.
            yield return StartCoroutine(OnResultShowHeroine(dto.heroine_image_file_name));
            if (!AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.5f);
            }

            yield return StartCoroutine(OnResultPointController(dto.m_event_point_list));
            if (!AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.5f);
            }

            yield return StartCoroutine(OnResultCardController(dto.u_card_collect_list));
            if (!AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // This extra wait runs even when skipping.
            yield return new WaitForSeconds(0.5f);

            yield return StartCoroutine(OnDropItemAnimation(dto.event_drop_item_list));

            if (!AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.3f);
            }

            // With an offer, the gauge and buttons are never shown; the effect's callbacks lead to
            // the offer scene instead.
            if (dto.m_event_battle_offer != null)
            {
                this.PlayOfferApperAnimation(dto.m_event_battle_offer);
            }
            else
            {
                //挑戦回数ゲージ更新
                this.SetGauge(dto.need_event_routine_stamina_count);

                //ボタンの表示
                topButton.gameObject.SetActive(true);
                retryButton.gameObject.SetActive(true);
            }

            // Resets the skip state so taps after the sequence no longer affect anything.
            AnimationSkipFlag = false;

            EnableTapSkipPanel = false;//タップスキップを不可にする

        }

        /// <summary>
        /// An empty name skips the image. Otherwise the load is started and a 0.3 s fade to full
        /// alpha begins at once. The coroutine waits for neither, so the next step runs in
        /// parallel.
        /// </summary>
        public IEnumerator OnResultShowHeroine(string image)
        {
            if (string.IsNullOrEmpty(image))
            {
                yield break;
            }
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(heroinImage, SrcServer.Player + image, null, ImageLoader.SaveDirectoryType.PERSISTENT);

            TweenAlpha.Begin(heroinImage.gameObject, 0.3f, 1f);

            yield break;
        }
        public IEnumerator OnResultPointController(EventRoutinePointList dto)
        {
            // The labels are reset again, so a null point list leaves them empty and hidden.
            eventRoutineResultPointController.SetResultPoint();
            if (dto == null) yield break;

            // Yielding the enumerator waits until the whole count-up sequence finishes.
            yield return eventRoutineResultPointController.ShowPointAnimation(dto);
        }
        public IEnumerator OnResultCardController(List<CardCollect> dto)
        {
            // A null card list skips both setup and animation; the member panel stays hidden from
            // OnStart.
            if (dto == null) yield break;

            eventRoutineResultMemberController.SetMember(dto);
            yield return eventRoutineResultMemberController.ShowMember();

        }

        public IEnumerator OnDropItemAnimation(List<EventDropItemList> dto)
        {
            EventDropItemList data = new EventDropItemList();

            // Null or empty drop lists skip the reward popups entirely.
            if (dto == null || dto.Count == 0)
            {
                yield break;
            }

            yield return eventRoutineResultRewardController.SetReward(dto);
        }

        //スキップパネルをタップした場合
        public void OnClickSkipPanel()
        {
            // Taps are ignored outside the animated sequence and during a greeting.
            if (EnableTapSkipPanel)
            {
                AnimationSkipFlag = true;
            }
        }

        // 演出が終わっした後にプレイ可能か確認する
        private void CheckPlayEventRoutine(EventRoutinePlayDto dto)
        {
            // Capacity is checked first. Owning more cards than slots opens the capacity popup and
            // stops the retry; an equal count is allowed.
            if (SessionManager.CardCommon.own_card_count > SessionManager.Common.card_slot_count)
            {
                MemberCapacityOverPopup.Create();
                return;
            }
            // For example, needing 3 stamina with 2 left opens the recovery popup. Its callback
            // runs this check again, so the retry continues once stamina is enough.
            if (dto.need_event_routine_stamina_count > SessionManager.EventCommon.event_routine_stamina)
            {
                // Stored in the session because the recovery flow reads it there; the coin alert
                // popup formats its message from this value.
                SessionManager.EventStaminaRecovery.recovery_coin_number = dto.recovery_coin_number;
                EventStaminaRecoveryPopupBuildHelper.CreatePanel(dto.event_routine_stamina_recover_item_list, () =>
                {
                    // スタミナ回復した時の処理
                    CheckPlayEventRoutine(dto);
                })
                .Create();
                return;
            }

            this.ReplayEventRoutine(dto);
        }

        // 同じイベントをスタミナを消費して再びプレイする
        private void ReplayEventRoutine(EventRoutinePlayDto dto)
        {
            //前回と同じデータを送信
            SessionManager.EventRoutinePlay.m_event_routine_id = dto.m_event_routine.m_event_routine_id;
            // The deck and event id are copied into the session before the request so the server
            // gets the same play as before.
            SessionManager.EventDeckList.select_card_list = dto.u_collect_id_list;
            SessionManager.EventRoutinePlay.m_event_id = SessionManager.EventCommon.m_event_id;

            // A null result ends the retry with nothing changed on screen.
            new EventRoutinePlayDao(result =>
                {
                    if (result == null)
                    {
                        return;
                    }

                    EventHeaderBuildHelper.Update();

                    // While the event is open, the header and footer are hidden behind a loading
                    // indicator and the gauge counts down before play. Otherwise a finish popup
                    // leads back to the event my-page.
                    if (SessionManager.EventCommon.event_open_flag)
                    {
                        VFLoadingIndicator.Show();
                        EventHeaderBuildHelper.Hide();
                        FooterBuildHelper.Hide();
                        // Must be set before the coroutine starts, or AnimationStaminaGauge exits
                        // at once.
                        IsPushStart = true;
                        StartCoroutine(AnimationStaminaGauge(dto.need_event_routine_stamina_count, result));
                    }
                    else
                    {
                        PopupBuildHelper.CreateCommonClosePopup(
                            new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_finish_popup_label")),
                            () =>
                            {
                                Scene.EventMypage.Move();
                            }, PopUpAtlas.CommonMaskBackground);
                    }
                }).Execute();

        }

        /// <summary>
        /// Fill is current stamina over the recovery maximum, capped at 1. For example, 3 of 5
        /// gives 0.6, and 7 of 5 gives 1.
        /// </summary>
        private void SetGauge(int need_stamina)
        {
            // 現在のスタミナ
            float startStaminaFactor = 0;
            int startStamina = SessionManager.EventCommon.event_routine_stamina;
            int recover_stamina_max = SessionManager.EventCommon.recover_event_routine_stamina_max;

            // This branch also covers a maximum of 0 when stamina is 0, giving a full gauge
            // instead of dividing by zero.
            if (startStamina >= recover_stamina_max)
            {
                startStaminaFactor = 1;
                eventStaminaGaugeSprite.fillAmount = startStaminaFactor;
            }
            else
            {
                startStaminaFactor = ((float)startStamina / (float)recover_stamina_max);
                eventStaminaGaugeSprite.fillAmount = startStaminaFactor;
            }

            // The top label shows the cost of one play, and the bottom one shows current stamina
            // out of the maximum.
            eventUseStaminaLabel.text = String.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("common_label_stamina"), need_stamina);
            eventStaminaLabel.text = String.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_routine_label_stamina"), SessionManager.EventCommon.event_routine_stamina, SessionManager.EventCommon.recover_event_routine_stamina_max);
        }

        /// <summary>
        /// The session already holds stamina after the play, so the starting value is rebuilt by
        /// adding the cost back. For example, with end 2, cost 3 and maximum 5, it starts at 5 and
        /// drops 0.2 per frame over 15 frames: 4.8, 4.6 and so on, with the label truncated to 4.
        /// It then finishes on 2, or a fill of 0.4, waits 0.5 s and starts play. A cost of 0 keeps
        /// the gauge still for 15 frames.
        /// </summary>
        public IEnumerator AnimationStaminaGauge(int need_stamina, EventRoutinePlayDto result)
        {
            if (!IsPushStart)
            {
                yield break;
            }

            // イベントプレイ後のスタミナ
            int endStamina = SessionManager.EventCommon.event_routine_stamina;
            // イベントプレイ前のスタミナ
            int startStamina = endStamina + need_stamina;
            int recover_stamina_max = SessionManager.EventCommon.recover_event_routine_stamina_max;

            // アニメーション用パラメータ
            float animationStamina = startStamina;
            int animationFrameNum = 15;
            float staminaPerFrame = (float)need_stamina / animationFrameNum;

            // アニメーション
            for (var i = 0; i < animationFrameNum; i++)
            {
                animationStamina -= staminaPerFrame;
                // Float steps can undershoot the end value on the last frame, and breaking leaves
                // the exact end value to the lines after the loop.
                if (animationStamina < endStamina)
                {
                    break;
                }

                // The clamp keeps the fill within 0 to 1 when stored stamina is above the maximum.
                eventStaminaGaugeSprite.fillAmount = Mathf.Clamp(animationStamina / recover_stamina_max, 0, 1);
                eventStaminaLabel.text = String.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_routine_label_stamina"), (int)animationStamina, recover_stamina_max);

                yield return null;
            }

            // 残りゲージ微調整
            eventStaminaGaugeSprite.fillAmount = Mathf.Clamp((float)endStamina / recover_stamina_max, 0, 1);
            eventStaminaLabel.text = String.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_routine_label_stamina"), endStamina, recover_stamina_max);
            yield return new WaitForSeconds(0.5f);

            // The indicator shown in ReplayEventRoutine is hidden only here, right before play
            // starts with the new result.
            VFLoadingIndicator.Hide();
            // Event開始
            EventRoutine.EventRoutineUnit.eventRoutineUnit.GoToEventRoutinePlay(result);
        }

        /// <summary>
        /// オファー出現演出を再生する
        /// </summary>
        private void PlayOfferApperAnimation(EventBattleOffer dto)
        {
            this.offerEffectPanel.SetActive(true);
            var controller = EventOfferAppearEffectController.Create(this.offerEffectPanel);

            controller.PlayAnimation(dto, () =>
            {
                Scene.EventBattleOffer.Move();
            }, SessionManager.EventCommon.reg_step == 30, () =>
            {
                EventRoutineTutorialHelper.Create();
                EventRoutineTutorialHelper.SetTutorialNumber(EventRoutineTutorialHelper.Tutorial.EventOfferOccurPopup);
                EventRoutineTutorialHelper.SetOnClickAction(EventRoutineTutorialHelper.Tutorial.EventOfferOccurPopup, () =>
                {
                    // first AppearEffect Finish
                    controller.ResumeAnimation();
                });
            });
        }
    }
}
