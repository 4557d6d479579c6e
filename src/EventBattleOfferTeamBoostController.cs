using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the stamina boost selector on the offer ready screen. SetData copies the keys of
/// boost_deck_power_list into OfferStaminaList in the order the dictionary yields them, so list
/// index i names button i and its stamina cost. The selected index lives in
/// SessionManager.EventBattleOffer.BoostIndex, not in this component. Each selection restyles the
/// buttons, moves the highlight, shows that boost's deck power, and picks a good or bad sprite by
/// comparing the power with the points still needed. At tutorial step 40 it hooks tutorial popups
/// to play or stop an animation and to restore the index held on entry.
/// </summary>
public class EventBattleOfferTeamBoostController : MonoBehaviour
{
    [SerializeField]
    List<UIButton>
        BattleBoostButtonList;
    [SerializeField]
    List<UILabel>
        UseStaminaLabelList;
    [SerializeField]
    UILabel
        DeckTotalPowerLabel;
    [SerializeField]
    UISprite
        BoostButtonHilite;
    [SerializeField]
    UISprite
        JudgeStatusImage;
    [SerializeField]
    Animation
        AnimRoot;

    System.Action OnAniamtionEnd;

    int InitialIndex;
    List<string> OfferStaminaList = new List<string>();
    EventBattleOfferReadyDto Dto = new EventBattleOfferReadyDto();

    public void SetData(EventBattleOfferReadyDto dto)
    {
        Dto = dto;
        // Replaces the list on each call, so later lookups by BoostIndex use the newest DTO's
        // keys.
        OfferStaminaList = new List<string>(Dto.boost_deck_power_list.Keys);
        SetView();
    }

    void SetView()
    {

        // Captured before any click in this view, so the tutorial handler below can put the
        // selection back to this value.
        InitialIndex = SessionManager.EventBattleOffer.BoostIndex;
        SetViewBoostButton();
        // Indexes OfferStaminaList by label position, so the DTO must hold at least as many keys
        // as there are labels, or this throws.
        for (int i = 0; i < UseStaminaLabelList.Count; i++)
        {
            UseStaminaLabelList[i].text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("event_battle_offer_boost_label"), OfferStaminaList[i]);
        }
        SetViewForecastPowerLabel();
        SetEvent();

        // Hooks are registered only while reg_step is 40 and the current tutorial is not already
        // OfferStaminaPopup. SetData reruns SetView, so a repeat call runs this block again.
        if (SessionManager.EventCommon.reg_step == 40 && EventBattleOfferTutorialHelper.CurrentTutorialNumber != EventBattleOfferTutorialHelper.Tutorial.OfferStaminaPopup)
        {
            EventBattleOfferTutorialHelper.Create();
            EventBattleOfferTutorialHelper.SetOnClickAction(EventBattleOfferTutorialHelper.Tutorial.OfferGoodCountPopup, () =>
            {
                PlayTutorialAnimation();
            });
            EventBattleOfferTutorialHelper.SetOnClickAction(EventBattleOfferTutorialHelper.Tutorial.OfferStaminaPopup, () =>
            {
                StopTutorialAnimation();
                SessionManager.EventBattleOffer.BoostIndex = InitialIndex;
                SetViewBoostButton();
            });
        }
    }

    void SetViewBoostButton()
    {
        for (int i = 0; i < BattleBoostButtonList.Count; i++)
        {
            UIButton button = BattleBoostButtonList[i].GetComponent<UIButton>();
            if (SessionManager.EventBattleOffer.BoostIndex == i)
            {
                button.normalSprite = "button_event_offer_stamina_enable_on";
                // The highlight takes the selected button's x and sits 2 higher. The two-argument
                // Vector3 constructor sets z to 0.
                BoostButtonHilite.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y + 2);
            } else
            {
                button.normalSprite = "button_event_offer_stamina_enable_off";
            }
        }
        SetViewForecastPowerLabel();
        SetViewForecastJudgeLabel();
    }

    void SetViewForecastPowerLabel()
    {
        // BoostIndex must be a valid index into OfferStaminaList. The key read here is already a
        // string, so ToString on the next line returns the same key.
        string offerStamina = OfferStaminaList[SessionManager.EventBattleOffer.BoostIndex];
        DeckTotalPowerLabel.text = Dto.boost_deck_power_list[offerStamina.ToString()].ToString();
    }

    void SetViewForecastJudgeLabel()
    {
        string offerStamina = OfferStaminaList[SessionManager.EventBattleOffer.BoostIndex];
        int deckTotalPower = Dto.boost_deck_power_list[offerStamina.ToString()];
        // For example, with hurdle 1000 and player points 400, 600 points remain: a boost power of
        // 600 shows object_offer_good and 599 shows object_offer_bad.
        int restPoint = Dto.hurdle_point - Dto.player_offer_point;
        JudgeStatusImage.spriteName = null;
        if (deckTotalPower >= restPoint)
        {
            JudgeStatusImage.spriteName = "object_offer_good";
        }else{
            JudgeStatusImage.spriteName = "object_offer_bad";
        }
    }

    void SetEvent()
    {
        // Wires exactly five buttons by fixed index, so BattleBoostButtonList needs at least five
        // entries. Each click stores its index in the session and redraws.
        EventDelegate.Set(BattleBoostButtonList[0].onClick, () => this.OnBattleBoostButton(0));
        EventDelegate.Set(BattleBoostButtonList[1].onClick, () => this.OnBattleBoostButton(1));
        EventDelegate.Set(BattleBoostButtonList[2].onClick, () => this.OnBattleBoostButton(2));
        EventDelegate.Set(BattleBoostButtonList[3].onClick, () => this.OnBattleBoostButton(3));
        EventDelegate.Set(BattleBoostButtonList[4].onClick, () => this.OnBattleBoostButton(4));
    }

    public void OnBattleBoostButton(int buttonIndex)
    {
        SessionManager.EventBattleOffer.BoostIndex = buttonIndex;
        SetViewBoostButton();
    }

    void PlayTutorialAnimation()
    {
        AnimRoot.Play(AnimRoot.clip.name);
    }

    void StopTutorialAnimation()
    {
        AnimRoot.Stop();
    }

    void OnTutorialAniamtionEnd()
    {
        // Does nothing when no action has been assigned.
        if (OnAniamtionEnd == null)
            return;

        OnAniamtionEnd();
    }

    public int GetUseStaminaByBoostIndex()
    {
        // Turns the selected key into a stamina cost, for example "3" to 3. A key that is not a
        // whole number makes int.Parse throw FormatException.
        return int.Parse(OfferStaminaList[SessionManager.EventBattleOffer.BoostIndex]);
    }

}
