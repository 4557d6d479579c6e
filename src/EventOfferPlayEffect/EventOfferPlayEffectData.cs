/*
 * Plain data holders for one effect run: the heroine, the taking-part decks with their members,
 * the enemy hurdle values and the result flag. The controller reads base_param,
 * card_skill_up_param, card_skill_down_param and execute_skill for its point math, card_id and
 * evolved for images, and skill_name and about_skill for the cut-in. Starting progress is
 * initial_hurdle_point minus hurdle_point.
 */
using System.Collections.Generic;

namespace EventOfferPlayEffect {
	/// <summary>
	/// 演出に必要なデータ
	/// </summary>
	public class EventOfferPlayEffectData {
		// 約束と、最後の少女のポスト情報以外含む
		public EventBattleEffectHeroineData heroine_data;
		// 参加デッキデータ
		public List<EventBattleEffectDeckData> deck_list;
		// 敵情報
		public EventBattleEffectEnemyData enemy_data;

		// 結果、成功かどうか
		public bool success_flag;
	}

	// 以下クラス定義

	public class EventBattleEffectHeroineData {
		public string heroine_name;
		public string icon_image_file_name;
		public string still_image_file_name;
		public int total_param;
		public string first_post_date;
		public string first_post_message;
		public string first_post_image_file_name;
		public string last_post_date;
		public string last_post_message;
		public string last_post_image_file_name;
	}

	public class EventBattleEffectDeckData {
		public int deck_type;
		public List<EventBattleEffectMemberData> member_list;
	}

	public class EventBattleEffectMemberData {
		public int card_id;
		public bool evolved;
		public string card_name;
		public int base_param;
		public int card_skill_up_param;
		public int card_skill_down_param;
		public string skill_name;
		public string about_skill;
		public bool execute_skill;
		public string post_date;
		public string post_message;
	}

	public class EventBattleEffectEnemyData {
		public int hurdle_point;
		public int initial_hurdle_point;
	}
}
