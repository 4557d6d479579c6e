/*
 * Builds the battle's opening effect from a prefab and plays it. Both decks' card thumbnails are
 * loaded into their slots first. A coroutine then sets each team skill's labels and plays the
 * object's clip once per skill, waiting for each play to end. The completion callback runs after
 * the last skill, or at once when the skill list is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MissionBattleEffect
{
	/// <summary>
	/// The battle's opening: both decks, then each team skill in turn (its name, what it does and
	/// its effects on each side), one play of the clip each.
	/// </summary>
	public class MissionBattleTeamSkillEffectController : MonoBehaviour
	{
		private const string PREFAB_PATH = "MissionBattleTeamSkillEffect";

		[SerializeField]
		private List<UITexture> ownCardTextureList;

		[SerializeField]
		private List<UITexture> enemyCardTextureList;

		[SerializeField]
		private UILabel skillNameLabel;

		[SerializeField]
		private UILabel aboutSkillLabel;

		[SerializeField]
		private UILabel ownEffectLabel;

		[SerializeField]
		private UILabel enemyEffectLabel;

		/// <summary>Shown while the player's team skill plays, hidden for the enemy's.</summary>
		[SerializeField]
		private GameObject ownInvokeMark;

		[SerializeField]
		private Animation thisAnimation;

		public static MissionBattleTeamSkillEffectController Create(GameObject parentObj = null)
		{
			// The prefab is loaded from Resources and named after its path; with no parent given,
			// it goes under the scene's UIRoot, found by search.
			var obj = (GameObject)Instantiate(Resources.Load(PREFAB_PATH));
			obj.name = PREFAB_PATH;
			if (parentObj == null)
			{
				parentObj = FindObjectOfType<UIRoot>().gameObject;
			}
			obj.transform.parent = parentObj.transform;
			obj.transform.localScale = Vector3.one;
			return obj.GetComponent<MissionBattleTeamSkillEffectController>();
		}

		public void PlayAnimation(MissionBattleEffectDeckData effectData, Action completeCallback)
		{
			SetDeck(this.ownCardTextureList, effectData.own_deck);
			SetDeck(this.enemyCardTextureList, effectData.enemy_deck);
			StartCoroutine(this.PlaySkills(effectData.skill_list, completeCallback));
		}

		private static void SetDeck(List<UITexture> textureList, List<MissionBattleEffectTeamSkillCardData> deck)
		{
			// Only as many slots are filled as both the slot list and the deck have: five slots
			// and a three-card deck leave the last two slots as they were.
			for (int i = 0; i < textureList.Count && i < deck.Count; i++)
			{
				SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, textureList[i], deck[i].card_id, deck[i].evolved);
			}
		}

		private IEnumerator PlaySkills(List<MissionBattleEffectTeamSkillData> skillList, Action completeCallback)
		{
			foreach (var skill in skillList)
			{
				this.skillNameLabel.text = skill.team_skill_name;
				this.aboutSkillLabel.text = skill.about_team_skill;
				// A null effect list shows an empty label; otherwise each effect goes on its own
				// line.
				this.ownEffectLabel.text = skill.own_effect_list == null ? string.Empty : string.Join("\n", skill.own_effect_list);
				this.enemyEffectLabel.text = skill.enemy_effect_list == null ? string.Empty : string.Join("\n", skill.enemy_effect_list);
				this.ownInvokeMark.SetActive(skill.is_own_invoke);
				// Rewind sets the clip back to its start so that each skill plays the same clip
				// from the beginning.
				this.thisAnimation.Rewind();
				this.thisAnimation.Play();
				yield return new WaitWhile(() => this.thisAnimation.isPlaying);
			}
			if (completeCallback != null)
			{
				completeCallback();
			}
		}
	}
}
