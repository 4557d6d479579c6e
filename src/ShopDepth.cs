/// <summary>
/// Widget depths (and names) of the medal shop, bottom to top: the base's mask and close button,
/// the shop background with its tabs and counters, then each item frame and its parts, with the
/// mask of an item that cannot be exchanged above them.
/// </summary>
public enum ShopDepth
{
  Mask = 0,
  CloseButton = 1,
  ShopBackGround = 2,
  TabMedal = 3,
  TabMedalLabel = 4,
  MedalTitle = 5,
  PriceLabel = 6,
  CoinNumber = 7,
  CoinNumberLabel = 8,
  ItemListEmptySprite = 9,
  ItemListEmptyLabel = 10,
  Frame = 11,
  Icon = 12,
  Remaining = 13,
  RemainingText = 14,
  NeedMedal = 15,
  MedalText = 16,
  Buy = 17,
  ItemDetail = 18,
  MedalMask = 20,
  ScrollbarPrefab = 21,
}
