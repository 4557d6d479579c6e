/*
 * Builds the medal shop's vertical scroll view and its scrollbar prefab, linked through static
 * state. CreateScrollView records the height, and when the view is set up it also stores the
 * scroll view object. The scrollbar's setup reads both values to size itself and attach to that
 * view, so the scroll view must be set up first. SetDestroy raises both destroy flags, and each
 * builder's AfterDestroy clears its own flag.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class MedalScrollViewBuildHelper
{
  static GameObject ScrollbarPrefabObject;
  static GameObject ScrollObject;
  static bool IsScrollViewDestroy = false;
  static bool IsScrollBarDestroy = false;
  /// <summary>
  /// Height passed from CreateScrollView to the scrollbar; the 594 value is used only if no scroll
  /// view was created first.
  /// </summary>
  private static int ScrollViewHeight = 594;

  public static void SetDestroy()
  {
    IsScrollViewDestroy = true;
    IsScrollBarDestroy = true;
  }

  public static VFScrollViewBuilder CreateScrollView(
    int width = 380 ,
    int height = 428 ,
    VFPosition? position = null)
  {
    ScrollViewHeight = height;
    var builder = new VFScrollViewBuilder();
    builder.Width = width;
    builder.Height = ScrollViewHeight;
    if (position == null)
    {
      builder.LocalPosition = new VFPosition(-2.0f, -58.0f , 0.0f);
    }
    else
    {
      builder.LocalPosition = position;
    }
    builder.NameAndDepth = NewPanelDepth.SemiPopupScrollView;
    builder.DisableDragIfFits = true;
    builder.AddSetting += (gameObject) => 
    {
      ScrollObject = gameObject;
    };
    builder.IsDestroy += () => IsScrollViewDestroy;
    builder.AfterDestroy += new System.Action(() => { IsScrollViewDestroy = false; });
    return builder;
  }

  /// <summary>
  /// スクロールバープレハブ作成
  /// </summary>
  public static IVFGameObjectBuilder CreateScrollBarPrefabBuilder(VFPosition? position = null)
  {
    var builder = new VFPrefabBuilder();
    var prefab = new LoadVerticalScrollbarPrefab();
    builder.Prefab = prefab;
    builder.NameAndDepth = ShopDepth.ScrollbarPrefab;
    if (position == null)
    {
      builder.LocalPosition = new VFPosition(193f, -59f, 0f);
    }
    else
    {
      builder.LocalPosition = position;
    }
    builder.AddSetting += (gameObject) =>
    {
      ScrollbarPrefabObject = gameObject;
      
      // ScrollObject is still null here if no scroll view has been set up, and GetComponent on it
      // then throws.
      var scrollView = ScrollObject.GetComponent<UIScrollView>();
      var widget = ScrollbarPrefabObject.GetComponent<UIWidget>();
      widget.height = ScrollViewHeight;
      var scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
      var scrollBarWidget = ScrollbarPrefabObject.GetComponent<UIWidget>();
      // The bar and its Foreground child get depths 4002 and 4003, so the foreground draws over
      // the bar.
      scrollBarWidget.depth = 4002;
      var foreground = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject;
      scrollBarWidget = foreground.GetComponent<UIWidget>();
      scrollBarWidget.depth = 4003;
      scrollView.verticalScrollBar = scrollBar;
      scrollView.ResetPosition();
    };
    builder.IsDestroy += () => IsScrollBarDestroy;
    builder.AfterDestroy += new System.Action(() => { IsScrollBarDestroy = false; });
    return builder;
  }
}
