/*
 * Validates the private code and password entered on the transfer forms and builds the label that
 * shows the matching error message. Each label builder stores the created object in a static field
 * through AddSetting and is destroyed when its IsPrivateCodeErrorDisplay or IsPasswordErrorDisplay
 * flag becomes true, then clears that flag in AfterDestroy. Destroy raises both flags and drops
 * the stored objects, so IsDisplayError returns false until a new label is created. The checks run
 * in a fixed order (emptiness, length, characters, then comparison), and the first failure decides
 * the message.
 */
using UnityEngine;
using LANNEZO.Core;
using System.Text.RegularExpressions;

/// <summary>
/// データ引き継ぎエラー表示生成ヘルパー
/// </summary>
public static class DataTransferErrorDisplayBuildHelper
{
    /// <summary>
    /// Set by the label builders' AddSetting and cleared by Destroy; IsDisplayError tests only
    /// whether these references are null.
    /// </summary>
    private static GameObject PrivateCodeErrorDisplay = null;
    private static GameObject PasswordErrorDisplay = null;
    /// <summary>
    /// Public, so callers can also raise them; each label's AfterDestroy sets its flag back to
    /// false so the next label is not removed as soon as it is created.
    /// </summary>
    public static bool IsPrivateCodeErrorDisplay = false;
    public static bool IsPasswordErrorDisplay = false;

    private static bool IsDestroy = false;

    /// <summary>
    /// DUPLICATE and INCORRECT are never returned by GetPrivateCodeErrorType and reach a message
    /// only when passed directly to the enum overloads.
    /// </summary>
    public enum PrivateCodeError
    {
        NONE,
        // 6～15文字以内
        COUNT,
        // 英数字
        PATTERN,
        // 重複エラー
        DUPLICATE,
        // 自分のIDと同じ
        SAME,
        // 存在しない
        INCORRECT,
    }

