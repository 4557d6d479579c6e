/*
 * Shows the result's drop items one at a time as popups, built from the drop list as DropBonusDto
 * entries, and waits for each popup to close before the next. For a newly obtained item not
 * flagged for training, it then plays a new-character greeting and waits for that too. The two
 * bool fields serve as wait conditions that the popup and greeting callbacks clear. While a
 * greeting runs, tap-skipping on the result controller is turned off.
 */
using System.Collections;
using System.Collections.Generic;
using ObjectExtension;
using UnityEngine;
using EventRoutineResult;
using NewCharaGreeting;

public class EventRoutineResultRewardController : MonoBehaviour
{
    private bool isPlayGreetingEffect;
    private bool isPlayDropEffect;

    private List<EventDropItemList> rewardItemObjectList;
    private EventDropItemList dropData;

    public IEnumerator SetReward(List<EventDropItemList> list)
    {
        // A null list shows nothing; the caller already skips empty lists.
        if (list == null)
        {
            yield break;
        }

        yield return StartCoroutine(ShowRewardItem(list));
    }

    /// <summary>
    /// 報酬カード表示演出
    /// </summary>
    /// <param name="item">Item.</param>
    public IEnumerator ShowRewardItem(List<EventDropItemList> item)
    {
        // All entries are converted first, and the item's name becomes the popup caption.
        List<DropBonusDto> dtoList = new List<DropBonusDto>();
        for (int i = 0; i < item.Count; i++)
        {
            DropBonusDto dto = new DropBonusDto();
            dto.m_card_id = item[i].m_card_id;
            dto.icon_image_file_name = item[i].icon_image_file_name;
            dto.caption = item[i].name;
            dto.evolve_illust_flag = item[i].evolve_flag;
            dtoList.Add(dto);
        }
        // カードを全部表示するまで continue
        for (int i = 0; i < item.Count; i++)
        {
            // デロップ成功したカードを開く開演出を開始するフラグ
            isPlayDropEffect = true;

            DropBonusPopupHelper popup = new DropBonusPopupHelper();
            popup.Create(dtoList[i], () =>
            {
                // デロップ成功したカードを開く開演出終了
                isPlayDropEffect = false;
            });

            // デロップ表示終了を待機
            while (isPlayDropEffect)
            {
                // Waits one frame per check until the popup's callback clears the flag.
                yield return 0;
            }

            // ボーナス扱いで新規ゲットしたカードの前後に挨拶を表示する
            if (item[i].new_flag && !item[i].use_training_flag)
            {
                this.NewCharaGreeting(item[i]);
                // カードの挨拶終了を待機
                while (isPlayGreetingEffect)
                {
                    yield return 0;
                }
            }
        }
    }
    /// <summary>
    /// ボーナス扱いで新規ゲットしたカードの前後に挨拶を表示する
    /// </summary>
    /// <param name="card">This class is dto.</param>
    public void NewCharaGreeting(EventDropItemList card)
    {
        // Disables tap-skip so AnimationSkipFlag cannot change while the greeting is shown.
        EventRoutineResultController.eventRoutineResultController.EnableTapSkipPanel = false;//タップスキップを不可にする
        // Raised before Show so the caller's wait loop has something to wait on until the close
        // callback runs.
        isPlayGreetingEffect = true;

        NewCharaGreetingController newCharaGreeting = NewCharaGreetingController.Create();
        newCharaGreeting.Show(
            card.m_card_id,
            card.evolve_flag,
            card.comment,
            null, () =>
            {
                isPlayGreetingEffect = false;
                // The greeting object is destroyed in its own close callback, and tap-skip is
                // re-enabled afterwards.
                Destroy(newCharaGreeting.gameObject);
                EventRoutineResultController.eventRoutineResultController.EnableTapSkipPanel = true;//タップスキップを可にする
            });
    }
}
