// Stand-in for the NGUI UI library (not the real library): scroll views, bars, grids and centring.
// Everything is laid out and scrolled by numbers: a scroll view moves its panel's object and shifts
// the panel's clipOffset the other way, so the clip region slides over the content.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool disableDragIfFits;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    UIPanel mPanel;
    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool canMoveHorizontally => movement == Movement.Horizontal || movement == Movement.Unrestricted;
    public bool canMoveVertically => movement == Movement.Vertical || movement == Movement.Unrestricted;

    /// <summary>Moves the content by this much (the clip region stays where it is on screen).</summary>
    public void MoveRelative(Vector3 relative)
    {
        Move(relative);
        UpdateScrollbars();
    }

    void Move(Vector3 relative)
    {
        transform.localPosition += relative;
        var p = panel;
        if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
    }

    /// <summary>Shows the content at a fraction of its scroll range: 0, 0 is the top left, 1, 1 the
    /// bottom right. Content smaller than the view lines up with the view's top left at 0.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (!UISpace.Content(this, out var cMin, out var cMax)) return;
        UISpace.View(panel, out var vMin, out var vMax);
        var viewShift = Vector3.zero;
        if (canMoveHorizontally) viewShift.x = Lerp(cMin.x, cMax.x - (vMax.x - vMin.x), x) - vMin.x;
        if (canMoveVertically) viewShift.y = Lerp(cMax.y, cMin.y + (vMax.y - vMin.y), y) - vMax.y;
        Move(-viewShift);
        if (updateScrollbars) UpdateScrollbars();
    }

    static float Lerp(float a, float b, float t) => a + (b - a) * t;

    /// <summary>Back to the top left of the content.</summary>
    public void ResetPosition() => SetDragAmount(0f, 0f, true);

    /// <summary>Brings the view back inside the content (or the content inside the view when it
    /// is the smaller). True when it had to move.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        if (!UISpace.Content(this, out var cMin, out var cMax)) return false;
        UISpace.View(panel, out var vMin, out var vMax);
        var viewShift = Vector3.zero;
        if (canMoveHorizontally) viewShift.x = Constrain(cMin.x, cMax.x, vMin.x, vMax.x);
        if (canMoveVertically) viewShift.y = -Constrain(-cMax.y, -cMin.y, -vMax.y, -vMin.y);
        if (viewShift.x == 0f && viewShift.y == 0f) return false;
        MoveRelative(-viewShift);
        return true;
    }

    // How far the view must shift along one axis (low end first).
    static float Constrain(float cMin, float cMax, float vMin, float vMax)
    {
        if (cMax - cMin >= vMax - vMin)
        {
            if (vMin < cMin) return cMin - vMin;
            if (vMax > cMax) return cMax - vMax;
        }
        else
        {
            if (cMin < vMin) return cMin - vMin;
            if (cMax > vMax) return cMax - vMax;
        }
        return 0f;
    }

    /// <summary>Sets the bars from the content and view: barSize = view / content, value 0 at the
    /// top (or left) end to 1 at the other.</summary>
    public void UpdateScrollbars()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        if (!UISpace.Content(this, out var cMin, out var cMax)) return;
        UISpace.View(panel, out var vMin, out var vMax);
        if (horizontalScrollBar != null)
            SetBar(horizontalScrollBar, cMax.x - cMin.x, vMax.x - vMin.x, vMin.x - cMin.x);
        if (verticalScrollBar != null)
            SetBar(verticalScrollBar, cMax.y - cMin.y, vMax.y - vMin.y, cMax.y - vMax.y);
    }

    static void SetBar(UIProgressBar bar, float content, float view, float scrolled)
    {
        if (bar is UIScrollBar sb) sb.barSize = content > 0f ? Mathf.Clamp01(view / content) : 1f;
        bar.value = content > view ? Mathf.Clamp01(scrolled / (content - view)) : 0f;
    }
}

/// <summary>Lets drags on the object scroll the given scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>A bar with a value from 0 to 1; changing it fires onChange.</summary>
public class UIProgressBar : MonoBehaviour
{
    /// <summary>The bar whose onChange delegates are running.</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;
    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
    float mSize = 1f;
    /// <summary>The share of the content in view, 0 to 1.</summary>
    public float barSize
    {
        get => mSize;
        set => mSize = Mathf.Clamp01(value);
    }
}

