// Stand-in for the NGUI UI library (not the real library): UIInput, a text field. The host "types"
// by setting value (which fires onChange) and then calling Submit() (which fires onSubmit).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }
    public enum Validation { None, Alphanumeric }
    public enum OnReturnKey { Default, Submit, NewLine }

    /// <summary>The input whose onChange or onSubmit delegates are running.</summary>
    public static UIInput current;

    /// <summary>Shows the value (as '*' for passwords).</summary>
    public UILabel label;
    public InputType inputType = InputType.Standard;
    public Validation validation = Validation.None;
    public OnReturnKey onReturnKey = OnReturnKey.Default;
    /// <summary>0 means no limit.</summary>
    public int characterLimit;
    public Color activeTextColor = Color.white;
    public Color caretColor = Color.white;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue = "";

    /// <summary>Setting it keeps only what typing would allow (validation, characterLimit), shows it
    /// on the label and fires onChange when it changed.</summary>
    public string value
    {
        get => mValue;
        set
        {
            var v = Validate(value ?? "");
            if (v == mValue) return;
            mValue = v;
            UpdateLabel();
            Fire(onChange);
        }
    }

    public void Submit() => Fire(onSubmit);

    string Validate(string text)
    {
        if (validation == Validation.Alphanumeric)
        {
            var sb = new StringBuilder();
            foreach (var ch in text)
                if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9')) sb.Append(ch);
            text = sb.ToString();
        }
        if (characterLimit > 0 && text.Length > characterLimit) text = text.Substring(0, characterLimit);
        return text;
    }

    void UpdateLabel()
    {
        if (label == null) return;
        label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
    }

    void Fire(List<EventDelegate> list)
    {
        var prev = current;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = prev; }
    }
}
