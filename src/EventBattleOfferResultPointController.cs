/*
 * Animates the four event point totals on the battle result screen as counting labels.
 * SetResultPoint clears and hides all four labels. ShowPointAnimation then reveals them one after
 * another in the order clear, special bonus, gained, total, each counting up over ten frames with
 * a sound on the first frame. All pacing reads AnimationSkipFlag through the static result
 * controller instance, which must be assigned before these coroutines run; once the flag is set,
 * counting and the pauses between labels are cut short and each label jumps to its final value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventBattleOfferResultPointController : MonoBehaviour
{
    #region "Variables"

    [Header("Label"), SerializeField]
    private UILabel clearPointLabel;

    [SerializeField]
    private UILabel specialBonusPointLabel;

    [SerializeField]
    private UILabel getPointLabel;

    [SerializeField]
    private UILabel totalPointLabel;

    private EventBattleOfferResultPointList pointList;

    #endregion

    #region "Public Functions"

    /// <summary>
    /// Clears and hides all four labels, so each one stays hidden until its own step in
    /// ShowPointAnimation activates it.
    /// </summary>
    public void SetResultPoint()
    {
        clearPointLabel.text = String.Empty;
        specialBonusPointLabel.text = String.Empty;
        getPointLabel.text = String.Empty;
        totalPointLabel.text = String.Empty;

        clearPointLabel.gameObject.SetActive(false);
        specialBonusPointLabel.gameObject.SetActive(false);
        getPointLabel.gameObject.SetActive(false);
        totalPointLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the four steps in sequence; a tap mid-count ends the current count, and every later
    /// count and pause is then skipped because the flag stays set.
    /// </summary>
    public IEnumerator ShowPointAnimation(EventBattleOfferResultPointList pointList)
    {
        yield return ShowClearPoitLabel(pointList.clear_event_point);
        if (!EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return ShowSpecialBonusPoitLabel(pointList.special_bonus_event_point);
        if (!EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return ShowGetPoitLabel(pointList.get_event_point);
        if (!EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return ShowTotalPoitLabel(pointList.total_event_point);
        if (!EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return null;
    }

    /// <summary>
    /// Counts up over ten frames by showing round(value / 10 * i) for i from 0 to 9; with 100 the
    /// label reads 0, 10, ... 90, and the exact value is written after the loop.
    /// </summary>
    public IEnumerator ShowClearPoitLabel(int clear_point)
    {
        clearPointLabel.gameObject.SetActive(true);

        int frameCount = 10;
        for (int i = 0; i < frameCount; i++)
        {
            // Checked before the sound, so if the skip is already set on entry, no sound plays and
            // the label jumps straight to its final value.
            if (EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0)
            {
                ResourceSE.SE_RESULT_07.Play();
            }

            clearPointLabel.text = Mathf.Round((clear_point / (float)frameCount) * i).ToString();
            yield return null;
        }

        // Needed because the loop stops one step short of the target and may also break early on a
        // skip.
        clearPointLabel.text = clear_point.ToString();

        yield return null;
    }

    /// <summary>
    /// Same ten-frame count-up and skip handling as ShowClearPoitLabel, applied to the gained
    /// points label.
    /// </summary>
    public IEnumerator ShowGetPoitLabel(int get_point)
    {
        getPointLabel.gameObject.SetActive(true);

        int frameCount = 10;
        for (int i = 0; i < frameCount; i++)
        {
            if (EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0)
            {
                ResourceSE.SE_RESULT_07.Play();
            }

            getPointLabel.text = Mathf.Round((get_point / (float)frameCount) * i).ToString();
            yield return null;
        }

        getPointLabel.text = get_point.ToString();

        yield return null;
    }

    /// <summary>
    /// Same count-up and skip handling, applied to the special bonus label.
    /// </summary>
    public IEnumerator ShowSpecialBonusPoitLabel(int special_bonus_point)
    {
        specialBonusPointLabel.gameObject.SetActive(true);

        int frameCount = 10;
        for (int i = 0; i < frameCount; i++)
        {
            if (EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0)
            {
                ResourceSE.SE_RESULT_07.Play();
            }

            specialBonusPointLabel.text = Mathf.Round((special_bonus_point / (float)frameCount) * i).ToString();
            yield return null;
        }

        specialBonusPointLabel.text = special_bonus_point.ToString();

        yield return null;
    }

    /// <summary>
    /// Same count-up and skip handling, applied to the total points label.
    /// </summary>
    public IEnumerator ShowTotalPoitLabel(int total_point)
    {
        totalPointLabel.gameObject.SetActive(true);

        int frameCount = 10;
        for (int i = 0; i < frameCount; i++)
        {
            if (EventOfferBattle.EventBattleOfferResultController.eventBattleOfferResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0)
            {
                ResourceSE.SE_RESULT_07.Play();
            }

            totalPointLabel.text = Mathf.Round((total_point / (float)frameCount) * i).ToString();
            yield return null;
        }

        totalPointLabel.text = total_point.ToString();

        yield return null;
    }

    #endregion
}
