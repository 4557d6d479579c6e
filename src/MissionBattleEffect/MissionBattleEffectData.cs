using System.Collections.Generic;

namespace MissionBattleEffect
{
	/// <summary>
	/// One side's card in a clash. Boosts are the card's own for this turn and opponent: team skill,
	/// attribute, its own skill and the opponent's skill on it. Leaders have no skill boosts.
	/// </summary>
	public class MissionBattleEffectCardData
	{
		public int card_id;
		public bool evolved;
		public string card_name;
		public string still_image_file_name;

		public int passion;
		public int cool;
		public int pure;

		public int passion_team_skill_boost;
		public int cool_team_skill_boost;
		public int pure_team_skill_boost;

		public int passion_attribute_boost;
		public int cool_attribute_boost;
		public int pure_attribute_boost;

		public int passion_own_skill_boost;
		public int cool_own_skill_boost;
		public int pure_own_skill_boost;

		public int passion_enemy_skill_boost;
		public int cool_enemy_skill_boost;
		public int pure_enemy_skill_boost;

		/// <summary>Added to the leader clash total of the side that won this clash.</summary>
		public int winner_boost;

		public string skill_name;
		public string about_skill;
		public bool execute_skill;

		/// <summary>
		/// Value of one attribute (0 passion, 1 cool, 2 pure): the card's value with its team skill,
		/// attribute and own skill boosts, and with the opponent's skill on it if asked.
		/// </summary>
		public int GetParam(int paramIndex, bool withEnemySkill)
		{
			switch (paramIndex)
			{
				case 0: return passion + passion_team_skill_boost + passion_attribute_boost + passion_own_skill_boost + (withEnemySkill ? passion_enemy_skill_boost : 0);
				case 1: return cool + cool_team_skill_boost + cool_attribute_boost + cool_own_skill_boost + (withEnemySkill ? cool_enemy_skill_boost : 0);
				default: return pure + pure_team_skill_boost + pure_attribute_boost + pure_own_skill_boost + (withEnemySkill ? pure_enemy_skill_boost : 0);
			}
		}

		public int GetOwnSkillBoost(int paramIndex)
		{
			return paramIndex == 0 ? passion_own_skill_boost : paramIndex == 1 ? cool_own_skill_boost : pure_own_skill_boost;
		}

		/// <summary>The card's strength in the clash: the higher total wins, a tie goes to the player.</summary>
		public int paramTotal
		{
			get { return GetParam(0, true) + GetParam(1, true) + GetParam(2, true); }
		}
	}

	public class MissionBattleEffectJudgeData
	{
		/// <summary>1 passion, 2 cool, 3 pure.</summary>
		public int attribute;
		public string comment;
		public int judge_id;
	}

	/// <summary>battleResult: 1 the player won the clash, 2 the enemy won.</summary>
	public class MissionBattleEffectMemberBattleData
	{
		public MissionBattleEffectCardData ownCardData;
		public MissionBattleEffectCardData enemyCardData;
		public MissionBattleEffectJudgeData judgeData;
		public int battleResult;
	}

	public class MissionBattleEffectLeaderBattleData
	{
		public MissionBattleEffectCardData ownCardData;
		public MissionBattleEffectCardData enemyCardData;
		public MissionBattleEffectJudgeData judgeData;
		public int battleResult;
		/// <summary>The player's score so far, added to the own leader's total.</summary>
		public int prevTotalScore;
	}

	/// <summary>The whole battle so far: the member clashes in play order and the leader clash.</summary>
	public class MissionBattleEffectData
	{
		public MissionBattleEffectLeaderBattleData leaderBattleData;
		public List<MissionBattleEffectMemberBattleData> memberBattleDataList = new List<MissionBattleEffectMemberBattleData>();
	}

	/// <summary>The team skills that open the battle, with both decks.</summary>
	public class MissionBattleEffectDeckData
	{
		public List<MissionBattleEffectTeamSkillData> skill_list;
		public List<MissionBattleEffectTeamSkillCardData> own_deck;
		public List<MissionBattleEffectTeamSkillCardData> enemy_deck;
	}

	public class MissionBattleEffectTeamSkillData
	{
		public string team_skill_name;
		public string about_team_skill;
		/// <summary>True for the player's team skill, false for the enemy's.</summary>
		public bool is_own_invoke;
		public List<string> own_effect_list;
		public List<string> enemy_effect_list;
	}

	public class MissionBattleEffectTeamSkillCardData
	{
		public int card_id;
		public bool evolved;
	}

	public class MissionBattleEffectResultData
	{
		public bool is_team_win;
		public MissionBattleEffectResultCardData own_leader_data;
		public MissionBattleEffectResultCardData enemy_leader_data;
		public List<MissionBattleEffectResultCardData> own_member_list;
		public List<MissionBattleEffectResultCardData> enemy_member_list;
	}

	public class MissionBattleEffectResultCardData
	{
		public int card_id;
		public bool evolved;
		public bool is_win;
		public string still_image_file_name;
	}
}
