/*
 * Builds the medal exchange confirmation as a panel whose IsDestroy check reads a local isClosed
 * flag, which either button sets. Yes also starts a MedalExchangeDao request. A non-null reply
 * runs the caller's onDone, then opens a close-only popup with text chosen from the reply's
 * exchange status. Both buttons come from CreateButton, and every text comes through GetText.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The medal shop's popups: the exchange confirm, and the exchange request it sends on Yes. The
/// item is the one in SessionManager.Shop.MedalExchangeId.
/// </summary>
public static class ShopPopupBuildHelper
{
  /// <summary>
  /// Asks whether to give need of the have medals for the item. On Yes the exchange is sent; its
  /// reply (with the new medal count in "common") runs onDone and shows the result.
  /// </summary>
  public static void CreateMedalExchangeComfirmPopup(string name, int need, int have, Action onDone)
  {
    var isClosed = false;
    // The last argument is what would remain. For example, need 300 of have 1000 gives 700,
    // formatted by StringUtil.FormatNumber.
    var text = string.Format(GetText("exchange_medal_confirm"), name, StringUtil.FormatNumber(need),
      StringUtil.FormatNumber(have), StringUtil.FormatNumber(have - need));
    var builder = new VFPanelBuilder
    {
      NameAndDepth = NewPanelDepth.PopupBase,
      Children =
      {
        new VFGameObjectBuilder
        {
          NameAndDepth = PopupDepth.Mask,
          Sprite = PopUpAtlas.CommonMaskBackground,
          SpriteType = UIBasicSprite.Type.Sliced,
          Width = ScreenUtil.MaskWidth,
          Height = ScreenUtil.MaskHeight,
          HasBoxCollider = true,
        },
        new VFGameObjectBuilder
        {
          NameAndDepth = PopupDepth.Background,
          Sprite = PopUpAtlas.BgPopupSmall,
          Animation = new PopupAnimation(),
          Children =
          {
            new LabelBuilder
            {
              NameAndDepth = PopupDepth.Label,
              Text = text,
              FontSize = 22,
              FontColor = Color.black,
              Width = 400,
              Height = 150,
              Alignment = NGUIText.Alignment.Center,
              Overflow = UILabel.Overflow.ShrinkContent,
              LocalPosition = new VFPosition(0f, 40f, 0f),
            },
            CreateButton(PopupDepth.OKButton, PopUpAtlas.ButtonPopupRed, "common_button_yes", -100f, ResourceSE.SE_01, () =>
            {
              // The flag is set before the request starts, so the confirm panel's IsDestroy
              // reports true while the request is still out. The result popup comes later as a
              // separate panel.
              isClosed = true;
              new MedalExchangeDao(dto =>
              {
                // A null reply ends here: neither onDone nor the result popup runs. When the reply
                // is not null, onDone runs before the popup is built.
                if (dto == null) return;
                onDone();
                PopupBuildHelper.CreateCommonClosePopup(GetResultText(dto.exchange_status), null);
              }).Execute();
            }),
            CreateButton(PopupDepth.NGButton, PopUpAtlas.ButtonPopupBrown, "common_button_no", 100f, ResourceSE.SE_02, () => isClosed = true),
          },
        },
      },
    };
    builder.IsDestroy += () => isClosed;
    builder.Create();
  }

  /// <summary>
  /// Any status not listed falls to the generic error text. MedalShortage fills its text with
  /// SessionManager.Common.medal_count as it stands when the reply is handled.
  /// </summary>
  static string GetResultText(MedalExchangeDto.ExchangeStatus status)
  {
    switch (status)
    {
      case MedalExchangeDto.ExchangeStatus.Success:
        return GetText("exchange_medal_complete");
      case MedalExchangeDto.ExchangeStatus.OutsidePeriod:
        return GetText("exchange_medal_outside_period");
      case MedalExchangeDto.ExchangeStatus.MedalShortage:
        return string.Format(GetText("exchange_medal_missing_error"), SessionManager.Common.medal_count);
      case MedalExchangeDto.ExchangeStatus.ExceedLimit:
        return GetText("exchange_medal_exceed_limit");
      default:
        return GetText("exchange_medal_error");
    }
  }

  /// <summary>
  /// Both buttons sit at y -90, Yes at x -100 and No at x 100. Each gets the pressed scale-up
  /// effect through AddSetting.
  /// </summary>
  static IVFGameObjectBuilder CreateButton(PopupDepth depth, IVFSprite sprite, string textKey, float x, IVFResourceSE se, Action onClick)
  {
    var builder = new ButtonBuilder
    {
      NameAndDepth = depth,
      Sprite = sprite,
      ExternalTextKey = textKey,
      LocalPosition = new VFPosition(x, -90f, 0f),
      SE = se,
      OnClick = onClick,
    };
    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    return builder;
  }

  static string GetText(string key)
  {
    // The ExternalTextController instance is created by SingletonBehaviour on first use.
    return SingletonBehaviour<ExternalTextController>.Instance.GetText(key);
  }
}
