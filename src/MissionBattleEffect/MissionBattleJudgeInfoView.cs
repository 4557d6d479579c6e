/*
 * Highlights the single frame matching the judge attribute and shows its comment, clearing every
 * other frame's comment.
 */
using UnityEngine;

namespace MissionBattleEffect
{
	public class MissionBattleJudgeInfoView : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] frames;

		[SerializeField]
		private UILabel[] commentLabels;

		public void SetData(MissionBattleEffectJudgeData judgeData)
		{
			if (judgeData == null)
			{
				return;
			}
			// The attribute is 1-based, so attribute 1 selects frames[0]. Null data or an
			// out-of-range value leaves the panel as it was.
			int num = judgeData.attribute - 1;
			if (num < 0 || num >= this.frames.Length)
			{
				return;
			}
			for (int i = 0; i < this.frames.Length; i++)
			{
				this.frames[i].SetActive(i == num);
				this.commentLabels[i].text = ((i != num) ? null : judgeData.comment);
			}
		}
	}
}
