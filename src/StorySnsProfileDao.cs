/*
 * Supplies the SQL and a timeline id parameter for loading the non-deleted profile entries of one
 * timeline, each joined to that timeline's own details. AbstractStorySnsDao turns the rows into a
 * StorySnsBuildDto, since only Query and ParamList are overridden here.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySnsProfileDao : AbstractStorySnsDao {
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// timelineId is the sole parameter and binds to the single ? that filters m_story_sns_profile.
    /// </summary>
    public StorySnsProfileDao(IVFResource dbFile, Action<StorySnsBuildDto> callback, int timelineId)
        : base(dbFile, callback) {
        _ParamList.Add(timelineId);
    }
    protected override string Query{
        get{
            var sb = new StringBuilder();
            // The query starts from m_story_sns_profile, so a timeline with no live profile rows
            // yields no rows at all, not even its timeline columns. The timeline's del_flag test
            // sits in the ON clause of the LEFT JOIN, so profile rows of a deleted timeline still
            // come back, with NULL timeline columns. Timeline columns repeat on each profile row.
            // There is no ORDER BY, so row order is whatever SQLite returns.
            sb.Append(@"
			SELECT 
				`m_story_sns_timeline`.`m_story_sns_timeline_id`	 AS `m_story_sns_timeline__m_story_sns_timeline_id`, 
				`m_story_sns_timeline`.`name`						 AS `m_story_sns_timeline__name`, 
				`m_story_sns_timeline`.`birthday`					 AS `m_story_sns_timeline__birthday`, 
				`m_story_sns_timeline`.`location`					 AS `m_story_sns_timeline__location`, 
				`m_story_sns_timeline`.`profile_file_name`			 AS `m_story_sns_timeline__profile_file_name`, 
				`m_story_sns_timeline`.`profile_thumbnail_file_name` AS `m_story_sns_timeline__profile_thumbnail_file_name`, 
				`m_story_sns_timeline`.`profile_link_icon_file_name` AS `m_story_sns_timeline__profile_link_icon_file_name`, 
				`m_story_sns_timeline`.`friend_link_icon_file_name`	 AS `m_story_sns_timeline__friend_link_icon_file_name`, 
				`m_story_sns_timeline`.`base_timeline_flag`			 AS `m_story_sns_timeline__base_timeline_flag`, 
				`m_story_sns_profile` .`m_story_sns_profile_id`		 AS `m_story_sns_profile__m_story_sns_profile_id`, 
				`m_story_sns_profile` .`m_story_sns_timeline_id`	 AS `m_story_sns_profile__m_story_sns_timeline_id`, 
				`m_story_sns_profile` .`m_effect_set_id`	 		 AS `m_story_sns_profile__m_effect_set_id`, 
				`m_story_sns_profile` .`profile_category_name`		 AS `m_story_sns_profile__profile_category_name`, 
				`m_story_sns_profile` .`icon_file_name`				 AS `m_story_sns_profile__icon_file_name`, 
				`m_story_sns_profile` .`body`						 AS `m_story_sns_profile__body` 
			FROM 
				`m_story_sns_profile` 
			LEFT JOIN 
				`m_story_sns_timeline` 
				ON ( 
					`m_story_sns_timeline`.`m_story_sns_timeline_id` = `m_story_sns_profile`.`m_story_sns_timeline_id` 
				AND `m_story_sns_timeline`.`del_flag` = 0 
				) 
			WHERE 
					`m_story_sns_profile`.`m_story_sns_timeline_id` = ? 
				AND `m_story_sns_profile`.`del_flag` = 0 
			");
            return sb.ToString();
        }
    }
    protected override IList<object> ParamList{
        get{
            return _ParamList;
        }
    }
}
