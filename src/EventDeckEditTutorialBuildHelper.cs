/*
 * Runs a fixed seven-step event deck-edit tutorial through static state. Create removes existing
 * tutorial masks, builds a dictionary mapping every Tutorial step to its TutorialDto, and sets the
 * current step to the start step. SetTutorialNumber runs the leaving step's StepEndAction,
 * switches the current step, and then has GoNextStepTutorial show whatever the new step's DTO
 * defines. Create must run before SetTutorialNumber or SetOnClickAction, since both index
 * TutorialDic, which is null until then. Steps whose OK callback calls OnClickAction also need
 * SetOnClickAction to have registered an action for them before that button is tapped.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class EventDeckEditTutorialBuildHelper
{
    // 現在のチュートリアルステップ
    public static Tutorial CurrentTutorialNumber;

    // 現在のチュートリアルステップで実行するもの
    public enum Tutorial
    {
        /// <summary>
        /// Declaration order does not drive progression. Steps advance only through
        /// SetTutorialNumber calls, which use either NextTutorialNumber or an explicitly chosen
        /// step.
        /// </summary>
        EventDeckEditTutorialStart,
        EventDeckEditPopup,
        EventDeckFixPopup,
        MemberSelectPopup,
        TapWaitMask,
        EventRoutineStartArrow,
        EventDeckEditTutorialEnd
    }

    // チュートリアルの情報保持用のDictionary
    private static IDictionary<Tutorial, TutorialDto> TutorialDic = null;

    private static System.Action cbf;

    public static void Create()
    {
        // Clears masks still on screen from an earlier tutorial before the new step table is
        // built.
        TutorialMaskBuildHelper.Destroy();

        // チュートリアルの管理情報を初期化
        TutorialDic = CreateEventDeckEditTutorialDic();

        // The start DTO's TutorialNumber is the start step itself, so this selects
        // EventDeckEditTutorialStart. No popup or mask appears yet, because GoNextStepTutorial is
        // not called here.
        CurrentTutorialNumber = (Tutorial)TutorialDic[Tutorial.EventDeckEditTutorialStart].TutorialNumber;
    }

    /// <summary>
    /// チュートリアルを次に進める
    /// </summary>
    public static void SetTutorialNumber(Tutorial newNumber)
    {
        // The end action belongs to the step being left and runs before the switch. For example,
        // moving on from EventRoutineStartArrow destroys its arrow and the masks.
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }

        // チュートリアルを次に進める
        CurrentTutorialNumber = newNumber;

        // 次のチュートリアルの開始時処理をする
        GoNextStepTutorial();
    }

    /// <summary>
    /// チュートリアル進行ボタンを押下した時のアクションを登録する
    /// </summary>
    public static void SetOnClickAction(Tutorial tutorialNumber, System.Action onClickAction)
    {
        // Replaces any earlier action for that step. The OK callbacks read OnClickAction only when
        // tapped, so registering after Create but before the tap is enough.
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// 次のチュートリアルの開始時の処理を実行する
    /// </summary>
    private static void GoNextStepTutorial()
    {
        var tutorialDto = TutorialDic[CurrentTutorialNumber];

        // チュートリアル実行を開始する(マスクを操作可能にする)
        tutorialDto.IsExecStarted = true;

        // チュートリアルのメッセージが受け取れた場合は表示するようにする
        if (tutorialDto.Message != null && !string.IsNullOrEmpty(tutorialDto.Message.Message))
        {
            IVFMessage ButtonMessage = tutorialDto.ButtonMessage;
            TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, 0, null, ButtonMessage);
        }

        // 矢印の情報が取れた場合は表示
        if (tutorialDto.FingerAnimeDto != null)
        {
            // Each element below is checked on its own, so one step can show several.
            // EventDeckEditPopup shows a popup plus a proxy button, and TapWaitMask shows only
            // masks.
            TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
        }

        // エフェクトの情報が取れた場合は表示
        if (tutorialDto.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(tutorialDto);
        }

        // マスクの情報が取れた場合は表示
        if (tutorialDto.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
        }

        // 代理ボタンの位置情報が取得できた時
        if (tutorialDto.ProxyButtonPosition != null)
        {
            TutorialProxyButtonBuildHelper.Create(tutorialDto);
        }
    }

    #region イベントエントリー書き換え前

    /// <summary>
    /// イベントエントリー書き換え前チュートリアル進行情報
    /// </summary>
    private static IDictionary<Tutorial, TutorialDto> CreateEventDeckEditTutorialDic()
    {
        // Every enum value gets exactly one entry, so a lookup by any Tutorial value finds a DTO.
        // A repeated Add of the same key would throw ArgumentException.
        Dictionary<Tutorial, TutorialDto> tutorialDic = new Dictionary<Tutorial, TutorialDto>();

        tutorialDic.Add(Tutorial.EventDeckEditTutorialStart, CreateEventEntryTutorialStart());
        tutorialDic.Add(Tutorial.EventDeckEditPopup, CreateEventDeckEditPopup());
        tutorialDic.Add(Tutorial.EventDeckFixPopup, CreateEventDeckFixPopup());
        tutorialDic.Add(Tutorial.MemberSelectPopup, CreateMemberSelectPopup());
        tutorialDic.Add(Tutorial.TapWaitMask, CreateWaitSelectMemberMask());
        tutorialDic.Add(Tutorial.EventRoutineStartArrow, CreateRoutineStartArrow());
        tutorialDic.Add(Tutorial.EventDeckEditTutorialEnd, CreateEventTutorialEndMessageFinish());

        return tutorialDic;
    }

    /// <summary>
    ///　スタート時処理
    /// </summary>
    private static TutorialDto CreateEventEntryTutorialStart()
    {
        // The start step carries no message, arrow, effect, mask or proxy button, so entering it
        // displays nothing.
        return new TutorialDto
        {
            TutorialNumber = Tutorial.EventDeckEditTutorialStart,
            NextTutorialNumber = Tutorial.EventDeckEditPopup
        };
    }

    /// <summary>
    /// 「編成しよう」ポップアップ
    /// </summary>
    private static TutorialDto CreateEventDeckEditPopup()
    {
        var tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = Tutorial.EventDeckEditPopup;
        tutorialDto.NextTutorialNumber = Tutorial.EventDeckFixPopup;
        tutorialDto.Message = EventTutorialMessage.EventDeckEditPopup;
        tutorialDto.ButtonMessage = EventTutorialMessage.EventDeckEditAutoButton;
        tutorialDto.ProxyButtonPosition = new VFPosition(0, -70, 0);
        // The lambda captures this DTO and reads its OnClickAction at tap time. It therefore
        // requires an action registered through SetOnClickAction for EventDeckEditPopup.
        tutorialDto.OkButtonCallback = () => { tutorialDto.OnClickAction(); };
        return tutorialDto;
    }

    /// <summary>
    /// 「編成の固定」ポップアップ
    /// </summary>
    private static TutorialDto CreateEventDeckFixPopup()
    {
        var tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = Tutorial.EventDeckFixPopup;
        tutorialDto.NextTutorialNumber = Tutorial.MemberSelectPopup;
        tutorialDto.Message = EventTutorialMessage.EventDeckFixPopup;
        // This step depends in the same way on an action registered through SetOnClickAction for
        // EventDeckFixPopup.
        tutorialDto.OkButtonCallback = () => { tutorialDto.OnClickAction(); };
        return tutorialDto;
    }

    /// <summary>
    /// 「出撃メンバーを選択自動編成を押す」ポップアップ
    /// </summary>
    private static TutorialDto CreateMemberSelectPopup()
    {
        var tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = Tutorial.MemberSelectPopup;
        tutorialDto.NextTutorialNumber = Tutorial.TapWaitMask;
        tutorialDto.Message = EventTutorialMessage.EventRoutineMemberSelectPopup;
        tutorialDto.OkButtonCallback = () =>
        {
            // With exactly four selected cards the mask step is skipped and the tutorial jumps to
            // the routine start arrow. Any other count, such as 0 or 3, goes to TapWaitMask
            // through NextTutorialNumber.
            if (SessionManager.EventDeckList.select_card_list.Count == 4)
            {
                SetTutorialNumber(Tutorial.EventRoutineStartArrow);
            }
            else {
                SetTutorialNumber((Tutorial)tutorialDto.NextTutorialNumber);
            }
        };
        return tutorialDto;
    }

    /// <summary>
    /// 「自動編成画面での操作を切替」タップ不可マスク
    /// </summary>
    private static TutorialDto CreateWaitSelectMemberMask()
    {
        var tutorialDto = new TutorialDto();

        tutorialDto.TutorialNumber = Tutorial.TapWaitMask;
        tutorialDto.NextTutorialNumber = Tutorial.EventRoutineStartArrow;

        // Four masks span the full display width: a 150-high strip at the top, two 60-high bands
        // at y 125 and -55, and a bottom strip as tall as the footer.
        List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();

        TutorialMaskDto tutorialMaskDto1 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(VFPositionType.Top),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 150
        };
        maskList.Add(tutorialMaskDto1);

        TutorialMaskDto tutorialMaskDto2 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, 125),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 60
        };
        maskList.Add(tutorialMaskDto2);

        TutorialMaskDto tutorialMaskDto3 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, -55),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 60
        };
        maskList.Add(tutorialMaskDto3);

        TutorialMaskDto tutorialMaskDto4 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(VFPositionType.Bottom),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.FooterHeight
        };
        maskList.Add(tutorialMaskDto4);

        // No message or OK callback is set for this step, so nothing built here calls
        // SetTutorialNumber while it is current.
        tutorialDto.MaskDtoList = maskList;

        return tutorialDto;
    }

    /// <summary>
    /// ルーチン開始の矢印
    /// </summary>
    private static TutorialDto CreateRoutineStartArrow()
    {
        var tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = Tutorial.EventRoutineStartArrow;
        tutorialDto.NextTutorialNumber = Tutorial.EventDeckEditTutorialEnd;

        var fingerDto = new FingerDto();
        fingerDto.Direction = FingerDirection.TopLeft;
        fingerDto.LocalPosition = new VFPosition(160, -328, 0);

        tutorialDto.FingerAnimeDto = fingerDto;
        // Runs when SetTutorialNumber leaves this step, removing the arrow and the masks left from
        // TapWaitMask before the end step starts.
        tutorialDto.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };
        return tutorialDto;
    }

    /// <summary>
    /// チュートリアルの終了情報を設定する
    /// </summary>
    private static TutorialDto CreateEventTutorialEndMessageFinish()
    {
        // チュートリアルの情報を登録する
        return new TutorialDto
        {
            TutorialNumber = Tutorial.EventDeckEditTutorialEnd,
            NextTutorialNumber = null
        };
    }

    #endregion
}
