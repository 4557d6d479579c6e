using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The medal shop's base: the screen mask and the close button, under which each build of the
/// shop panel goes. It is made once and kept while the shop is rebuilt on a tab change or after an
/// exchange; closing it removes the shop with it.
/// </summary>
public static class MedalBaseBuildHelper
{
  public static GameObject MedalBaseGameObject { get; private set; }

  public static void Create()
  {
    if (MedalBaseGameObject != null) return;
    var isClosed = false;
    var builder = new VFPanelBuilder
    {
      NameAndDepth = NewPanelDepth.SemiPopupBase,
      Children =
      {
        new VFGameObjectBuilder
        {
          NameAndDepth = ShopDepth.Mask,
          Sprite = PopUpAtlas.CommonMaskBackground,
          SpriteType = UIBasicSprite.Type.Sliced,
          Width = ScreenUtil.MaskWidth,
          Height = ScreenUtil.MaskHeight,
          Alpha = 0.8f,
          HasBoxCollider = true,
        },
        new VFButtonBuilder
        {
          NameAndDepth = ShopDepth.CloseButton,
          Sprite = ShopAtlas.CloseButton,
          LocalPosition = new VFPosition(205f, 345f, 0f),
          SE = ResourceSE.SE_02,
          AddSetting = ButtonUtility.PressedScaleUpEffect,
          OnClick = () => isClosed = true,
        },
      },
    };
    builder.IsDestroy += () => isClosed;
    MedalBaseGameObject = builder.Create();
  }
}
