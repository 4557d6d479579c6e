/*
 * Builds the medal exchange shop screen. CreateExchangeMedalShop fetches the item and tab lists
 * through ExchangeMedalShopDao. Its callback nests a panel under
 * MedalBaseBuildHelper.MedalBaseGameObject, holding a background with tabs, the title and the
 * user's medal count. Below these it shows either an empty notice or a scroll view of item frames.
 * Each frame's vertical position comes from CurrentPositionFrame, which moves down as frames are
 * made. A tab click or a confirmed exchange raises IsDestroy, which the builders' IsDestroy
 * delegates read, and rebuilds the shop through a fresh instance; the panel's AfterDestroy clears
 * the flag again.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

//Medal - build
public class MedalBuildHelper
{
  #region const

  /// <summary>
  /// Tab numbers compared against the server's tab_number values in GetTabLabel; PickupTab is also
  /// the default tab for CreateExchangeMedalShop.
  /// </summary>
  const int PickupTab = 0;
  const int LimitedTab = 1;
  const int ItemTab = 2;
  const int OtherTab = 3;

  #endregion const

  #region enum

  enum Key
  {
    result = 0,
    ERROR_CODE = 1,
  }
  #endregion enum

  #region variable

  /// <summary>
  /// Read by the IsDestroy delegates of the panel, background and empty-notice builders. It is set
  /// to true by a tab click or a confirmed exchange just before a new instance rebuilds the shop,
  /// and reset to false by the panel's AfterDestroy.
  /// </summary>
  public bool IsDestroy;
  /// <summary>
  /// Both lists are filled by the DAO callback and stay null if the response is null; a null or
  /// empty item list makes the shop show the empty notice instead of the scroll view.
  /// </summary>
  private IList<ExchangeMedalItemDto> ExchangeMedalItemList;
  private IList<ExchangeMedalTabDto> ExchangeMedalCategoryList;
  /// <summary>
  /// Y position for the next item frame inside the scroll view. It starts at 190 and drops by 170
  /// per frame, which equals the frame height, so frames stack at 190, 20, -150 and so on.
  /// CreateExchangeMedalShop does not reset it; the rebuild handlers start from a new instance.
  /// </summary>
  private float CurrentPositionFrame = 190f;

  #endregion variable

  #region Create Medal Shop

  public void CreateExchangeMedalShop(int tabNumber = PickupTab)
  {
    // Cleared first so that a null response keeps no lists from an earlier call and the shop falls
    // through to the empty notice.
    ExchangeMedalItemList = null;
    ExchangeMedalCategoryList = null;
    // Saved in the session so the exchange confirm callback can rebuild the shop on the same tab.
    SessionManager.Shop.TabNumber = tabNumber;
    new ExchangeMedalShopDao((itemList) =>
    {
      if (itemList != null)
      {
        ExchangeMedalItemList = itemList.medal_exchange_list;
        ExchangeMedalCategoryList = itemList.tab_list;
      }

      // The base object is created before the panel, because the panel is created under
      // MedalBaseBuildHelper.MedalBaseGameObject.
      MedalBaseBuildHelper.Create();
      CreateMedalShopPanelBuilder().Create(MedalBaseBuildHelper.MedalBaseGameObject);
    }).Execute();
  }

  #region ScrollView

  IVFGameObjectBuilder CreateScrollViewBuilder()
  {
    var scrollView = MedalScrollViewBuildHelper.CreateScrollView();
    // The frames are built during this call, so CurrentPositionFrame moves down once per item
    // here.
    scrollView.Children.AddRange(CreateMedalIcons());
    return scrollView;
  }

  #endregion

  #region MedalContent

  /// <summary>
  /// Builds one 379 by 170 frame per item, placed at the current CurrentPositionFrame; the caller
  /// moves the position afterwards. The exchange button is added only when
  /// exchange_button_enable_flag is set. The detail button is added only when information_url is
  /// non-empty, and the dimming mask only when exchange_flag is false.
  /// </summary>
  IVFGameObjectBuilder CreateMedalFrame(ExchangeMedalItemDto dto)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = ShopDepth.Frame;
    builder.Sprite = ShopAtlas.Frame;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = 379;
    builder.Height = 170;
    builder.LocalPosition = new VFPosition(0f, CurrentPositionFrame, 0f);
    builder.Children.Add(CreateMedalIcon(dto.bonus_icon_file_name, dto.m_card_id));
    builder.Children.Add(CreateMedalItemNameLabel(dto.name));
    builder.Children.Add(CreateMedalRemaining(dto.exchange_limit_count));
    builder.Children.Add(CreateNeedMedal(dto.need_medal_count));
    if (dto.exchange_button_enable_flag)
    {
      builder.Children.Add(CreateMedalExchangeButton(dto));
    }
    if(!string.IsNullOrEmpty(dto.information_url))
    {
      builder.Children.Add(CreateDetailButton(dto.information_url));
    }
    if (!dto.exchange_flag)
    {
      builder.Children.Add(CreateMask());
    }
    return builder;
  }

  private void MoveNextPosition()
  {
    this.CurrentPositionFrame -= 170f;
  }

  #endregion

  #region Panel

  IVFPanelBuilder CreateMedalShopPanelBuilder()
  {
    var builder = new VFPanelBuilder();
    builder.NameAndDepth = NewPanelDepth.SemiPopupControl;
    builder.Children.Add(CreateMedalShopBuilder());
    builder.IsDestroy += () => IsDestroy;
    builder.AfterDestroy += new System.Action(() => { IsDestroy = false; });
    return builder;
  }

  #endregion

  #region MedalShopBuilder

  IVFGameObjectBuilder CreateMedalShopBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = ShopDepth.ShopBackGround;
    builder.Texture = ShopTexture.MedalShopBackground;
    builder.LocalPosition = new VFPosition(0f, -13f, 0f);
    builder.IsDestroy += () => IsDestroy;
    builder.HasBoxCollider = false;
    // Tabs are laid out left to right in list order, 100 apart starting at -152, so four tabs sit
    // at -152, -52, 48 and 148.
    float tabPositionX = -152f;
    if (ExchangeMedalCategoryList != null)
    {
      foreach (var tab in ExchangeMedalCategoryList)
      {
        builder.Children.Add(CreateTab(tab.open_flag, tab.tab_number, tabPositionX));
        tabPositionX += 100f; 
      }
    }
    builder.Children.Add(CreateMedalTitle());
    builder.Children.Add(CreateUserMedalNumber(SessionManager.Common.medal_count));
    // The non-null and non-empty check keeps CreateMedalIcons from iterating a missing list. The
    // scroll view builder is added before the scrollbar builder, and the scrollbar's setup reads
    // the scroll view object stored by MedalScrollViewBuildHelper.
    if (ExchangeMedalItemList == null || ExchangeMedalItemList.Count == 0)
    {
      builder.Children.Add(CreateItemListEmptySpriteBuilder());
    }
    else
    {
      builder.Children.Add(CreateScrollViewBuilder());
      builder.Children.Add(MedalScrollViewBuildHelper.CreateScrollBarPrefabBuilder());
    }
    return builder;
  }

  #endregion

  #region MedalTabBuilders

  /// <summary>
  /// A tab whose open_flag is true gets the On sprite, sits higher at y 351 and has no click
  /// handler. Any other tab sits at 329 and plays a sound; when clicked, it flags this shop for
  /// destruction and builds a new shop opened on its own tab number.
  /// </summary>
  IVFGameObjectBuilder CreateTab(bool isTabOn , int tabNumber, float positionX )
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = ShopDepth.TabMedal;
    builder.Sprite = isTabOn
                     ? ShopAtlas.MedalTabOn
                     : ShopAtlas.MedalTabOff;
    if (isTabOn)
    {
      builder.LocalPosition = new VFPosition( positionX, 351f, 0f);
    }
    else
    {
      builder.LocalPosition = new VFPosition(positionX, 329f, 0f);
      builder.SE = ResourceSE.SE_01;
      builder.OnClick += () => 
      {
        IsDestroy = true;
        var helper = new MedalBuildHelper();
        helper.CreateExchangeMedalShop(tabNumber);
      };
    }
    builder.Children.Add(CreateTabLabel(isTabOn, tabNumber));
    return builder;
  }

  /// <summary>
  /// The label is offset by -9 on the open tab and by 10 on the others, putting it at 342 and 339
  /// relative to the background.
  /// </summary>
  IVFGameObjectBuilder CreateTabLabel(bool isTabOn, int tabNumber)
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = ShopDepth.TabMedalLabel,
      Message = new VFMessage(GetTabLabel(tabNumber)),
      Font = ResourceFont.MainFont,
      Alignment = NGUIText.Alignment.Center,
      FontSize = 16,
      FontColor = Color.white,
      LocalPosition = new VFPosition(0, isTabOn ? -9f : 10f, 0f),
      Height = 35,
      Width = 79,
    };
  }

  /// <summary>
  /// Maps a tab number to its external text; a number other than the four tab constants yields an
  /// empty label.
  /// </summary>
  string GetTabLabel(int tabNumber)
  {
    var label = string.Empty;
    switch (tabNumber)
    {
      case PickupTab:
        label = SingletonBehaviour<ExternalTextController>.Instance.GetText("medal_tab_pickup_label");
        break;
      case ItemTab:
        label = SingletonBehaviour<ExternalTextController>.Instance.GetText("medal_tab_item_label");
        break;
      case LimitedTab:
        label = SingletonBehaviour<ExternalTextController>.Instance.GetText("medal_tab_limited_label");
        break;
      case OtherTab:
        label = SingletonBehaviour<ExternalTextController>.Instance.GetText("medal_tab_other_label");
        break;
    }
    return label;
  }

  #endregion

  #region MedalBuilders

  /// <summary>
  /// Only reached with a non-empty ExchangeMedalItemList. Items are added in list order, and each
  /// one lowers CurrentPositionFrame, so the first item sits at the top.
  /// </summary>
  private IList<IVFGameObjectBuilder> CreateMedalIcons()
  {
    var buildList = new List<IVFGameObjectBuilder>();
    foreach (var medal in ExchangeMedalItemList)
    {
      buildList.AddRange(CreateBuilderList(medal));
    }
    return buildList;
  }

  IVFGameObjectBuilder CreateMedalTitle()
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = ShopDepth.MedalTitle,
      Sprite = ShopAtlas.TitleFrame,
      LocalPosition = new VFPosition(0f, 256f, 0f),
      HasBoxCollider = false,
      Children = { CreateMedalTitleLabel() }
    };
  }

  IVFGameObjectBuilder CreateMedalTitleLabel()
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = ShopDepth.PriceLabel,
      Message = new VFMessage(SingletonBehaviour<ExternalTextController>.Instance.GetText("exchange_medal_shop_button")),
      Font = ResourceFont.MainFont,
      Alignment = NGUIText.Alignment.Center,
      FontSize = 25,
      FontColor = Color.white,
      LocalPosition = new VFPosition(0, 7.76f, 0),
      Height = 35,
      Width = 240,
    };
  }

  IVFGameObjectBuilder CreateUserMedalNumber(int medal)
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = ShopDepth.CoinNumber,
      Sprite = ShopAtlas.HeaderStar,
      LocalPosition = new VFPosition(3.5f, 195f, 0f),
      HasBoxCollider = false,
      Children = { CreateUserMedalNumberLabel(medal) }
    };
  }

  IVFGameObjectBuilder CreateUserMedalNumberLabel(int medal)
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = ShopDepth.CoinNumberLabel,
      Height = 30,
      Width = 145,
      Message = new VFMessage(StringUtil.FormatNumber(medal)),
      Font = ResourceFont.MainFont,
      FontSize = 21,
      Alignment = NGUIText.Alignment.Right,
      Overflow = UILabel.Overflow.ShrinkContent,
      MaxLine = 1,
      FontColor = StringUtil.HexToColor("#b08a2e"),
      LocalPosition = new VFPosition(49f, 0f, 0f),
    };
  }

  IVFGameObjectBuilder CreateMedalItemNameLabel(string name)
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = ShopDepth.CoinNumber,
      Height = 50,
      Width = 240,
      Message = StringUtil.AddBoldTags(new VFMessage(name)),
      Font = ResourceFont.MainFont,
      FontSize = 21,
      Alignment = NGUIText.Alignment.Left,
      Overflow = UILabel.Overflow.ShrinkContent,
      MaxLine = 2,
      LocalPosition = new VFPosition(71f, 51f, 0f),
    };
  }

  /// <summary>
  /// limitCount is the exchange_limit_count string, inserted unchanged into the
  /// remaining_item_count text.
  /// </summary>
  IVFGameObjectBuilder CreateMedalRemaining(string limitCount)
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = ShopDepth.Remaining,
      Sprite = ShopAtlas.StarExchangeItemCnt,
      LocalPosition = new VFPosition(-8.7f, 10f, 0f),
      HasBoxCollider = false,
      Children = { CreateMedalRemainingLabel(limitCount) }
    };
  }

  IVFGameObjectBuilder CreateMedalRemainingLabel(string limitCount)
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = ShopDepth.RemainingText,
      Height = 25,
      Width = 75,
      Message = StringUtil.AddBoldTags (
        new VFMessage(string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("remaining_item_count"), limitCount))),
      Font = ResourceFont.MainFont,
      FontSize = 16,
      Alignment = NGUIText.Alignment.Center,
      LocalPosition = new VFPosition(0f, 0f, 0f),
      Overflow = UILabel.Overflow.ShrinkContent,
      MaxLine = 1,
    };
  }

  IVFGameObjectBuilder CreateNeedMedal(int medal)
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = ShopDepth.NeedMedal,
      Sprite = ShopAtlas.StarItemPrice,
      LocalPosition = new VFPosition(111f, 10f, 0f),
      HasBoxCollider = false,
      Children = { CreateMedalLabel(medal) }
    };
  }

  /// <summary>
  /// The required count is inserted into the need_medal_count text and shrunk to one right-aligned
  /// line.
  /// </summary>
  IVFGameObjectBuilder CreateMedalLabel(int medal)
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = ShopDepth.MedalText,
      Height = 22,
      Width = 90,
      Message = StringUtil.AddBoldTags(new VFMessage(
          string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("need_medal_count") , medal.ToString()))),
      Font = ResourceFont.MainFont,
      FontSize = 16,
      Alignment = NGUIText.Alignment.Right,
      LocalPosition = new VFPosition(9f, 0f, 0f),
      MaxLine = 1,
      FontColor = StringUtil.HexToColor("#b08a2e"),
      Overflow = UILabel.Overflow.ShrinkContent,
    };
  }

  /// <summary>
  /// Dims an item at 0.7 alpha; the UIDragScrollView lets a drag that starts on the mask still
  /// scroll the list.
  /// </summary>
  static VFGameObjectBuilder CreateMask()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = ShopDepth.MedalMask;
    builder.Sprite = PopUpAtlas.CommonMaskBackground;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.LocalPosition = new VFPosition(0f, 4.15f, 0f);
    builder.Height = 173;
    builder.Width = 376;
    builder.Alpha = 0.7f;
    builder.AddSetting += (gameObject) => 
    {
      gameObject.AddComponent<UIDragScrollView>();
    };
    return builder;
  }

  /// <summary>
  /// The texture is added when the object is set up. A non-empty iconName is loaded from
  /// SrcServer.Item plus that name; otherwise the card thumbnail for cardId is loaded. After
  /// MakePixelPerfect, the size is forced to 139 by 129 with a fixed aspect.
  /// </summary>
  IVFGameObjectBuilder CreateMedalIcon(string iconName, int cardId)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = ShopDepth.Icon;
    builder.AddSetting += (gameObject) => 
    {
      var itemTexture = gameObject.AddComponent<UITexture>();
      if (!string.IsNullOrEmpty(iconName))
      {
        SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(itemTexture, SrcServer.Item + iconName);
      }
      else
      {
        SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, itemTexture, cardId);
      }
      itemTexture.MakePixelPerfect();
      itemTexture.width = 139;
      itemTexture.height = 129;
      itemTexture.fixedAspect = true;
    };
    builder.LocalPosition = new VFPosition(-117f, 2f, 0f);
    builder.HasBoxCollider = false;
    return builder;
  }

  /// <summary>
  /// A click checks the status sent with the item. MedalShortage shows an alert containing the
  /// user's current medal count. ExchangeEnable, or any other value, saves m_medal_exchange_id in
  /// the session and opens a confirm popup; that popup's callback flags this shop for destruction
  /// and rebuilds it on the tab saved in SessionManager.Shop.TabNumber.
  /// </summary>
  IVFGameObjectBuilder CreateMedalExchangeButton(ExchangeMedalItemDto dto)
  {
    var builder = new ButtonBuilder();
    builder.NameAndDepth = ShopDepth.Buy;
    builder.Sprite = ShopAtlas.ButtonRed;
    builder.ExternalTextKey = "exchange_medal_button";
    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    // Lets a drag that starts on the button still scroll the list.
    builder.AddSetting += (gameObject) => 
    {
      gameObject.AddComponent<UIDragScrollView>();
    };
    builder.LocalPosition = new VFPosition(112.79f, -36.4f, 0f);
    builder.SE = ResourceSE.SE_01;
    builder.OnClick += () =>
    {
      switch(dto.exchange_status)
      {
        case ExchangeMedalItemDto.ExpandStatus.MedalShortage:
          var message = new VFMessage( string.Format(
            SingletonBehaviour<ExternalTextController>.Instance.GetText("exchange_medal_missing_error"),SessionManager.Common.medal_count));
          PopupBuildHelper.CreateCommonAlertPopup(message ,Color.black);
          break;
        case ExchangeMedalItemDto.ExpandStatus.ExchangeEnable:
        default:
          SessionManager.Shop.MedalExchangeId = dto.m_medal_exchange_id;
          ShopPopupBuildHelper.CreateMedalExchangeComfirmPopup(dto.name, dto.need_medal_count,
            SessionManager.Common.medal_count, () => 
            {
              this.IsDestroy = true;
              var helper = new MedalBuildHelper();
              helper.CreateExchangeMedalShop(SessionManager.Shop.TabNumber);
          });
          break;
      }
    };
    return builder;
  }


  /// <summary>
  /// popupSize is passed to WebViewBuilder and defaults to 1. The item's url is appended unencoded
  /// after &amp;tf= to the FlickBannerToWeb URL.
  /// </summary>
  IVFGameObjectBuilder CreateDetailButton(string url, int popupSize = 1)
  {
    var builder = new ButtonBuilder();
    builder.NameAndDepth = ShopDepth.ItemDetail;
    builder.Sprite = ShopAtlas.StarItemDetail;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Height = 45;
    builder.Width = 88;
    builder.FontSize = 17;
    builder.ExternalTextKey = "medal_item_detail_label";
    builder.LocalPosition = new VFPosition(-5f, -39.61f, 0f);
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    builder.AddSetting += (gameObject) =>
    {
      gameObject.AddComponent<UIDragScrollView>();
    };
    builder.OnClick += new System.Action(() => 
    {
      new WebViewBuilder(popupSize)
      {
        Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + url
      }.Create(null);
    });
    return builder;
  }

  /// <summary>
  /// Shown instead of the scroll view when the item list is null or empty; like the panel, it reads
  /// IsDestroy.
  /// </summary>
  IVFGameObjectBuilder CreateItemListEmptySpriteBuilder()
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = ShopDepth.ItemListEmptySprite,
      Sprite = ShopAtlas.ItemEmptyNotice,
      LocalPosition = new VFPosition(-15f, -45f, 0f),
      Height = 210,
      Width = 298,
      IsDestroy = () => IsDestroy,
      Children = { CreateChallengeEmptyLabelBuilder() }
    };
  }

  IVFGameObjectBuilder CreateChallengeEmptyLabelBuilder()
  {
    return new LabelBuilder()
    {
      ExternalTextKey = "medal_item_list_empty_label",
      NameAndDepth = ShopDepth.ItemListEmptyLabel,
      FontColor = Color.black,
      FontSize = 18,
      LocalPosition = new VFPosition(15f, 120, 0f),
      Height = 100,
      Width = 300
    };
  }

  /// <summary>
  /// Returns a single frame builder and then moves CurrentPositionFrame, so the next call places
  /// its frame 170 lower.
  /// </summary>
  IList<IVFGameObjectBuilder> CreateBuilderList(ExchangeMedalItemDto medal)
  {
    IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
    list.Add(CreateMedalFrame(medal));

    MoveNextPosition();
    return list;
  }

  #endregion

  #endregion
}
