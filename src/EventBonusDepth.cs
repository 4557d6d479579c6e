/// <summary>
/// Widget depths (and names) in the event bonus popups and lists: frame parts, tabs, rows and the
/// scrollbar. The reward icon's value is the 13 that the lists also set on its texture.
/// </summary>
public enum EventBonusDepth
{
	Mask = 0,
	Background = 1,
	ScrollBase = 2,
	LineRed = 3,
	ScrollDecorationBar = 4,
	Charm = 5,
	Tab = 6,
	PointTab = 7,
	RankingTab = 9,
	CloseButton = 11,
	Contents = 12,
	RewardItemIcon = 13,
	RewardItemName = 14,
	BonusTitle = 15,
	GetItemShadow = 16,
	GetIcon = 17,
	ScrollBar = 18,
}

/// <summary>Widget depths (and names) shared by the popups with a hanging charm.</summary>
public enum ChallengeDepth
{
	Charm = 10,
}
