using System;

/// <summary>
/// The routine result's tutorial step (reg_step 30): when the first offer appears, a popup tells
/// of it, and its OK runs the action registered for the step.
/// </summary>
public static class EventRoutineTutorialHelper
{
	public enum Tutorial
	{
		EventOfferOccurPopup,
	}

	private static Action onClickAction;

	public static void Create()
	{
		onClickAction = null;
	}

	public static void SetTutorialNumber(Tutorial tutorial)
	{
		// The action is read on OK, so it may be registered after the popup is shown.
		TutorialPopupBuildHelper.CreateTutorialOKPopup(null, 0, EventTutorialMessage.EventOfferOccurPopup, 20, () =>
		{
			if (onClickAction != null) onClickAction();
		}, 0, null);
	}

	public static void SetOnClickAction(Tutorial tutorial, Action action)
	{
		onClickAction = action;
	}
}
