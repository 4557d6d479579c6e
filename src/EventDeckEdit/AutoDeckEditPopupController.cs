using System;
using UnityEngine;

namespace EventDeckEdit
{
	/// <summary>
	/// The team edit unit's "auto edit this team?" popup: Yes fills the team with the auto edit
	/// request and hands the new team to the callback; No closes it.
	/// </summary>
	public class AutoDeckEditPopupController : MonoBehaviour
	{
		[SerializeField] private UIButton yesButton;
		[SerializeField] private UIButton noButton;

		public void Initialize(Action<EventDeckDto> onEdit, Attribute deckType)
		{
			gameObject.SetActive(true);
			EventDelegate.Set(noButton.onClick, () => gameObject.SetActive(false));
			EventDelegate.Set(yesButton.onClick, () =>
			{
				gameObject.SetActive(false);
				SessionManager.EventMemberChangeRequestParam.deck_type = (int)deckType;
				new EventAutoDeckEditDao(deckList =>
				{
					var deck = deckList.deck_list[0];
					SessionManager.EventDeckList.event_deck_list[(int)deck.deck_type - 1] = deck;
					onEdit(deck);
				}).Execute();
			});
		}
	}
}
