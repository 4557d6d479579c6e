/*
 * Runs the event battle offer result screen. SetData stores the response, resets the heroine image
 * and starts OnController. OnController plays the heroine slide-in, the point count-up, the reward
 * popups and an optional tutorial, then, when the response carries a next offer, the offer-appear
 * effect. The static instance field lets the point and reward controllers read AnimationSkipFlag
 * and set EnableTapSkipPanel. A tap on the skip panel sets the skip flag; once everything has
 * played and no offer follows, a tap moves to the EventMypage scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NewCharaGreeting;
using SolteDor;

namespace EventOfferBattle
{
    public class EventBattleOfferResultController : MonoBehaviour
    {
        #region "Variables

        [SerializeField]
        private EventBattleOfferUnit battleUnit;

        [SerializeField, Header("Texture")]
        private UITexture heroinImage;


        [SerializeField, Header("Panel")]
        private UIButton skipPanelButton;

        [SerializeField, Header("Particle")]
        private GameObject Particle;

        [SerializeField]
        private ParticleSystem effectShine;

        [SerializeField]
        private GameObject offerEffectPanel;


        [Header("Controller"), SerializeField]
        public EventBattleOfferResultPointController eventBattleOfferResultPointController;

        [SerializeField]
        public EventBattleOfferResultRewardController eventBattleOfferResultRewardController;

        [HideInInspector]
        public bool AnimationSkipFlag;

        [HideInInspector]
        public bool EnableTapSkipPanel;

        [HideInInspector]
        public bool AnimationEndFlag;

        [HideInInspector]
        public bool GoOfferFlag;

        private EventBattleOfferPlayDto Dto;
        #endregion

        /// <summary>
        /// Assigned in OnStart, so it stays null until SetData has run.
        /// </summary>
        internal static EventBattleOfferResultController eventBattleOfferResultController = null;
        /// <summary>
        /// Not a Unity message: it runs only because SetData calls it, and it hides the heroine
        /// image until OnResultShowHeroine shows it.
        /// </summary>
        void OnStart()
        {
            eventBattleOfferResultController = this;
            heroinImage.mainTexture = null;
            heroinImage.gameObject.SetActive(false);
        }

        public void SetData(EventBattleOfferPlayDto dto)
        {
            Dto = dto;
            OnStart();

            // A null response stops here after the reset, so no skip handler is bound and no
            // animation starts.
            if (dto == null)
            {
                return;
            }

            eventBattleOfferResultPointController.SetResultPoint();;

            EventDelegate.Set(skipPanelButton.onClick, new EventDelegate.Callback(() => OnClickSkipPanel()));

            StartCoroutine(OnController());

        }

        public IEnumerator OnController()
        {
            yield return StartCoroutine(OnResultShowHeroine(Dto.heroine_data.still_image_file_name));
            // This half second is waited even when skipping; the second half second is waited only
            // without a skip.
            yield return new WaitForSeconds(0.5f);
            if (!AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.5f);
            }
            yield return StartCoroutine(OnResultPointController(Dto.m_event_point_list));
            if (!AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.5f);
            }
            if (Dto.event_drop_item_list != null)
            {
                yield return StartCoroutine(OnDropItemAnimation(Dto.event_drop_item_list));
            }

            //ここでリワードが終わる
            //チュートリアルのトークを表示
            if(SessionManager.EventCommon.reg_step == 50)
            {
                EventBattleOfferTutorialHelper.Create();
            }

            if (!AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.3f);
            }
            // GoOfferFlag stops the skip tap from leaving the scene, since the offer effect's
            // callback moves to the EventBattleOffer scene instead.
            if (Dto.m_event_battle_offer != null)
            {
                GoOfferFlag = true;
                PlayOfferApperAnimation(Dto.m_event_battle_offer);
            }
            AnimationEndFlag = true;
        }

        /// <summary>
        /// The image is activated even when the file name is empty; the tweens are started but not
        /// awaited, so the coroutine ends in the same frame.
        /// </summary>
        public IEnumerator OnResultShowHeroine(String image)
        {
            heroinImage.gameObject.SetActive(true);
            if (String.IsNullOrEmpty(image))
            {
                yield break;
            }
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(heroinImage, SrcServer.Player + image, null, ImageLoader.SaveDirectoryType.PERSISTENT);
            // Fades from near-transparent to opaque over 0.25 s while sliding right by 100 units,
            // from -236 to -136, over 0.35 s.
            heroinImage.alpha = 0.002f;
            heroinImage.transform.localPosition = new Vector3(-236, 1, 0);
            TweenAlpha.Begin(heroinImage.gameObject, 0.25f, 1f);
            TweenPosition.Begin(heroinImage.gameObject, 0.35f, new Vector3(-136, 1, 0));
        }

        public IEnumerator OnResultPointController(EventBattleOfferResultPointList dto)
        {
            eventBattleOfferResultPointController.SetResultPoint();
            if (dto == null) yield break;
            yield return eventBattleOfferResultPointController.ShowPointAnimation(dto);
        }

        public IEnumerator OnDropItemAnimation(List<EventOfferDropItemList> dto)
        {
            if (dto == null || dto.Count == 0)
            {
                yield break;
            }
            yield return eventBattleOfferResultRewardController.SetReward(dto);
        }

        /// <summary>
        /// The first tap only sets the skip flag; a tap after AnimationEndFlag moves to EventMypage
        /// unless an offer is playing.
        /// </summary>
        public void OnClickSkipPanel()
        {
            AnimationSkipFlag = true;
            if (AnimationEndFlag && !GoOfferFlag)
            {
                Scene.EventMypage.Move();
            }
        }

        private void PlayOfferApperAnimation(EventBattleOffer dto)
        {
            offerEffectPanel.SetActive(true);
            EventOfferAppearEffectController appearController = EventOfferAppearEffectController.Create(offerEffectPanel);
            appearController.PlayAnimation(dto, () =>
            {
                Scene.EventBattleOffer.Move();
            });
        }
    }
}
