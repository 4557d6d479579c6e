using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skill check popup: one line per team skill, and a close button that removes the popup.
/// </summary>
public class SkillPopupController : MonoBehaviour
{
	[SerializeField] private UIGrid grid;
	[SerializeField] private UILabel skillLabel;
	[SerializeField] private UIButton closeButton;

	public void Initialize(List<DeckSkillDto> skillList)
	{
		skillLabel.gameObject.SetActive(false);
		for (int i = 0; i < skillList.Count; i++)
		{
			var row = NGUITools.AddChild(grid.gameObject, skillLabel.gameObject);
			row.name = i.ToString();
			row.SetActive(true);
			row.GetComponent<UILabel>().text = skillList[i].skill_name + "\n" + skillList[i].skill_comment;
		}
		grid.Reposition();
		EventDelegate.Set(closeButton.onClick, () => Destroy(gameObject));
	}
}
