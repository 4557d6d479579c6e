// Stand-in for the NGUI UI library (not the real library): widgets, panels, atlas and font. They keep
// their state (text, sprite, texture, size, depth, colour, alpha); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of widgets and panels: something with an alpha.</summary>
public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;

    /// <summary>The nearest UIRect above this object, or null. Under a placeholder prefab object that has
    /// none, the placeholder answers with a widget of its own, as it does for GetComponent.</summary>
    public UIRect parent => NGUITools.FindInParents<UIRect>(transform.parent) ?? (transform.parent != null ? transform.parent.GetComponent<UIWidget>() : null);
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;

    public override float alpha
    {
        get => color.a;
        set => color.a = value;
    }

    /// <summary>Would rebuild the geometry; nothing is drawn here.</summary>
    public virtual void MarkAsChanged() { }

    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
    public enum AdvancedType { Invisible, Sliced, Tiled }
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public AdvancedType centerType = AdvancedType.Sliced;
    public Flip flip = Flip.Nothing;

    float mFillAmount = 1f;
    public float fillAmount
    {
        get => mFillAmount;
        set => mFillAmount = Mathf.Clamp01(value);
    }

    public virtual Vector4 border { get; set; }
}

/// <summary>One sprite of an atlas: its name and pixel size.</summary>
public class UISpriteData
{
    public string name = "Sprite";
    public int width;
    public int height;
}

/// <summary>An atlas: a MonoBehaviour holding its sprites' names (and sizes when known).</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (var sp in spriteList)
            if (sp != null && sp.name == name) return sp;
        return null;
    }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }
    public string spriteName;

    /// <summary>Takes the sprite's size from the atlas when the atlas knows it.</summary>
    public override void MakePixelPerfect()
    {
        var sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sp == null || sp.width <= 0 || sp.height <= 0) return;
        width = sp.width;
        height = sp.height;
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public bool fixedAspect;

    /// <summary>Takes the size of the texture.</summary>
    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

/// <summary>A bitmap font asset.</summary>
public class UIFont : MonoBehaviour { }

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    string mText = "";
    public string text
    {
        get => mText;
        set => mText = value ?? "";
    }

    public int fontSize = 16;
    public FontStyle fontStyle = FontStyle.Normal;
    public UIFont bitmapFont { get; set; }
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public int spacingX;
    public int spacingY;
    /// <summary>0 means no limit.</summary>
    public int maxLineCount;
}

/// <summary>Holds the clipping kinds a panel can have.</summary>
public class UIDrawCall
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    /// <summary>x, y: centre; z, w: size, in the panel's own space.</summary>
    public Vector4 baseClipRegion;
    /// <summary>Moves the clip region; the scroll view moves it against the panel's position.</summary>
    public Vector2 clipOffset;
    public Vector2 clipSoftness;

    float mAlpha = 1f;
    public override float alpha
    {
        get => mAlpha;
        set => mAlpha = Mathf.Clamp01(value);
    }

    /// <summary>The clip region with its offset applied: centre x, y and size z, w.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            var size = GetViewSize();
            if (clipping == UIDrawCall.Clipping.None) return new Vector4(0f, 0f, size.x, size.y);
            return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, size.x, size.y);
        }
    }

    /// <summary>The clipped size, or the screen's size when the panel does not clip.</summary>
    public Vector2 GetViewSize() => clipping != UIDrawCall.Clipping.None
        ? new Vector2(baseClipRegion.z, baseClipRegion.w)
        : new Vector2(Screen.width, Screen.height);
}

/// <summary>The top of the UI hierarchy.</summary>
public class UIRoot : MonoBehaviour { }

/// <summary>The UI camera. Taps are delivered by the host as messages; this keeps the event mask
/// (a layer mask as an int, -1 for all layers) for the host to consult.</summary>
public class UICamera : MonoBehaviour
{
    public int eventReceiverMask = -1;
}