    /// <summary>
    /// INCORRECT is never returned by either GetPasswordErrorType overload.
    /// </summary>
    public enum PasswordError
    {
        NONE,
        // 空白
        EMPTY,
        // 6～24文字以内
        COUNT,
        // 英数字
        PATTERN,
        // 確認パスワードが違う
        DIFF,
        //パスワードが違う
        INCORRECT,
    }
    /// <summary>
    /// The message is fixed when the builder is made, from the error type the caller supplies.
    /// </summary>
    public static VFLabelBuilder CreatePrivateCodeErrorDetailLabelBuilder(PrivateCodeError errorType, VFPosition pos)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = () => IsPrivateCodeErrorDisplay,
            AfterDestroy = () => { IsPrivateCodeErrorDisplay = false; },
            AddSetting = obj => PrivateCodeErrorDisplay = obj,
            Message = GetPrivateCodeErrorMessage(errorType),
            Height = 50,
            Width = 325,
            Font = ResourceFont.MainFont,
            FontSize = 13,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white,
        };
    }

    /// <summary>
    /// Validates at once: the input's length and characters are checked, and then the input is
    /// compared with the user's own code to detect SAME.
    /// </summary>
    public static VFLabelBuilder CreatePrivateCodeErrorDetailLabelBuilder(string inputPrivateCode, string userPrivateCode, VFPosition pos)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = () => IsPrivateCodeErrorDisplay,
            AfterDestroy = () => { IsPrivateCodeErrorDisplay = false; },
            AddSetting = obj => PrivateCodeErrorDisplay = obj,
            Message = GetPrivateCodeErrorMessage(GetPrivateCodeErrorType(inputPrivateCode, userPrivateCode)),
            Height = 50,
            Width = 325,
            Font = ResourceFont.MainFont,
            FontSize = 13,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white,
        };
    }

    public static VFLabelBuilder CreatePasswordErrorDetailLabelBuilder(PasswordError errorType, VFPosition pos)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = () => IsPasswordErrorDisplay,
            AfterDestroy = () => { IsPasswordErrorDisplay = false; },
            AddSetting = obj => PasswordErrorDisplay = obj,
            Message = GetPasswordErrorMessage(errorType),
            Height = 50,
            Width = 325,
            Font = ResourceFont.MainFont,
            FontSize = 13,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white,
        };
    }

    /// <summary>
    /// A null or empty confirmPassword selects the single-field check, so a missing confirmation
    /// never yields EMPTY on its own and DIFF cannot occur.
    /// </summary>
    public static VFLabelBuilder CreatePasswordErrorDetailLabelBuilder(string password, string confirmPassword, VFPosition pos)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = pos,
            IsDestroy = () => IsPasswordErrorDisplay,
            AfterDestroy = () => { IsPasswordErrorDisplay = false; },
            AddSetting = obj => PasswordErrorDisplay = obj,
            Message = GetPasswordErrorMessage(string.IsNullOrEmpty(confirmPassword) ? GetPasswordErrorType(password) : GetPasswordErrorType(password, confirmPassword)),
            Height = 50,
            Width = 325,
            Font = ResourceFont.MainFont,
            FontSize = 13,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.white,
        };
    }

    public static PrivateCodeError GetPrivateCodeErrorType(string inputPrivateCode, string userPrivateCode = null)
    {
        // inputPrivateCode must not be null because Length is read first; "abc12" (5 characters)
        // and "" both give COUNT before the character test runs.
        if (inputPrivateCode.Length < 6 || inputPrivateCode.Length > 15)
        {
            return PrivateCodeError.COUNT;
        }

        // Any character outside ASCII letters and digits, for example the hyphen in "abc-123",
        // gives PATTERN.
        if (Regex.Match(inputPrivateCode, "[^a-zA-Z0-9]").Success)
        {
            return PrivateCodeError.PATTERN;
        }

        // With the default null userPrivateCode this never matches an input that passed the length
        // check, so only a caller that passes its own code can get SAME.
        if (inputPrivateCode == userPrivateCode)
        {
            return PrivateCodeError.SAME;
        }

        return PrivateCodeError.NONE;
    }

    public static PasswordError GetPasswordErrorType(string password)
    {
        // null or "" gives EMPTY before any length check, while 25 characters gives COUNT.
        if (string.IsNullOrEmpty(password))
        {
            return PasswordError.EMPTY;
        }

        if (password.Length < 6 || password.Length > 24)
        {
            return PasswordError.COUNT;
        }

        if (Regex.Match(password, "[^a-zA-Z0-9]").Success)
        {
            return PasswordError.PATTERN;
        }

        return PasswordError.NONE;
    }

    public static PasswordError GetPasswordErrorType(string password, string confirmPassword)
    {
        // Either field empty gives EMPTY; only the password's length and characters are checked,
        // and the confirmation is compared to it only by equality.
        if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(confirmPassword))
        {
            return PasswordError.EMPTY;
        }

        if (password.Length < 6 || password.Length > 24)
        {
            return PasswordError.COUNT;
        }

        if (Regex.Match(password, "[^a-zA-Z0-9]").Success)
        {
            return PasswordError.PATTERN;
        }

        // The comparison is ordinal and case-sensitive, so "abc123" against "ABC123" gives DIFF.
        if (password.ToString() != confirmPassword.ToString())
        {
            return PasswordError.DIFF;
        }

        return PasswordError.NONE;
    }

    public static bool IsDisplayError()
    {
        // The password label is tested first, but either stored label makes the result true.
        if (PasswordErrorDisplay != null)
        {
            return true;
        }

        if (PrivateCodeErrorDisplay != null)
        {
            return true;
        }

        return false;
    }

    public static void Destroy()
    {
        // Raising both flags makes any existing labels' IsDestroy delegates return true; the
        // references are dropped here rather than in AfterDestroy.
        IsPasswordErrorDisplay = true;
        IsPrivateCodeErrorDisplay = true;
        PrivateCodeErrorDisplay = null;
        PasswordErrorDisplay = null;
    }

    public static IVFMessage GetPrivateCodeErrorMessage(PrivateCodeError errorType)
    {
        // COUNT and PATTERN share one message, and NONE or any unlisted value falls through to
        // IdEmptyError.
        switch (errorType)
        {
            case PrivateCodeError.SAME:
                return Message.IdSameError;
            case PrivateCodeError.COUNT:
            case PrivateCodeError.PATTERN:
                return Message.IdCountError;
            case PrivateCodeError.INCORRECT:
                return Message.IdNotExistError;
            case PrivateCodeError.DUPLICATE:
                return Message.IdDuplicateError;
        }
        return Message.IdEmptyError;
    }

    public static IVFMessage GetPasswordErrorMessage(PasswordError errorType)
    {
        // COUNT and PATTERN share PasswordCountError, and NONE maps to the same message as EMPTY.
        switch (errorType)
        {
            case PasswordError.EMPTY:
                return Message.PasswordEmptyError;
            case PasswordError.COUNT:
            case PasswordError.PATTERN:
                return Message.PasswordCountError;
            case PasswordError.INCORRECT:
                return Message.PasswordIncorrectError;
            case PasswordError.DIFF:
                return Message.PasswordDiffError;
        }
        return Message.PasswordEmptyError;
    }

}
