/*
 * Builds and shows a confirmation popup for data-transfer details, in which the user confirms a
 * private code and password before they are sent. Initialize stores the display type and both
 * strings in static fields, then creates a content panel and a separate mask panel. The label
 * builders read those fields when they are built, so each text depends on the display type. The
 * Yes and No click handlers read the same fields later, when clicked. Every server callback sets
 * the shared IsDestroy flag, which both panels read through a delegate, before the next screen or
 * popup is opened.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using NGUI.Animation;

public class DataTransferModifyConfirmPopupBuildHelper
{
    private static GameObject BaseObj;

    /// <summary>
    /// Shared close flag. Both panels get a lambda that reads this field rather than a copy of its
    /// value, so setting it to true later is seen by the already-built panels. Initialize resets it
    /// to false so a new popup does not start out flagged.
    /// </summary>
    static bool IsDestroy = false;

    /// <summary>
    /// These three fields are static and shared by the whole popup. A later Initialize call
    /// overwrites them, and the click handlers of a popup that is still open would then use the new
    /// values.
    /// </summary>
    private static string inputPrivateCode;
    private static string inputPassword;
    private static DataTransferDisplayType displayType;

    /// <summary>
    /// The state must be assigned before either Create call. The label builders read displayType,
    /// inputPrivateCode and inputPassword while they are being constructed inside CreatePanel.
    /// </summary>
    public static void Initialize(DataTransferDisplayType type, string privateCode, string password)
    {
        IsDestroy = false;

        displayType = type;
        inputPrivateCode = privateCode;
        inputPassword = password;
        // The content panel is created first and the full-screen mask panel second. The mask panel
        // is given the PopupBase depth, while the content panel uses PopupControl.
        CreatePanel().Create();
        CreateMaskPanelBuilder().Create();
    }

    private static IVFPanelBuilder CreatePanel()
    {
        // The children are listed top to bottom, in the same order as their y positions: title
        // 174, private code heading 112, code 82, password heading 34, password -17, attention
        // text -84 and buttons -170.
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupControl,
            Animation = new PopupAnimation(),
            IsDestroy = () => IsDestroy,

            Children =
            {
                CreateBackgroundBuilder(),
                CreateTitleLabelBuilder(),
                CreateModifyPrivateCodeBodyLabelBuilder(),
                CreateDisplayPrivateCodeBuilder(),
                CreateModifyPasswordBodyLabelBuilder(),
                CreateDisplayPasswordBuilder(),
                CreateAttentionLabelBuilder(),
                CreateYesButtonBuilder(),
                CreateNoButtonBuilder()
            }
        };
    }

    private static IVFPanelBuilder CreateMaskPanelBuilder()
    {
        var maskPanel = new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.PopupBase,
            Children = { CreateMaskBuilder() }
        };
        // IsDestroy is attached with += here, while the content panel assigns it in the
        // initializer. Both forms read the same static flag.
        maskPanel.IsDestroy += () => IsDestroy;

        return maskPanel;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // The mask uses the ScreenUtil mask size and a sliced sprite, so one sprite can stretch to
        // that size.
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }


    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Background,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.BgPopupMiddle,
        };
    }

    private static IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        // The title is chosen by display type: PRIVATE_CODE gives ConfirmPopupPrivateCodeTitle and
        // PASSWORD gives ConfirmPopupPasswordTitle. REGIST and any other value both fall through
        // to ConfirmPopupRegistTitle.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = displayType == DataTransferDisplayType.PRIVATE_CODE ? Message.ConfirmPopupPrivateCodeTitle :
            displayType == DataTransferDisplayType.PASSWORD ? Message.ConfirmPopupPasswordTitle :
            displayType == DataTransferDisplayType.REGIST ? Message.ConfirmPopupRegistTitle :
            Message.ConfirmPopupRegistTitle,
            LocalPosition = new VFPosition(0, 174, 0),
            Height = 100,
            Width = 375,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 21
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateModifyPrivateCodeBodyLabelBuilder()
    {
        // This heading above the code changes with the type. PRIVATE_CODE asks for a new private
        // code and PASSWORD shows the current private code. REGIST and any other value use the
        // plain PrivateCodeTitle.
        var builder = new VFLabelBuilder
        {

            NameAndDepth = PopupDepth.Label,
            Message = displayType == DataTransferDisplayType.PRIVATE_CODE ? Message.InputNewPrivateCodeTitle :
            displayType == DataTransferDisplayType.PASSWORD ? Message.CurrentPrivateCodeTitle :
            displayType == DataTransferDisplayType.REGIST ? Message.PrivateCodeTitle :
            Message.PrivateCodeTitle,
            LocalPosition = new VFPosition(0, 112, 0),
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = UnityEngine.Color.white,
            FontSize = 16
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateDisplayPrivateCodeBuilder()
    {
        // Shows the private code string passed to Initialize, larger and in the site's main
        // colour, to set it apart from the white headings.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = new VFMessage(inputPrivateCode),
            LocalPosition = new VFPosition(0, 82, 0),
            Height = 50,
            Width = 275,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = SiteSettings.SiteColorMain,
            FontSize = 31
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateModifyPasswordBodyLabelBuilder()
    {
        // This heading mirrors the one for the private code. PRIVATE_CODE shows the current
        // password, PASSWORD asks for a new one, and REGIST or any other value uses
        // InputPasswordDisplayTitle.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = displayType == DataTransferDisplayType.PRIVATE_CODE ? Message.CurrentPasswordTitle :
            displayType == DataTransferDisplayType.PASSWORD ? Message.InputNewPasswordTitle :
            displayType == DataTransferDisplayType.REGIST ? Message.InputPasswordDisplayTitle :
            Message.InputPasswordDisplayTitle,
            LocalPosition = new VFPosition(0, 34, 0),
            Height = 50,
            Width = 375,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = UnityEngine.Color.white,
            FontSize = 16
        };


        return builder;
    }

    private static IVFGameObjectBuilder CreateDisplayPasswordBuilder()
    {
        // The constructor callback sets the widget pivot to Top. This makes the y of -17 the top
        // edge of the label, so a second line of text grows downward rather than around the
        // centre.
        var builder = new VFLabelBuilder(obj =>
        {
            var widget = obj.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = PopupDepth.Label,
            Message = new VFMessage(inputPassword),
            LocalPosition = new VFPosition(0, -17, 0),
            Height = 75,
            Width = 215,
            Overflow = UILabel.Overflow.ClampContent,
            MaxLine = 2,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = SiteSettings.SiteColorMain,
            FontSize = 31
        };

        return builder;
    }


    private static IVFGameObjectBuilder CreateAttentionLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            Message = Message.ScreenShotAttention,
            LocalPosition = new VFPosition(0, -84, 0),
            Height = 75,
            Width = 375,
            Alignment = NGUIText.Alignment.Center,
            Font = ResourceFont.MainFont,
            FontColor = UnityEngine.Color.white,
            FontSize = 17
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateYesButtonBuilder()
    {
        // The Yes button sits on the right at x 69, and the No button at x -66 mirrors it.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = PopupDepth.OKButton,
            Sprite = PopUpAtlas.ButtonPopupRed,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 130,
            Height = 54,
            Position = new VFPosition(69, -170, 0),
            SE = ResourceSE.SE_02,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
                {
                    // The entered values are written to SessionManager.Transfer before the request
                    // object is created, for every display type.
                    SessionManager.Transfer.private_code = inputPrivateCode;
                    SessionManager.Transfer.password = inputPassword;
                    switch (displayType)
                    {
                        // REGIST and PRIVATE_CODE both send a UserTransferInfoRegisterDao request.
                        // They differ only in the completion message shown on success.
                        case DataTransferDisplayType.REGIST:
                            new UserTransferInfoRegisterDao(dto =>
                            {
                                // The flag is set before the status is checked, so the popup is
                                // marked for closing on both success and failure.
                                IsDestroy = true;
                                if (dto.status)
                                {
                                    DataTransferMessagePopupBuilder.CreateMessagePopup(Message.RegistTransferInfoCompleteTitle);
                                }
                                else
                                {
                                    // On failure, the alert's callback fetches the user's private
                                    // code again and reopens the main transfer screen with that
                                    // result.
                                    PopupBuildHelper.CreateCommonAlertPopup(Message.TransferInvalidMessage, () =>
                                    {
                                        new GetUserPrivateCodeDao(_dto => DataTransferBuildHelper.Initialize(_dto)).Execute();
                                    }, PopUpAtlas.CommonMaskBackground);

                                }
                            }).Execute();
                            break;
                        case DataTransferDisplayType.PRIVATE_CODE:
                            new UserTransferInfoRegisterDao(dto =>
                            {
                                IsDestroy = true;
                                if (dto.status)
                                {
                                    DataTransferMessagePopupBuilder.CreateMessagePopup(Message.ModifyPrivateCodeCompleteTitle);
                                }
                                else
                                {
                                    PopupBuildHelper.CreateCommonAlertPopup(Message.TransferInvalidMessage, () =>
                                           {
                                               new GetUserPrivateCodeDao(_dto => DataTransferBuildHelper.Initialize(_dto)).Execute();
                                           },PopUpAtlas.CommonMaskBackground);
                                }

                            }).Execute();
                            break;
                        case DataTransferDisplayType.PASSWORD:
                            // PASSWORD sends a UserTransferPasswordRegisterDao request instead.
                            // Its success and failure handling is the same as in the other
                            // branches.
                            new UserTransferPasswordRegisterDao(dto =>
                            {
                                IsDestroy = true;
                                if (dto.status)
                                {
                                    DataTransferMessagePopupBuilder.CreateMessagePopup(Message.ModifyPasswordCompleteTitle);
                                }
                                else
                                {
                                    PopupBuildHelper.CreateCommonAlertPopup(Message.TransferInvalidMessage, () =>
                                   {
                                       new GetUserPrivateCodeDao(_dto => DataTransferBuildHelper.Initialize(_dto)).Execute();
                                   }, PopUpAtlas.CommonMaskBackground);
                                }

                            }).Execute();
                            break;
                        default:
                            // For any other display type, the register request is sent as for
                            // REGIST, but success is shown with CreateCommonClosePopup instead of
                            // the data-transfer message popup.
                            new UserTransferInfoRegisterDao(dto =>
                            {
                                IsDestroy = true;
                                if (dto.status)
                                {
                                    PopupBuildHelper.CreateCommonClosePopup(Message.RegistTransferInfoCompleteTitle, () =>
                                    {
                                            // The close popup's callback sets the flag a second
                                            // time. It was already set to true just before this
                                            // popup was opened.
                                            IsDestroy = true;
                                    }, PopUpAtlas.CommonMaskBackground);

                                    
                                }
                                else
                                {
                                    PopupBuildHelper.CreateCommonAlertPopup(Message.TransferInvalidMessage, () =>
                                    {
                                        new GetUserPrivateCodeDao(_dto => DataTransferBuildHelper.Initialize(_dto)).Execute();
                                    }, PopUpAtlas.CommonMaskBackground);
                                }

                            }).Execute();
                            break;
                    };
                },
            Children = 
            {
                CreateYesButtonLabelBuilder()
            }

        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateYesButtonLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.ButtonLabel,
            Message = Message.PopupYesButtonLabel,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            MaxLine = 1,
            FontSize = 24
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateNoButtonBuilder()
    {

        var builder = new VFButtonBuilder
        {
            NameAndDepth = PopupDepth.NGButton,
            Sprite = PopUpAtlas.ButtonPopupBrown,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 130,
            Height = 54,
            Position = new VFPosition(-66, -170, 0),
            SE = ResourceSE.SE_02,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                // No sends nothing to the server. It only fetches the private code and goes back
                // to the screen that led to this confirmation.
                switch (displayType)
                {
                    case DataTransferDisplayType.REGIST:
                        // From REGIST, the flag is set and the main transfer screen is rebuilt
                        // from the fetched result.
                        new GetUserPrivateCodeDao(dto =>
                        {
                            IsDestroy = true;

                            DataTransferBuildHelper.Initialize(dto);
                        }).Execute();
                        break;
                    case DataTransferDisplayType.PRIVATE_CODE:
                        new GetUserPrivateCodeDao(dto => {
                                IsDestroy = true;
                                // From PRIVATE_CODE, the private-code modify popup is reopened
                                // with the fetched private_code.
                                DataTransferModifyPrivateCodePopupBuildHelper.Initialize(dto.private_code);
                            }).Execute();
                            break;
                    case DataTransferDisplayType.PASSWORD:

                        new GetUserPrivateCodeDao(dto => {
                                IsDestroy = true;
                                // From PASSWORD, the password modify popup is reopened. It is also
                                // passed the fetched private_code, not a password.
                                DataTransferModifyPasswordPopupBuildHelper.Initialize(dto.private_code);
                            }).Execute();
                            break;
                    // For any other display type, the No click neither starts a request nor sets
                    // the flag.
                    default:
                        break;
                };
            },
            Children =
            {
                CreateNoButtonLabelBuilder()
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateNoButtonLabelBuilder()
    {
        // Shares the ButtonLabel depth, font and one-line limit with the Yes label. Only the
        // message differs.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.ButtonLabel,
            Message = Message.PopupNoButtonLabel,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            MaxLine = 1,
            FontSize = 24
        };
        return builder;
    }




}
