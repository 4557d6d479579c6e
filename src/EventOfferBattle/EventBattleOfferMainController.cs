/*
 * Plays the offer battle animation from a play response and then moves on. Initialize copies the
 * deck, heroine, enemy and success flag into effect data and creates an effect controller. When
 * the animation finishes, the effect object is destroyed and the flow goes to the result screen
 * through battleUnit on success, or reloads the offer scene on failure.
 */
using System;
using UnityEngine;
using EventOfferBattle;

namespace EventOfferBattle
{
    public class EventBattleOfferMainController : MonoBehaviour
    {
        [SerializeField] private EventBattleOfferUnit battleUnit;

        private EventOfferPlayEffect.EventOfferPlayEffectController bossBattleEffectController = null;

        private EventBattleOfferPlayDto Dto = null;

        public void Initialize(EventBattleOfferPlayDto dto)
        {
            Dto = dto;

            EventOfferPlayEffect.EventOfferPlayEffectData effectData = new EventOfferPlayEffect.EventOfferPlayEffectData();
            effectData.deck_list = Dto.deck_list;
            effectData.heroine_data = Dto.heroine_data;
            effectData.enemy_data = Dto.enemy_data;
            effectData.success_flag = Dto.success_flag;

            EventOfferPlayEffect.EventOfferPlayEffectController bossBattleEffectController = EventOfferPlayEffect.EventOfferPlayEffectController.Create();
            bossBattleEffectController.PlayAnimation(effectData, () =>
            {
                // The effect object is destroyed first, so neither branch leaves it on screen.
                UnityEngine.Object.Destroy(bossBattleEffectController.gameObject);
                if (Dto.success_flag)
                {
                    battleUnit.GoToBattleResult();
                }
                else
                {
                    Scene.EventBattleOffer.Move();
                }
            });
        }
    }
}
