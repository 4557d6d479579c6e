/// <summary>
/// Panel depths (the value) and names (the member) of a screen's layers: the scene's panels, the
/// header above them, semi-popups above that, popups above those, and the tutorial mask on top.
/// Within each group: base (mask, frame), controls, scroll view, foreground.
/// </summary>
public enum NewPanelDepth
{
	SceneBase = 0,
	Control = 1,
	ScrollView = 2,
	Foreground = 3,

	Header = 1000,
	Footer = 1001,

	SemiPopupBase = 3990,
	SemiPopupControl = 3991,
	SemiPopupScrollView = 3992,
	SemiPopupForeground = 3993,

	PopupBase = 5000,
	PopupControl = 5001,
	PopupScrollView = 5002,
	PopupForeground = 5003,

	TutorialMask = 9000,
}

/// <summary>Widget depths (and names) inside a popup, from the screen mask up to button labels.</summary>
public enum PopupDepth
{
	Mask = 0,
	Background = 1,
	Line = 2,
	Label = 3,
	OKButton = 5,
	NGButton = 6,
	OtherButton = 7,
	ButtonLabel = 8,
}

/// <summary>Widget depths (and names) in the event bonus popups: the bonus list and the reward popups.</summary>
public enum EventBonusDepth
{
	Mask = 0,
	Background = 1,
	Charm = 2,
	CloseButton = 3,
	Tab = 4,
	PointTab = 5,
	RankingTab = 6,
	ScrollBase = 7,
	ScrollDecorationBar = 8,
	LineRed = 9,
	Contents = 10,
	BonusTitle = 11,
	RewardItemName = 12,
	RewardItemIcon = 13,
	GetItemShadow = 14,
	GetIcon = 15,
	ScrollBar = 16,
}
