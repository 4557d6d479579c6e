using System.Collections.Generic;
using MissionBattleEffect;

namespace Battle
{
	/// <summary>
	/// A mission battle's data: both decks, the enemy's pick for each turn and the judge of each
	/// clash. Per-turn lists and members are keyed by 1-based strings ("1" to "4").
	/// </summary>
	public class MissionBattleMainDto
	{
		/// <summary>Turn -> the 1-based key of the enemy member played on it.</summary>
		public Dictionary<string, int> enemy_choose_index_list;
		public MissionBattleInfo battle_info;
		public MissionBattleDeckInfo deck_info;
		public MissionBattleLeaderData own_leader_data;
		public MissionBattleLeaderData enemy_leader_data;
		public Dictionary<string, MissionBattleMemberData> own_member_data_list;
		public Dictionary<string, MissionBattleMemberData> enemy_member_data_list;
		/// <summary>Turn -> its judge; the entry under the highest key judges the leader clash.</summary>
		public Dictionary<string, MissionBattleEffectJudgeData> judge_data;
		/// <summary>The player's score so far, added to the own leader in the leader clash.</summary>
		public int battle_total_score;
		public List<MissionBattleEffectTeamSkillData> team_skill_data;
	}

	public class MissionBattleInfo
	{
		public string battle_bg_image_file_name;
	}

	public class MissionBattleDeckInfo
	{
		public string enemy_deck_name;
		public int enemy_total_power;
		public int own_total_power;
	}

	public class MissionBattleLeaderData
	{
		public string name;
		public string card_name;
		public string icon_image_file_name;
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
	}

	/// <summary>
	/// A deck member. The boost tables are keyed [1-based turn][1-based opponent key].
	/// </summary>
	public class MissionBattleMemberData
	{
		public int card_id;
		public bool evolved;
		public string card_name;
		public int level;
		public int passion;
		public int cool;
		public int pure;
		public int passion_team_skill_boost;
		public int cool_team_skill_boost;
		public int pure_team_skill_boost;
		public Dictionary<string, Dictionary<string, int>> passion_attribute_boost_list;
		public Dictionary<string, Dictionary<string, int>> cool_attribute_boost_list;
		public Dictionary<string, Dictionary<string, int>> pure_attribute_boost_list;
		public Dictionary<string, Dictionary<string, int>> passion_own_card_skill_boost_list;
		public Dictionary<string, Dictionary<string, int>> cool_own_card_skill_boost_list;
		public Dictionary<string, Dictionary<string, int>> pure_own_card_skill_boost_list;
		public Dictionary<string, Dictionary<string, int>> passion_enemy_card_skill_boost_list;
		public Dictionary<string, Dictionary<string, int>> cool_enemy_card_skill_boost_list;
		public Dictionary<string, Dictionary<string, int>> pure_enemy_card_skill_boost_list;
		public Dictionary<string, Dictionary<string, int>> winner_boost;
		public string card_skill_name;
		public string about_card_skill;
		public bool execute_card_skill;
	}

	/// <summary>Type of BattleEnemyDeckController's unused EnemyDeck field; it has no members.</summary>
	public class EnemyDeckCardDto
	{
	}
}
