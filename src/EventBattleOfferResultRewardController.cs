/*
 * Shows dropped items one popup at a time and adds a new-character greeting after qualifying
 * cards. Two bool fields serve as wait flags: completion callbacks clear them while the coroutine
 * polls them each frame.
 */
using NewCharaGreeting;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EventBattleOfferResultRewardController : MonoBehaviour
{
    private bool isPlayGreetingEffect = false;
    private bool isPlayDropEffect = false;
    private List<DropBonusDto> rewardItemObjectList = null;

    /// <summary>
    /// A null list ends at once; an empty list passes through with nothing shown.
    /// </summary>
    public IEnumerator SetReward(List<EventOfferDropItemList> list)
    {
        if (list == null)
        {
            yield break;
        }
        yield return StartCoroutine(ShowRewardItem(list));
    }

    public IEnumerator ShowRewardItem(List<EventOfferDropItemList> item)
    {
        var dtoList = new List<DropBonusDto>();
        for (int i = 0; i < item.Count; i++)
        {
            var dto = new DropBonusDto();
            dto.m_card_id = item[i].m_card_id;
            dto.icon_image_file_name = item[i].icon_image_file_name;
            dto.caption = item[i].caption;
            dto.evolve_illust_flag = item[i].evolve_illust_flag;
            dtoList.Add(dto);
        }

        // Each popup must close, clearing the flag through its callback, before the next one
        // opens.
        for (int i = 0; i < item.Count; i++)
        {
            isPlayDropEffect = true;
            var popup = new DropBonusPopupHelper();
            popup.Create(dtoList[i], () => isPlayDropEffect = false);

            while (isPlayDropEffect) yield return 0;

            // The greeting follows the drop popup only for cards flagged new and not flagged for
            // training.
            if (item[i].new_flag && !item[i].use_training_flag)
            {
                NewCharaGreeting(item[i]);
                while (isPlayGreetingEffect) yield return 0;
            }
        }
    }

    public void NewCharaGreeting(EventOfferDropItemList card)
    {
        // Tap-skip is turned off while the greeting shows; its close callback clears the wait
        // flag, destroys the greeting object and turns tap-skip back on.
        EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.EnableTapSkipPanel = false;
        isPlayGreetingEffect = true;
        var newCharaGreeting = NewCharaGreetingController.Create();
        newCharaGreeting.Show(card.m_card_id, card.evolve_illust_flag, card.comment, null, () =>
        {
            isPlayGreetingEffect = false;
            Destroy(newCharaGreeting.gameObject);
            EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.EnableTapSkipPanel = true;
            return;
        });
    }
}
