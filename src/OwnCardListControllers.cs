using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The owned-card list of the member change unit: one row per card; a tap picks the card to put
/// in the slot (EventMemberChangeRequestParam.new_card_collect_id), marks its row and enables the
/// unit's OK button.
/// </summary>
public class OwnCardListMainController : MonoBehaviour
{
	[SerializeField] private UIGrid grid;
	[SerializeField] private GameObject cardPrefab;

	private readonly List<GameObject> rows = new List<GameObject>();

	public void Initialize(OwnCardListDto cardList)
	{
		cardPrefab.SetActive(false);
		SessionManager.EventMemberChangeRequestParam.new_card_collect_id = 0;
		foreach (var card in cardList.card_list ?? new List<DeckCardDto>())
		{
			var row = NGUITools.AddChild(grid.gameObject, cardPrefab);
			row.name = card.u_card_collect_id.ToString();
			row.SetActive(true);
			row.transform.Find("nameLabel").GetComponent<UILabel>().text = card.card_name;
			row.transform.Find("levelLabel").GetComponent<UILabel>().text = card.level + "/" + card.max_level;
			row.transform.Find("selected").gameObject.SetActive(false);
			SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, row.GetComponent<UITexture>(), card.m_card_id, card.evolve_illust_flag);
			var collectId = card.u_card_collect_id;
			EventDelegate.Set(row.GetComponent<UIButton>().onClick, () => Select(collectId));
			rows.Add(row);
		}
		grid.Reposition();
	}

	private void Select(int collectId)
	{
		SessionManager.EventMemberChangeRequestParam.new_card_collect_id = collectId;
		foreach (var row in rows) row.transform.Find("selected").gameObject.SetActive(row.name == collectId.ToString());
		// The unit's OK button (its object is named after the unit's field).
		GetComponentInParent<EventMemberChangeUnit>().transform.Find("okButton").GetComponent<UIButton>().isEnabled = true;
	}
}

/// <summary>
/// Where the owned-card list's choice is kept; the sort popup is handed it.
/// </summary>
public class OwnCardListSelectorController : MonoBehaviour
{
}

/// <summary>
/// The sort popup of the owned-card list: one button per sort order; a tap hands that order to
/// the callback and closes the popup, as does the close button.
/// </summary>
public class DeckCardSortPopupController : MonoBehaviour
{
	[SerializeField] private UIGrid grid;
	[SerializeField] private UIButton sortButton;
	[SerializeField] private UIButton closeButton;

	public void Initialize(List<SortTypeDto> sortTypeList, OwnCardListSelectorController selector, Action<SortTypeDto> onSort, bool isEvent)
	{
		sortButton.gameObject.SetActive(false);
		foreach (var sortType in sortTypeList ?? new List<SortTypeDto>())
		{
			var button = NGUITools.AddChild(grid.gameObject, sortButton.gameObject);
			button.name = sortType.sort_type_name;
			button.SetActive(true);
			button.transform.Find("Label").GetComponent<UILabel>().text = sortType.sort_type_name;
			var chosen = sortType;
			EventDelegate.Set(button.GetComponent<UIButton>().onClick, () =>
			{
				onSort(chosen);
				Destroy(gameObject);
			});
		}
		grid.Reposition();
		EventDelegate.Set(closeButton.onClick, () => Destroy(gameObject));
	}
}
