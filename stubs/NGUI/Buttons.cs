// Stand-in for the NGUI UI library (not the real library): buttons and event listeners. A tap is
// Unity's message: the host sends "OnPress" (true, then false) and "OnClick" to the tapped object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Colours the target's widget by state: normal, hover, pressed, disabled.</summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    /// <summary>The object whose widget shows the state; this object when unset.</summary>
    public GameObject tweenTarget { get; set; }
    public Color hover = Color.white;
    public Color pressed = Color.grey;
    public Color disabledColor = Color.grey;

    protected State mState = State.Normal;
    Color mDefaultColor;
    bool mColorKnown;

    /// <summary>The target widget's colour in the normal state (its colour when first needed).</summary>
    public Color defaultColor
    {
        get
        {
            if (!mColorKnown)
            {
                var w = TargetWidget;
                mDefaultColor = w != null ? w.color : Color.white;
                mColorKnown = true;
            }
            return mDefaultColor;
        }
    }

    public virtual bool isEnabled
    {
        get => enabled;
        set => enabled = value;
    }

    protected GameObject Target => tweenTarget != null ? tweenTarget : gameObject;
    protected UIWidget TargetWidget => NGUITools.Existing<UIWidget>(Target.transform);

    /// <summary>Shows the state's colour at once (nothing is animated).</summary>
    public virtual void SetState(State state, bool instant)
    {
        var normal = defaultColor;
        mState = state;
        switch (state)
        {
            case State.Hover: ApplyColor(hover); break;
            case State.Pressed: ApplyColor(pressed); break;
            case State.Disabled: ApplyColor(disabledColor); break;
            default: ApplyColor(normal); break;
        }
    }

    void ApplyColor(Color c)
    {
        var w = TargetWidget;
        if (w != null) w.color = c;
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled || !isEnabled) return;
        SetState(isPressed ? State.Pressed : State.Normal, false);
    }
}

public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick delegates are running.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public string disabledSprite;
    string mNormalSprite;
    bool mIsEnabled = true;

    /// <summary>False: taps are ignored, the collider (if any) is off and the disabled look shows.</summary>
    public override bool isEnabled
    {
        get => enabled && mIsEnabled;
        set
        {
            if (mIsEnabled == value) return;
            mIsEnabled = value;
            var col = NGUITools.Existing<Collider>(this);
            if (col != null) col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>The sprite shown in the normal state; by default the sprite's name at first use.</summary>
    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null)
            {
                var sp = NGUITools.Existing<UISprite>(Target.transform);
                if (sp != null) mNormalSprite = sp.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            // GetComponent: a placeholder prefab button gets the sprite its prefab would have had.
            var sp = Target.GetComponent<UISprite>();
            if (sp != null && mState == State.Normal) sp.spriteName = value;
        }
    }

    /// <summary>Colours as UIButtonColor does, and shows the state's sprite when one is set.</summary>
    public override void SetState(State state, bool instant)
    {
        var normal = normalSprite;
        base.SetState(state, instant);
        string name = state == State.Disabled ? disabledSprite : state == State.Normal ? normal : null;
        var sp = NGUITools.Existing<UISprite>(Target.transform);
        if (sp != null && !string.IsNullOrEmpty(name)) sp.spriteName = name;
    }

    protected virtual void OnClick()
    {
        if (current != null || !enabled || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

/// <summary>Calls its delegates when the object gets NGUI's event messages.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;

    void OnClick() => onClick?.Invoke(gameObject);
    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    void OnDragStart() => onDragStart?.Invoke(gameObject);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
    void OnDragEnd() => onDragEnd?.Invoke(gameObject);

    /// <summary>The object's listener, added if it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
