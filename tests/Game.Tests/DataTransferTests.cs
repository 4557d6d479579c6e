/*
 * Drives the data transfer popup through its UI and also calls the static rule checks of
 * DataTransferErrorDisplayBuildHelper directly. Register opens the popup the way its callers do:
 * GetUserPrivateCodeDao runs, and its callback hands the reply to
 * DataTransferBuildHelper.Initialize. It then fills the three register inputs and taps the button.
 * Tests read the request lines recorded in Server.Requests and the label texts under the popup.
 * Failed local checks and a refused server check are both expected to leave the form open with no
 * OKButton.
 */
using System.Linq;
using LANNEZO.Core;
using UnityEngine;
using Xunit;
using static DataTransferErrorDisplayBuildHelper;

// Job 12: the data transfer popup, opened as its callers open it, and its local and server checks.
public class DataTransferTests : GameTest
{
    /// <summary>
    /// Form is the scroll view nested under this popup root, so every form path starts from here.
    /// </summary>
    const string Popup = "UIRoot/Camera/PopupControl";
    const string Form = Popup + "/PopupScrollView";

    // Opens the popup, types into the register form's ID, password and confirmation, and taps Register.
    void Register(string id, string password, string confirm)
    {
        StartGame();
        new GetUserPrivateCodeDao(dto => DataTransferBuildHelper.Initialize(dto)).Execute();
        Settle();
        // The indices assume GetComponentsInChildren returns the inputs in ID, password,
        // confirmation order, so a change to the form's child order shifts which field gets which
        // value.
        var inputs = Find(Form + "/PopupForeground").GetComponentsInChildren<UIInput>();
        inputs[0].value = id;
        inputs[1].value = password;
        inputs[2].value = confirm;
        // Settling here lets the typed values take effect before the tap reads them.
        Settle();
        Tap(Form + "/PopupForeground/Button");
    }

    static string[] Texts(string path)
    {
        // Enumerating a Transform yields only its direct children, so nested labels are not read,
        // and children without a UILabel are dropped.
        return Find(path).transform.Cast<Transform>().Select(t => t.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.text).ToArray();
    }

    [Fact]
    public void RegistersTypedIdAndPasswordAfterConfirm()
    {
        Register("NEWID123", "abc123", "abc123");
        // The tap first sends only the check request, and the confirmation popup then echoes the
        // typed ID and password.
        Assert.Contains(Server.Requests, r => r.StartsWith("POST /api/check_user_transfer_info private_code=NEWID123"));
        Assert.Contains("NEWID123", Texts(Popup));
        Assert.Contains("abc123", Texts(Popup));

        // The register request, carrying both values, is sent only after OK on the confirmation.
        Tap(Popup + "/OKButton");
        Assert.Contains("POST /api/user_transfer_info_register private_code=NEWID123&password=abc123", Server.Requests);
        Assert.Equal(Message.RegistTransferInfoCompleteTitle.Message, Find(Popup + "/Message").GetComponent<UILabel>().text);
    }

    [Theory]
    [InlineData("abc12", null, PrivateCodeError.COUNT)]
    [InlineData("abcdefghij123456", null, PrivateCodeError.COUNT)]
    [InlineData("abc-123", null, PrivateCodeError.PATTERN)]
    [InlineData("abc123", "abc123", PrivateCodeError.SAME)]
    [InlineData("abc123", "xyz789", PrivateCodeError.NONE)]
    public void PrivateCodeRules(string code, string ownCode, PrivateCodeError expected)
    {
        // Codes of 5 and 16 characters both give COUNT, a hyphen gives PATTERN, and a code equal
        // to the user's own code gives SAME.
        Assert.Equal(expected, GetPrivateCodeErrorType(code, ownCode));
    }

    [Theory]
    [InlineData("", null, PasswordError.EMPTY)]
    [InlineData("abc123", "", PasswordError.EMPTY)]
    [InlineData("abc12", "abc12", PasswordError.COUNT)]
    [InlineData("abcdefghijklmnopqrstuvwxy", "abcdefghijklmnopqrstuvwxy", PasswordError.COUNT)]
    [InlineData("abc-123", "abc-123", PasswordError.PATTERN)]
    [InlineData("Abc123", "abc123", PasswordError.DIFF)]
    [InlineData("abc123", "abc123", PasswordError.NONE)]
    public void PasswordRules(string password, string confirm, PasswordError expected)
    {
        // A null confirmation picks the one-argument overload, while an empty confirmation still
        // yields EMPTY. "Abc123" against "abc123" gives DIFF, so the comparison is case-sensitive.
        Assert.Equal(expected, confirm == null ? GetPasswordErrorType(password) : GetPasswordErrorType(password, confirm));
    }

    [Fact]
    public void LocalErrorsShowTheirLabelsAndStopTheRegister()
    {
        Register("abc", "abc123", "abc124");
        // The two labels come in this order. The 6-character password passes its own count check,
        // so only the mismatch is shown for it.
        Assert.Equal(new[] { Message.IdCountError.Message, Message.PasswordDiffError.Message }, Texts(Form));
        Assert.Equal("#ffcccc".HexToColor(), Find(Form + "/PopupForeground/inputBg").GetComponent<UISprite>().color);
        // With no OKButton, no confirmation popup opened and nothing was registered.
        Assert.Null(Find(Popup + "/OKButton"));
    }

    [Fact]
    public void RefusedServerCheckShowsItsError()
    {
        // The canned reply must be set before Register, because the check request is sent during
        // the tap.
        Reply("api/check_user_transfer_info", "{\"is_valid_private_code\": false, \"is_valid_password\": true}");
        Register("TAKEN123", "abc123", "abc123");
        Assert.Equal(new[] { Message.IdDuplicateError.Message }, Texts(Form));
        Assert.Null(Find(Popup + "/OKButton"));
    }

    [Fact]
    public void ReopenedPasswordChangeStartsWithAnEmptyConfirmation()
    {
        Reply("api/check_user_password", "{\"private_code\": \"K7Q2M9XA\", \"is_registed_password\": true}");
        StartGame();
        new GetUserPrivateCodeDao(dto => DataTransferBuildHelper.Initialize(dto)).Execute();
        Settle();
        Tap(Form + "/PopupForeground/Button#2");
        Find(Popup).GetComponentsInChildren<UIInput>()[2].value = "abc123";
        // This closes the password change after typing only a confirmation, so that the reopened
        // form can be checked for leftovers.
        Tap(Popup + "/OtherButton#2");

        Tap(Form + "/PopupForeground/Button#2");
        var inputs = Find(Popup).GetComponentsInChildren<UIInput>();
        inputs[0].value = "abc123";
        inputs[1].value = "xyz789";
        Settle();
        // The confirmation left empty keeps the button disabled even though the other two fields
        // are filled.
        Assert.False(Find(Popup + "/OtherButton").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void ClearedPasswordErrorLabelGoesAndTheNextOneStays()
    {
        var label = CreatePasswordErrorDetailLabelBuilder(PasswordError.COUNT, new VFPosition(0, 0, 0)).Create();
        DataTransferErrorDisplayBuildHelper.Destroy();
        Settle();
        // The label is compared with == null, because Unity's overloaded equality reports
        // destroyed objects as null.
        Assert.True(label == null);

        var next = CreatePasswordErrorDetailLabelBuilder("abc", null, new VFPosition(0, 0, 0)).Create();
        Settle();
        // A label created after Destroy is unaffected by that earlier call.
        Assert.False(next == null);
    }
}
