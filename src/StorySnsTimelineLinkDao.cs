/*
 * Supplies the SQL and a timeline id parameter for listing the non-deleted links from one timeline
 * to other timelines, in sort_number order. AbstractStorySnsDao maps the rows into a
 * StorySnsBuildDto, since this class overrides only Query and ParamList.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySnsTimelineLinkDao : AbstractStorySnsDao {
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// timelineId binds to the single ? that filters
    /// m_story_sns_timeline_link.m_story_sns_timeline_id, the timeline the links start from.
    /// </summary>
    public StorySnsTimelineLinkDao(IVFResource dbFile, Action<StorySnsBuildDto> callback, int timelineId)
        : base(dbFile, callback) {
        _ParamList.Add(timelineId);
    }
    protected override string Query{
        get{
            var sb = new StringBuilder();
            // Only link-table columns are selected. The timeline join is LEFT and keeps its
            // del_flag test in ON, so a link whose target timeline is deleted or missing is still
            // returned.
            sb.Append(@"
			SELECT 
			    `m_story_sns_timeline_link`.`m_story_sns_timeline_link_id` AS `m_story_sns_timeline_link__m_story_sns_timeline_link_id`, 
			    `m_story_sns_timeline_link`.`m_story_sns_timeline_id`      AS `m_story_sns_timeline_link__m_story_sns_timeline_id`, 
			    `m_story_sns_timeline_link`.`link_m_story_sns_timeline_id` AS `m_story_sns_timeline_link__link_m_story_sns_timeline_id`, 
			    `m_story_sns_timeline_link`.`name`                         AS `m_story_sns_timeline_link__name`, 
			    `m_story_sns_timeline_link`.`icon_file_name`               AS `m_story_sns_timeline_link__icon_file_name`, 
			    `m_story_sns_timeline_link`.`mutual_friend_count`          AS `m_story_sns_timeline_link__mutual_friend_count`, 
			    `m_story_sns_timeline_link`.`sort_number`                  AS `m_story_sns_timeline_link__sort_number` 
			FROM 
			    `m_story_sns_timeline_link` 
			LEFT JOIN 
			    `m_story_sns_timeline` 
			    ON ( 
			    	`m_story_sns_timeline`.`m_story_sns_timeline_id` = `m_story_sns_timeline_link`.`link_m_story_sns_timeline_id` 
			    AND `m_story_sns_timeline`.`del_flag` = 0 
			    ) 
			WHERE 
					`m_story_sns_timeline_link`.`m_story_sns_timeline_id` = ? 
			    AND `m_story_sns_timeline_link`.`del_flag` = 0 
			ORDER BY 
			    `m_story_sns_timeline_link`.`sort_number` ASC 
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
