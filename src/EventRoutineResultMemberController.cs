/*
 * Fills the result screen's character slots from card data and plays their animations. SetMember
 * binds each card to a view, up to the smaller of the two list sizes. ShowMember, run afterwards
 * as a coroutine, starts every appear animation at once, then runs each slot's experience
 * animation one after another. The pauses between steps are dropped once the result controller's
 * AnimationSkipFlag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ObjectExtension;
using UnityEngine;
using EventRoutineResult;

public class EventRoutineResultMemberController : MonoBehaviour
{

    [SerializeField]
    private List<EventRoutineResultCharaItem> charaViewList;

    //プレイヤーが所持しているキャラの数
    private int member_count = 0;

    //result時のカードのデータ
    private List<CardCollect> resCardData;

    /// <summary>
    /// Set Member data and click action.
    /// </summary>
    public void SetMember(List<CardCollect> cardData)
    {
        // A null list leaves the object's state and member_count unchanged.
        if (cardData == null)
        {
            return;
        }

        this.resCardData = cardData;
        gameObject.SetActive(true);

        // For example, 5 cards and 4 views give 4; the fifth card is not shown. If SetMember never
        // ran, member_count stays 0 and ShowMember only waits.
        this.member_count = Mathf.Min(resCardData.Count, this.charaViewList.Count);

        for (int i = 0; i < this.member_count; i++)
        {
            // 初期化
            var card = this.resCardData[i];
            var chara = this.charaViewList[i];

            chara.Initialize(true);

            // The max-level flag is derived here as level_after equal to max_level.
            chara.SetData(card.level_before
                    , card.level_after
                    , card.max_level
                    , card.exp_before
                    , card.max_exp_before
                    , card.exp_after
                    , card.max_exp_after
                    , card.level_after == card.max_level, card.level_up_flag
                    , card.love_score_level_up_flag
                    , card.routine_bonus_flag);

            chara.LoadThumbnail(card.m_card_id, card.evolve_illust_flag);
        }
    }

    public IEnumerator ShowMember()
    {
        // サムネ一斉表示
        for (int i = 0; i < member_count; i++)
        {
            charaViewList[i].AppearAnimation();
        }

        // Reads the skip flag through the result controller's static instance, which must already
        // be set.
        if (!EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        // member expアニメーション
        for (int i = 0; i < member_count; i++)
        {
            // カードレベルアップ表示
            yield return StartCoroutine(charaViewList[i].ExpAnimationCoroutine());
            if (!EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
            {
                yield return new WaitForSeconds(0.15f);
            }
        }
    }
}
