using UnityEngine;

namespace MissionBattleEffect
{
	/// <summary>A card's skill cut-in: its picture, the skill's name and what it does.</summary>
	public class MissionBattleSkillCutinView : MonoBehaviour
	{
		[SerializeField]
		private UITexture charaTexture;

		[SerializeField]
		private UILabel skillNameLabel;

		[SerializeField]
		private UILabel aboutSkillLabel;

		public void SetData(Texture2D charaTex, MissionBattleEffectCardData cardData)
		{
			this.charaTexture.mainTexture = charaTex;
			this.skillNameLabel.text = cardData.skill_name;
			this.aboutSkillLabel.text = cardData.about_skill;
		}
	}
}