/// <summary>Lays its children out in cells (first at 0, 0; rows go down) when it first runs and
/// whenever it is enabled again, then disables itself.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }
    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    /// <summary>Cells per row (or column); 0 puts all in one line.</summary>
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>The children in layout order.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (var t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (maxPerLine > 0 && ++x >= maxPerLine) { x = 0; y++; }
            else if (maxPerLine <= 0) x++;
        }
        // A UICenterOnChild on the grid centres again on the laid-out children.
        foreach (var center in GetComponents<UICenterOnChild>())
            if (center.enabled) center.Recenter();
    }
}

/// <summary>Centres the scroll view above it on one of this object's children. With no scroll view
/// above, nothing moves but onCenter is still called.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    GameObject mCenteredObject;
    public GameObject centeredObject => mCenteredObject;

    UIScrollView ScrollView
    {
        get
        {
            var sv = NGUITools.FindInParents<UIScrollView>(transform);
            return sv != null && sv.panel != null ? sv : null;
        }
    }

    /// <summary>Centres on the active child nearest the view's centre (a UIGrid here calls this
    /// after each layout).</summary>
    public void Recenter()
    {
        var sv = ScrollView;
        var space = sv != null ? sv.transform : transform;
        var c = sv != null ? sv.panel.finalClipRegion : new Vector4();
        Transform best = null;
        float bestDist = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            var t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            var p = UISpace.ToSpace(space, t, Vector3.zero);
            float d = (p.x - c.x) * (p.x - c.x) + (p.y - c.y) * (p.y - c.y);
            if (d < bestDist) { bestDist = d; best = t; }
        }
        if (best != null) CenterOn(best);
    }

    /// <summary>Moves the scroll view so the target is in the view's centre, then calls onCenter.</summary>
    public void CenterOn(Transform target)
    {
        if (target == null) return;
        var sv = ScrollView;
        if (sv != null)
        {
            var c = sv.panel.finalClipRegion;
            var p = UISpace.ToSpace(sv.transform, target, Vector3.zero);
            sv.MoveRelative(new Vector3(sv.canMoveHorizontally ? c.x - p.x : 0f, sv.canMoveVertically ? c.y - p.y : 0f, 0f));
        }
        mCenteredObject = target.gameObject;
        onCenter?.Invoke(mCenteredObject);
    }
}

/// <summary>Positions and sizes in a panel's own space (used by the scroll view and centring).</summary>
static class UISpace
{
    /// <summary>A point given in t's space, in relativeTo's space (t below relativeTo).</summary>
    public static Vector3 ToSpace(Transform relativeTo, Transform t, Vector3 p)
    {
        for (; t != null && t != relativeTo; t = t.parent)
            p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
        return p;
    }

    /// <summary>The box around the active widgets below the scroll view, in its space.</summary>
    public static bool Content(UIScrollView sv, out Vector2 min, out Vector2 max)
    {
        min = new Vector2(float.MaxValue, float.MaxValue);
        max = new Vector2(float.MinValue, float.MinValue);
        bool any = false;
        foreach (var w in sv.GetComponentsInChildren<UIWidget>())
        {
            if (w.gameObject == sv.gameObject || !w.enabled) continue;
            Vector2 po = PivotOffset(w.pivot);
            float x0 = -po.x * w.width, y0 = -po.y * w.height;
            foreach (var corner in new[] { new Vector3(x0, y0, 0f), new Vector3(x0 + w.width, y0 + w.height, 0f) })
            {
                var p = ToSpace(sv.transform, w.transform, corner);
                min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
            }
            any = true;
        }
        return any;
    }

    /// <summary>The panel's visible box (clip region less its softness), in the panel's space.</summary>
    public static void View(UIPanel panel, out Vector2 min, out Vector2 max)
    {
        var r = panel != null ? panel.finalClipRegion : new Vector4();
        var soft = panel != null && panel.clipping == UIDrawCall.Clipping.SoftClip ? panel.clipSoftness : Vector2.zero;
        var half = new Vector2(Mathf.Max(0f, r.z * 0.5f - soft.x), Mathf.Max(0f, r.w * 0.5f - soft.y));
        min = new Vector2(r.x - half.x, r.y - half.y);
        max = new Vector2(r.x + half.x, r.y + half.y);
    }

    /// <summary>Where the pivot sits in the widget: x 0 left to 1 right, y 0 bottom to 1 top.</summary>
    public static Vector2 PivotOffset(UIWidget.Pivot pivot)
    {
        float x = 0.5f, y = 0.5f;
        if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft) x = 0f;
        if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight) x = 1f;
        if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopRight) y = 1f;
        if (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight) y = 0f;
        return new Vector2(x, y);
    }
}
