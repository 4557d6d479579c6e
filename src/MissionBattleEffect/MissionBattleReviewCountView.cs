/*
 * Plays one of two clips on this object's Animation: the leader clash clip, which also shows the
 * object, and the disappear clip. Clips are picked by position, so the enum's order must match the
 * component's state order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MissionBattleEffect
{
	/// <summary>The battle count shown before the leader clash.</summary>
	public class MissionBattleReviewCountView : MonoBehaviour
	{
		/// <summary>Indexes the states of the Animation component, in their order.</summary>
		private enum AnimationIndex
		{
			LEADER_BATTLE,
			DISAPPEAR
		}

		[SerializeField]
		private Animation thisAnimation;

		private List<string> animationNameList;

		public void PlayLeaderBattleAnimation()
		{
			this.gameObject.SetActive(true);
			this.PlayAnimationByIndex(AnimationIndex.LEADER_BATTLE);
		}

		public void PlayDisappearAnimation()
		{
			this.PlayAnimationByIndex(AnimationIndex.DISAPPEAR);
		}

		private void PlayAnimationByIndex(AnimationIndex index)
		{
			// Names are read once, on the first play, in the order the component enumerates its
			// states; an empty list is read again.
			if (this.animationNameList == null || this.animationNameList.Count == 0)
			{
				this.animationNameList = new List<string>();
				foreach (AnimationState animationState in this.thisAnimation)
				{
					this.animationNameList.Add(animationState.name);
				}
			}
			this.thisAnimation.Rewind();
			this.thisAnimation.Play(this.animationNameList[(int)index]);
		}
	}
}
