using System;

/// <summary>
/// The "card box is full" popup, shown instead of starting a routine while the player owns more
/// cards than the box holds.
/// </summary>
public static class MemberCapacityOverPopup
{
	public static void Create(Action closeAction = null)
	{
		string text = string.Format(SingletonBehaviour<ExternalTextController>.Instance.GetText("member_capacity_over_popup"), SessionManager.CardCommon.own_card_count, SessionManager.Common.card_slot_count);
		PopupBuildHelper.CreateCommonClosePopup(text, closeAction, PopUpAtlas.CommonMaskBackground);
	}
}
