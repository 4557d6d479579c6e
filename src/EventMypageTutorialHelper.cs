/*
 * Runs the event my-page tutorials as a step machine over static state. Create picks one of three
 * step dictionaries from SessionManager.EventCommon.reg_step and jumps to a starting step.
 * SetTutorialNumber runs the leaving step's StepEndAction, stores the new step and builds its
 * popup, finger arrow, effect, mask or proxy button. Popup steps advance from their own OK
 * callback, while mask and arrow steps wait for a SetTutorialNumber call from outside. Create must
 * run before SetTutorialNumber or SetOnClickAction, since both index TutorialDic.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public static class EventMypageTutorialHelper
{
	/// <summary>
	/// Step ids for all three sequences; each dictionary holds only its own slice (entry, offer or
	/// my-page), so an id from another slice is not a key in the current TutorialDic.
	/// </summary>
	public enum Tutorial
	{
		EventEntryTutorialStart,
		EventPlayPopup,
		EventMypageMask,
		EventEntryTutorialEnd,
		EventOfferTutorialStart,
		EventOfferOccurPopup,
		EventOfferArrow,
		EventOfferTutorialEnd,
		EventMypageTutorialStart,
		EventTutorialEndPopup,
		EventMypageTutorialEnd
	}

	/// <summary>
	/// Step whose DTO is active now; SetTutorialNumber reads it to find the StepEndAction to run
	/// before replacing it.
	/// </summary>
	public static EventMypageTutorialHelper.Tutorial CurrentTutorialNumber;
	/// <summary>
	/// Null until Create sees a handled reg_step; each such Create call replaces the whole
	/// dictionary, dropping OnClickAction values set earlier.
	/// </summary>
	private static IDictionary<EventMypageTutorialHelper.Tutorial, TutorialDto> TutorialDic = null;

	public static void Create()
	{
		// Maps reg_step to a sequence and entry point, e.g. 40 gives the offer steps starting at
		// EventOfferArrow, skipping the offer popup. Any other value, such as 50, leaves
		// TutorialDic and CurrentTutorialNumber unchanged and shows nothing.
		switch (SessionManager.EventCommon.reg_step)
		{
		case 0:
			EventMypageTutorialHelper.TutorialDic = EventMypageTutorialHelper.CreateEventEntryTutorialDic();
			// The current step is set to the start step first so that SetTutorialNumber finds a
			// key in the new dictionary; the start step has no StepEndAction, so nothing is torn
			// down.
			EventMypageTutorialHelper.CurrentTutorialNumber = (EventMypageTutorialHelper.Tutorial)EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.Tutorial.EventEntryTutorialStart].TutorialNumber;
			// With reg_step 0 this follows the start step's NextTutorialNumber to EventPlayPopup,
			// the first visible step.
			EventMypageTutorialHelper.SetTutorialNumber((EventMypageTutorialHelper.Tutorial)EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.Tutorial.EventEntryTutorialStart].NextTutorialNumber);
			break;
		case 10:
		case 20:
			EventMypageTutorialHelper.TutorialDic = EventMypageTutorialHelper.CreateEventEntryTutorialDic();
			EventMypageTutorialHelper.CurrentTutorialNumber = (EventMypageTutorialHelper.Tutorial)EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.Tutorial.EventEntryTutorialStart].TutorialNumber;
			// Steps 10 and 20 resume past the play popup and go straight to the mask step.
			EventMypageTutorialHelper.SetTutorialNumber(EventMypageTutorialHelper.Tutorial.EventMypageMask);
			break;
		case 30:
			EventMypageTutorialHelper.TutorialDic = EventMypageTutorialHelper.CreateEventOfferTutorialDic();
			EventMypageTutorialHelper.CurrentTutorialNumber = (EventMypageTutorialHelper.Tutorial)EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.Tutorial.EventOfferTutorialStart].TutorialNumber;
			EventMypageTutorialHelper.SetTutorialNumber(EventMypageTutorialHelper.Tutorial.EventOfferOccurPopup);
			break;
		case 40:
			EventMypageTutorialHelper.TutorialDic = EventMypageTutorialHelper.CreateEventOfferTutorialDic();
			EventMypageTutorialHelper.CurrentTutorialNumber = (EventMypageTutorialHelper.Tutorial)EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.Tutorial.EventOfferTutorialStart].TutorialNumber;
			EventMypageTutorialHelper.SetTutorialNumber(EventMypageTutorialHelper.Tutorial.EventOfferArrow);
			break;
		case 60:
			EventMypageTutorialHelper.TutorialDic = EventMypageTutorialHelper.CreateEventMypageTutorialDic();
			EventMypageTutorialHelper.CurrentTutorialNumber = (EventMypageTutorialHelper.Tutorial)EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.Tutorial.EventMypageTutorialStart].TutorialNumber;
			EventMypageTutorialHelper.SetTutorialNumber((EventMypageTutorialHelper.Tutorial)EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.Tutorial.EventMypageTutorialStart].NextTutorialNumber);
			break;
		}
	}

	/// <summary>
	/// The leaving step's StepEndAction runs before CurrentTutorialNumber changes, so masks and
	/// arrows it built are destroyed before the new step builds its own. If newNumber is not in the
	/// current dictionary, the lookup in GoNextStepTutorial throws KeyNotFoundException after the
	/// number is already stored.
	/// </summary>
	public static void SetTutorialNumber(EventMypageTutorialHelper.Tutorial newNumber)
	{
		if (EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.CurrentTutorialNumber].StepEndAction != null)
		{
			EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.CurrentTutorialNumber].StepEndAction();
		}
		EventMypageTutorialHelper.CurrentTutorialNumber = newNumber;
		EventMypageTutorialHelper.GoNextStepTutorial();
	}

	/// <summary>
	/// Overwrites the OnClickAction of one step in the current dictionary; calling it before
	/// Create, or with a step from another sequence, fails on the lookup.
	/// </summary>
	public static void SetOnClickAction(EventMypageTutorialHelper.Tutorial tutorialNumber, Action onClickAction)
	{
		EventMypageTutorialHelper.TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}

	/// <summary>
	/// Each visual part is built independently from whichever DTO fields are set, so one step may
	/// show several at once; start and end steps set none and show nothing. The popup is skipped
	/// when Message is null or its text is empty.
	/// </summary>
	private static void GoNextStepTutorial()
	{
		TutorialDto tutorialDto = EventMypageTutorialHelper.TutorialDic[EventMypageTutorialHelper.CurrentTutorialNumber];
		tutorialDto.IsExecStarted = true;
		if (tutorialDto.Message != null && !string.IsNullOrEmpty(tutorialDto.Message.Message))
		{
			IVFMessage buttonMessage = tutorialDto.ButtonMessage;
			// The callback passed here is the step's OkButtonCallback, which for popup steps is
			// what advances the sequence.
			TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, 0, null, buttonMessage);
		}
		if (tutorialDto.FingerAnimeDto != null)
		{
			TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
		}
		if (tutorialDto.EffectPic != null)
		{
			TutorialEffectBuildHelper.Create(tutorialDto);
		}
		if (tutorialDto.MaskDtoList != null)
		{
			TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
		}
		if (tutorialDto.ProxyButtonPosition != null)
		{
			TutorialProxyButtonBuildHelper.Create(tutorialDto);
		}
	}

	private static IDictionary<EventMypageTutorialHelper.Tutorial, TutorialDto> CreateEventEntryTutorialDic()
	{
		return new Dictionary<EventMypageTutorialHelper.Tutorial, TutorialDto>
		{
			{
				EventMypageTutorialHelper.Tutorial.EventEntryTutorialStart,
				EventMypageTutorialHelper.CreateEventEntryTutorialStart()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventPlayPopup,
				EventMypageTutorialHelper.CreateEventStartPopup()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventMypageMask,
				EventMypageTutorialHelper.CreateEntryMask()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventEntryTutorialEnd,
				EventMypageTutorialHelper.CreateEventEntryTutorialFinish()
			}
		};
	}

	private static IDictionary<EventMypageTutorialHelper.Tutorial, TutorialDto> CreateEventOfferTutorialDic()
	{
		return new Dictionary<EventMypageTutorialHelper.Tutorial, TutorialDto>
		{
			{
				EventMypageTutorialHelper.Tutorial.EventOfferTutorialStart,
				EventMypageTutorialHelper.CreateEventOfferTutorialStart()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventOfferOccurPopup,
				EventMypageTutorialHelper.CreateEventOfferOccurPopup()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventOfferArrow,
				EventMypageTutorialHelper.CreateEventOfferArrow()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventOfferTutorialEnd,
				EventMypageTutorialHelper.CreateEventOfferTutorialFinish()
			}
		};
	}

	private static IDictionary<EventMypageTutorialHelper.Tutorial, TutorialDto> CreateEventMypageTutorialDic()
	{
		return new Dictionary<EventMypageTutorialHelper.Tutorial, TutorialDto>
		{
			{
				EventMypageTutorialHelper.Tutorial.EventMypageTutorialStart,
				EventMypageTutorialHelper.CreateEventTutorialEndMessageStart()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventTutorialEndPopup,
				EventMypageTutorialHelper.CreateEventTutorialEndPopup()
			},
			{
				EventMypageTutorialHelper.Tutorial.EventMypageTutorialEnd,
				EventMypageTutorialHelper.CreateEventTutorialEndMessageFinish()
			}
		};
	}

	/// <summary>
	/// Invisible start step; it only points at the first visible step through NextTutorialNumber.
	/// </summary>
	private static TutorialDto CreateEventEntryTutorialStart()
	{
		return new TutorialDto
		{
			TutorialNumber = EventMypageTutorialHelper.Tutorial.EventEntryTutorialStart,
			NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventPlayPopup
		};
	}

	private static TutorialDto CreateEventStartPopup()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = EventMypageTutorialHelper.Tutorial.EventPlayPopup;
		dto.NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventMypageMask;
		dto.Message = EventTutorialMessage.EventPlayPopup;
		// The delegate captures dto and reads NextTutorialNumber when OK is pressed, so it follows
		// whatever value the field holds at click time.
		dto.OkButtonCallback = delegate
		{
			EventMypageTutorialHelper.SetTutorialNumber((EventMypageTutorialHelper.Tutorial)dto.NextTutorialNumber);
		};
		return dto;
	}

	private static TutorialDto CreateEntryMask()
	{
		TutorialDto tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = EventMypageTutorialHelper.Tutorial.EventMypageMask;
		tutorialDto.NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventEntryTutorialEnd;
		// Two masks: a full-width band 672 tall from the top and a full-width band of footer
		// height at the bottom, leaving the strip between them uncovered.
		List<TutorialMaskDto> list = new List<TutorialMaskDto>();
		list.Add(new TutorialMaskDto
		{
			MaskPosition = new VFPosition(VFPositionType.Top, null, 0f),
			MaskWidth = (int)ScreenUtil.DisplayWidth,
			MaskHeight = 672
		});
		list.Add(new TutorialMaskDto
		{
			MaskPosition = new VFPosition(VFPositionType.Bottom, null, 0f),
			MaskWidth = (int)ScreenUtil.DisplayWidth,
			MaskHeight = (int)ScreenUtil.FooterHeight
		});
		tutorialDto.MaskDtoList = list;
		// Uses += so the mask teardown adds to any StepEndAction already present; it runs when
		// SetTutorialNumber leaves this step. Nothing in this class leaves this step, so that call
		// must come from elsewhere.
		tutorialDto.StepEndAction += delegate
		{
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}

	/// <summary>
	/// Terminal step: no callback and a null NextTutorialNumber, so the entry sequence stops here.
	/// </summary>
	private static TutorialDto CreateEventEntryTutorialFinish()
	{
		return new TutorialDto
		{
			TutorialNumber = EventMypageTutorialHelper.Tutorial.EventEntryTutorialEnd,
			NextTutorialNumber = null
		};
	}

	private static TutorialDto CreateEventOfferTutorialStart()
	{
		return new TutorialDto
		{
			TutorialNumber = EventMypageTutorialHelper.Tutorial.EventOfferTutorialStart,
			NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventOfferOccurPopup
		};
	}

	private static TutorialDto CreateEventOfferOccurPopup()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = EventMypageTutorialHelper.Tutorial.EventOfferOccurPopup;
		dto.NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventOfferArrow;
		dto.Message = EventTutorialMessage.EventOfferOccurPopup;
		dto.OkButtonCallback = delegate
		{
			EventMypageTutorialHelper.SetTutorialNumber((EventMypageTutorialHelper.Tutorial)dto.NextTutorialNumber);
		};
		return dto;
	}

	private static TutorialDto CreateEventOfferArrow()
	{
		TutorialDto tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = EventMypageTutorialHelper.Tutorial.EventOfferArrow;
		tutorialDto.NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventOfferTutorialEnd;
		// Finger points right from local position (114, -314).
		tutorialDto.FingerAnimeDto = new FingerDto
		{
			Direction = FingerDirection.Right,
			LocalPosition = new VFPosition(114f, -314f, 0f)
		};
		List<TutorialMaskDto> list = new List<TutorialMaskDto>();
		list.Add(new TutorialMaskDto
		{
			MaskPosition = new VFPosition(VFPositionType.Top, null, 0f),
			MaskWidth = (int)ScreenUtil.DisplayWidth,
			MaskHeight = 672
		});
		list.Add(new TutorialMaskDto
		{
			MaskPosition = new VFPosition(VFPositionType.Bottom, null, 0f),
			MaskWidth = (int)ScreenUtil.DisplayWidth,
			MaskHeight = (int)ScreenUtil.FooterHeight
		});
		// A third mask covers a 390-wide, full-height band on the left, so only the right part of
		// the middle strip stays uncovered.
		list.Add(new TutorialMaskDto
		{
			MaskPosition = new VFPosition(VFPositionType.Left, null, 0f),
			MaskWidth = 390,
			MaskHeight = (int)ScreenUtil.DisplayHeight
		});
		tutorialDto.MaskDtoList = list;
		// Plain assignment replaces any earlier StepEndAction; leaving this step destroys both the
		// arrow and the masks.
		tutorialDto.StepEndAction = delegate
		{
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}

	private static TutorialDto CreateEventOfferTutorialFinish()
	{
		return new TutorialDto
		{
			TutorialNumber = EventMypageTutorialHelper.Tutorial.EventOfferTutorialEnd,
			NextTutorialNumber = null
		};
	}

	/// <summary>
	/// Start of the my-page sequence, reached with reg_step 60; it forwards to
	/// EventTutorialEndPopup.
	/// </summary>
	private static TutorialDto CreateEventTutorialEndMessageStart()
	{
		return new TutorialDto
		{
			TutorialNumber = EventMypageTutorialHelper.Tutorial.EventMypageTutorialStart,
			NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventTutorialEndPopup
		};
	}

	private static TutorialDto CreateEventTutorialEndPopup()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = EventMypageTutorialHelper.Tutorial.EventTutorialEndPopup;
		dto.NextTutorialNumber = EventMypageTutorialHelper.Tutorial.EventMypageTutorialEnd;
		dto.Message = EventTutorialMessage.EventTutorialEndPopup;
		dto.OkButtonCallback = delegate
		{
			EventMypageTutorialHelper.SetTutorialNumber((EventMypageTutorialHelper.Tutorial)dto.NextTutorialNumber);
		};
		return dto;
	}

	private static TutorialDto CreateEventTutorialEndMessageFinish()
	{
		return new TutorialDto
		{
			TutorialNumber = EventMypageTutorialHelper.Tutorial.EventMypageTutorialEnd,
			NextTutorialNumber = null
		};
	}
}
