/*
 * Fills the skill cut-in's name and description labels from a member; a null member leaves the
 * previous text in place.
 */
using UnityEngine;

namespace EventOfferPlayEffect {
	/// <summary>
	/// スキルカットイン演出
	/// </summary>
	public class EventOfferPlayEffectSkillCutinView : MonoBehaviour {
		[SerializeField] private UILabel skillNameLabel;
		[SerializeField] private UILabel skillDetailLabel;

		/// <summary>
		/// 少女情報を適用する
		/// </summary>
		/// <param name="memberData">メンバー情報</param>
		public void SetMemberData(EventBattleEffectMemberData memberData) {
			if (null == memberData) {
				return;
			}
			skillNameLabel.text = memberData.skill_name;
			skillDetailLabel.text = memberData.about_skill;
		}
	}
}
