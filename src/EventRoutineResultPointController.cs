/*
 * Shows the result screen's four point labels as short count-ups. SetResultPoint clears and hides
 * them. ShowPointAnimation then reveals clear points, special bonus, gained points and the total,
 * in that order, with 0.3 s pauses. The total comes from the session's event_point rather than the
 * passed list. Each count-up runs ten frames, plays a sound on the first, stops early once the
 * result controller's AnimationSkipFlag is on, and always ends on the exact value.
 */
using System.Collections;
using System.Collections.Generic;
using ObjectExtension;
using UnityEngine;
using EventRoutineResult;

public class EventRoutineResultPointController : MonoBehaviour
{
    [SerializeField, Header("Label")]
    private UILabel clearPointLabel;
    [SerializeField]
    private UILabel specialBonusPointLabel;
    [SerializeField]
    private UILabel getPointLabel;
    [SerializeField]
    private UILabel totalPointLabel;

    private EventRoutinePointList pointList;

    //result画面に入った時最初に呼ばれてラベル初期化
    public void SetResultPoint()
    {
        clearPointLabel.text = string.Empty;
        specialBonusPointLabel.text = string.Empty;
        getPointLabel.text = string.Empty;
        totalPointLabel.text = string.Empty;
        clearPointLabel.gameObject.SetActive(false);
        specialBonusPointLabel.gameObject.SetActive(false);
        getPointLabel.gameObject.SetActive(false);
        totalPointLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The list must not be null; the caller returns before this when it is.
    /// </summary>
    public IEnumerator ShowPointAnimation(EventRoutinePointList pointList)
    {
        // Each label's count-up finishes before the next pause, so the four appear strictly one
        // after another.
        yield return ShowClearPoitLabel(pointList.clear_event_point);

        if (!EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return ShowSpecialBonusPoitLabel(pointList.special_bonus_event_point);

        if (!EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return ShowGetPoitLabel(pointList.get_event_point);

        if (!EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        // Unlike the other three values, the total comes from the session.
        yield return ShowTotalPoitLabel(SessionManager.EventCommon.event_point);

        if (!EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
        {
            yield return new WaitForSeconds(0.3f);
        }

        yield return null;
    }

    #region Show Point Aniamtion

    /// <summary>
    /// For example, 25 points show round(2.5 × i) for i from 0 to 9: 0, 2, 5, 8 and so on, up to
    /// 22. Mathf.Round takes halves to the even number, and the loop never reaches the full value;
    /// the line after it sets 25.
    /// </summary>
    public IEnumerator ShowClearPoitLabel(int clear_point)
    {
        clearPointLabel.gameObject.SetActive(true);
        int frameCount = 10;

        for (int i = 0; i < frameCount; i++)
        {
            // If skipping is already on, the label jumps straight to the value and no sound plays.
            if (EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0) ResourceSE.SE_RESULT_07.Play();
            clearPointLabel.text = Mathf.Round((float)clear_point / frameCount * i).ToString();
            yield return null;
        }


        // Runs after both a full loop and an early break, so the label always ends exact.
        clearPointLabel.text = clear_point.ToString();
        yield return null;
    }

    /// <summary>
    /// Same ten-frame count-up as the clear label, applied to the gained points.
    /// </summary>
    public IEnumerator ShowGetPoitLabel(int get_point)
    {
        getPointLabel.gameObject.SetActive(true);
        int frameCount = 10;

        for (int i = 0; i < frameCount; i++)
        {
            if (EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0) ResourceSE.SE_RESULT_07.Play();
            getPointLabel.text = Mathf.Round((float)get_point / frameCount * i).ToString();
            yield return null;
        }

        getPointLabel.text = get_point.ToString();
        yield return null;
    }

    /// <summary>
    /// Same ten-frame count-up, applied to the special bonus points.
    /// </summary>
    public IEnumerator ShowSpecialBonusPoitLabel(int special_bonus_point)
    {
        specialBonusPointLabel.gameObject.SetActive(true);
        int frameCount = 10;

        for (int i = 0; i < frameCount; i++)
        {
            if (EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0) ResourceSE.SE_RESULT_07.Play();
            specialBonusPointLabel.text = Mathf.Round((float)special_bonus_point / frameCount * i).ToString();
            yield return null;
        }

        specialBonusPointLabel.text = special_bonus_point.ToString();
        yield return null;
    }

    /// <summary>
    /// Same ten-frame count-up, applied to the total passed in, which is the session's event_point.
    /// </summary>
    public IEnumerator ShowTotalPoitLabel(int total_point)
    {
        totalPointLabel.gameObject.SetActive(true);
        int frameCount = 10;

        for (int i = 0; i < frameCount; i++)
        {
            if (EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag)
            {
                break;
            }

            if (i == 0) ResourceSE.SE_RESULT_07.Play();
            totalPointLabel.text = Mathf.Round((float)total_point / frameCount * i).ToString();
            yield return null;
        }

        totalPointLabel.text = total_point.ToString();
        yield return null;
    }
    #endregion
}
