/*
 * Runs the offer screen tutorial as a static state machine over a table of steps. Create picks the
 * "ready" or "result" table from the session's reg_step, makes that table's start step current and
 * advances straight to the step after it. SetTutorialNumber runs the end action of the step being
 * left, switches steps, and GoNextStepTutorial shows what the new step defines: popup, arrow,
 * effect, masks or proxy button. Popup steps advance themselves from their OK callbacks, while
 * other steps wait for outside calls, such as the ready screen jumping to OfferReadyTutorialEnd.
 * TutorialDic and CurrentTutorialNumber are shared static state, so Create must run before
 * SetTutorialNumber or SetOnClickAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class EventBattleOfferTutorialHelper
{

	public enum Tutorial
	{
		OfferReadyTutorialStart,
		OfferGoodCountPopup,
		OfferStaminaPopup,
		OfferStartArrow,
		OfferReadyTutorialEnd,
		OfferResultTutorialStart,
		OfferResultBigOfferPopup,
		OfferResultTutorialEnd
	}

	/// <summary>
	/// A value of 0 is the first member, OfferReadyTutorialStart, until Create sets it.
	/// </summary>
	public static Tutorial CurrentTutorialNumber = 0;

	private enum Depth
	{
		/// <summary>
		/// Used as the name and depth of the stamina step's mask object.
		/// </summary>
		Mask
	}

	public static void Create()
	{
		// For any other reg_step, no table is built and TutorialDic keeps its previous value.
		switch (SessionManager.EventCommon.reg_step)
		{
			case EventTutorialStep.OfferReady:
				{
					TutorialDic = CreateOfferReadyTutorialDic();
					// The start step is set directly and then left through SetTutorialNumber. For
					// OfferReady the trace is: current becomes OfferReadyTutorialStart, its end
					// action (none) runs, then OfferGoodCountPopup is shown.
					CurrentTutorialNumber = (Tutorial)TutorialDic[Tutorial.OfferReadyTutorialStart].TutorialNumber;
					SetTutorialNumber((Tutorial)TutorialDic[Tutorial.OfferReadyTutorialStart].NextTutorialNumber);
				}
				break;

			case EventTutorialStep.OfferResult:
				{
					TutorialDic = CreateOfferResultTutorialDic();
					CurrentTutorialNumber = (Tutorial)TutorialDic[Tutorial.OfferResultTutorialStart].TutorialNumber;
					SetTutorialNumber((Tutorial)TutorialDic[Tutorial.OfferResultTutorialStart].NextTutorialNumber);
				}
				break;
		}
	}

	public static void SetTutorialNumber(Tutorial newNumber)
	{
		// The end action belongs to the step being left. For example, leaving OfferStartArrow
		// destroys its arrow and masks before the next step is shown.
		if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
		{
			TutorialDic[CurrentTutorialNumber].StepEndAction();
		}

		CurrentTutorialNumber = newNumber;
		GoNextStepTutorial();
	}

	/// <summary>
	/// The action runs when a popup's OK is pressed, before advancing. Only the good count and
	/// stamina popups call it; the big offer popup ignores it. The key must be in the current
	/// table, or the lookup throws.
	/// </summary>
	public static void SetOnClickAction(Tutorial tutorialNumber, System.Action onClickAction)
	{
		TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}

	private static void GoNextStepTutorial()
	{
		TutorialDto dto = TutorialDic[CurrentTutorialNumber];
		dto.IsExecStarted = true;

		if (dto.ExecuteAction != null)
		{
			dto.ExecuteAction();
		}

		// A popup is shown only for a non-empty message. Steps without one, such as the start,
		// arrow and end steps, show no dialog.
		if (dto.Message != null && !string.IsNullOrEmpty(dto.Message.Message))
		{
			IVFTexture mask = dto.MessageTextureMask;
			TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback, 0, mask);
		}

		if (dto.FingerAnimeDto != null)
		{
			TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
		}

		if (dto.EffectPic != null)
		{
			TutorialEffectBuildHelper.Create(dto);
		}

		if (dto.MaskDtoList != null)
		{
			TutorialMaskBuildHelper.Create(dto.MaskDtoList);
		}

		if (dto.ProxyButtonPosition != null)
		{
			TutorialProxyButtonBuildHelper.Create(dto);
		}
	}

	/// <summary>
	/// Replaced on each Create, so the steps always come from the table last built.
	/// </summary>
	private static IDictionary<Tutorial, TutorialDto> TutorialDic = null;

	private static IDictionary<Tutorial, TutorialDto> CreateOfferReadyTutorialDic()
	{
		var dic = new Dictionary<Tutorial, TutorialDto>();

		dic.Add(Tutorial.OfferReadyTutorialStart, CreateOfferReadyTutorialStart());
		dic.Add(Tutorial.OfferGoodCountPopup, CreateOfferGoodCountPopup());
		dic.Add(Tutorial.OfferStaminaPopup, CreateOfferStaminaPopup());
		dic.Add(Tutorial.OfferStartArrow, CreateOfferStartArrow());
		dic.Add(Tutorial.OfferReadyTutorialEnd, CreateOfferReadyTutorialEnd());

		return dic;
	}

	private static IDictionary<Tutorial, TutorialDto> CreateOfferResultTutorialDic()
	{
		var dic = new Dictionary<Tutorial, TutorialDto>();

		dic.Add(Tutorial.OfferResultTutorialStart, CreateOfferResultTutorialStart());
		dic.Add(Tutorial.OfferResultBigOfferPopup, CreateOfferResultBigOfferPopup());
		dic.Add(Tutorial.OfferResultTutorialEnd, CreateOfferResultTutorialEnd());

		return dic;
	}

	private static TutorialDto CreateOfferReadyTutorialStart()
	{
		return new TutorialDto()
		{
			TutorialNumber = Tutorial.OfferReadyTutorialStart,
			NextTutorialNumber = Tutorial.OfferGoodCountPopup
		};
	}

	private static TutorialDto CreateOfferGoodCountPopup()
	{
		var dto = new TutorialDto();
		dto.TutorialNumber = Tutorial.OfferGoodCountPopup;
		dto.NextTutorialNumber = Tutorial.OfferStaminaPopup;
		dto.Message = EventTutorialMessage.OfferGoodCountPopup;
		// Pressing OK runs the registered click action first, then advances to the stamina popup.
		dto.OkButtonCallback = () =>
		{
			if (dto.OnClickAction != null)
			{
				dto.OnClickAction();
			}

			SetTutorialNumber((Tutorial)dto.NextTutorialNumber);
		};

		return dto;
	}

	private static TutorialDto CreateOfferStaminaPopup()
	{
		var dto = new TutorialDto();
		dto.TutorialNumber = Tutorial.OfferStaminaPopup;
		dto.NextTutorialNumber = Tutorial.OfferStartArrow;
		dto.Message = EventTutorialMessage.OfferStaminaPopup;
		dto.DialogPosition = new VFPosition(0, -33, 0f);
		dto.MessageTextureMask = new VFTexture("TransparencyBG.png", VFResourceDirectory.Images);
		dto.OkButtonCallback = () =>
		{
			if (dto.OnClickAction != null)
			{
				dto.OnClickAction();
			}

			SetTutorialNumber((Tutorial)dto.NextTutorialNumber);
		};

		// The stamina step also opens a full-screen mask panel while its popup is up.
		dto.ExecuteAction += () =>
		{
			CreateMaskPanelBuilder().Create();
		};
		return dto;
	}

	private static TutorialDto CreateOfferStartArrow()
	{
		var dto = new TutorialDto();
		dto.TutorialNumber = Tutorial.OfferStartArrow;
		dto.NextTutorialNumber = Tutorial.OfferReadyTutorialEnd;
		dto.FingerAnimeDto = new FingerDto()
		{
			Direction = FingerDirection.TopLeft,
			LocalPosition = new VFPosition(114f, -354, 0f)
		};
		// Two masks cover a 693-high band at the top and the footer at the bottom, leaving the
		// area between them uncovered next to the arrow.
		dto.MaskDtoList = new List<TutorialMaskDto>();
		dto.MaskDtoList.Add(new TutorialMaskDto()
		{
			MaskPosition = new VFPosition(VFPositionType.Top),
			MaskWidth = (int)ScreenUtil.DisplayWidth,
			MaskHeight = 693,
		});
		dto.MaskDtoList.Add(new TutorialMaskDto()
		{
			MaskPosition = new VFPosition(VFPositionType.Bottom),
			MaskWidth = (int)ScreenUtil.DisplayWidth,
			MaskHeight = (int)ScreenUtil.FooterHeight,
		});
		// Runs when this step is left, which removes the arrow and both masks.
		dto.StepEndAction = () =>
		{
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return dto;
	}

	/// <summary>
	/// Has no next step and nothing to show, so entering it only ends the sequence.
	/// </summary>
	private static TutorialDto CreateOfferReadyTutorialEnd()
	{
		return new TutorialDto()
		{
			TutorialNumber = Tutorial.OfferReadyTutorialEnd,
			NextTutorialNumber = null
		};
	}

	private static IVFGameObjectBuilder CreateMaskPanelBuilder()
	{
		var panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = NewPanelDepth.TutorialMask;
		// The panel's destroy condition becomes true as soon as the current step is no longer
		// OfferStaminaPopup.
		panelBuilder.IsDestroy += () => CurrentTutorialNumber != Tutorial.OfferStaminaPopup;
		panelBuilder.Children.Add(CreateOfferStaminaMaskBuilder());
		return panelBuilder;
	}

	private static IVFGameObjectBuilder CreateOfferStaminaMaskBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.Texture = TutorialTexture.OfferMask;
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.AddSetting += (gameObject) =>
		{
			UITexture mask = gameObject.GetComponent<UITexture>();
			// The texture is drawn sliced, so its bordered edges keep their size while the rest
			// stretches to the full display width and height.
			mask.border = new Vector4(0f, 263f, 0f, 1f);
			mask.type = UIBasicSprite.Type.Sliced;
		};

		return builder;
	}

	#region オファー結果
	private static TutorialDto CreateOfferResultTutorialStart()
	{
		return new TutorialDto()
		{
			TutorialNumber = Tutorial.OfferResultTutorialStart,
			NextTutorialNumber = Tutorial.OfferResultBigOfferPopup
		};
	}

	private static TutorialDto CreateOfferResultBigOfferPopup()
	{
		var dto = new TutorialDto();
		dto.TutorialNumber = Tutorial.OfferResultBigOfferPopup;
		dto.NextTutorialNumber = Tutorial.OfferResultTutorialEnd;
		dto.Message = EventTutorialMessage.BigOfferPopup;
		// Unlike the ready popups, OK here does not run an OnClickAction and goes straight to the
		// end step.
		dto.OkButtonCallback = () =>
		{
			SetTutorialNumber((Tutorial)dto.NextTutorialNumber);
		};

		return dto;
	}

	private static TutorialDto CreateOfferResultTutorialEnd()
	{
		return new TutorialDto()
		{
			TutorialNumber = Tutorial.OfferResultTutorialEnd,
			NextTutorialNumber = null
		};
	}
	#endregion
}
