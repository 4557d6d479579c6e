/*
 * Supplies the SQL and an empty parameter list for loading every non-deleted timeline with
 * base_timeline_flag = 1, together with its posts and their comments. Turning the rows into a
 * StorySnsBuildDto is left to AbstractStorySnsDao, since only Query and ParamList are overridden
 * here. The result is flat, with one row per timeline, post and comment combination.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySnsBaseTimelineDao : AbstractStorySnsDao {
    /// <summary>
    /// Empty because the query has no ? placeholders.
    /// </summary>
    private List<object> _ParamList = new List<object>();

    public StorySnsBaseTimelineDao(IVFResource dbFile, Action<StorySnsBuildDto> callback)
        : base(dbFile, callback) {
    }
    /// <summary>
    /// The ORDER BY does not include the timeline id, so if several timelines carry the flag, their
    /// rows are interleaved by post sort_number.
    /// </summary>
    protected override string Query{
        get{
            var sb = new StringBuilder();
            // r_story_sns_post links a timeline to a post. Each join is LEFT and keeps its
            // del_flag test inside ON, so deleted or missing posts and comments become NULL
            // columns and the timeline row is not removed. A post's columns repeat on every
            // comment row: a timeline with two posts, the first with three comments and the second
            // with none, yields four rows. Rows whose post columns are NULL sort first, because
            // SQLite places NULL before other values in ascending order.
            sb.Append(@"
			SELECT 
				`m_story_sns_timeline`	   .`m_story_sns_timeline_id`		 AS `m_story_sns_timeline__m_story_sns_timeline_id`, 
				`r_story_sns_post`		   .`r_story_sns_post_id`			 AS `r_story_sns_post__r_story_sns_post_id`, 
				`r_story_sns_post`		   .`m_story_sns_timeline_id`		 AS `r_story_sns_post__m_story_sns_timeline_id`, 
				`r_story_sns_post`		   .`m_story_sns_post_id`			 AS `r_story_sns_post__m_story_sns_post_id`, 
				`m_story_sns_post`		   .`m_story_sns_post_id`			 AS `m_story_sns_post__m_story_sns_post_id`, 
				`m_story_sns_post`		   .`title`							 AS `m_story_sns_post__title`, 
				`m_story_sns_post`		   .`icon_file_name`				 AS `m_story_sns_post__icon_file_name`, 
				`m_story_sns_post`		   .`location`						 AS `m_story_sns_post__location`, 
				`m_story_sns_post`		   .`post_date`						 AS `m_story_sns_post__post_date`, 
				`m_story_sns_post`		   .`body`							 AS `m_story_sns_post__body`, 
				`m_story_sns_post`		   .`post_image_file_name`			 AS `m_story_sns_post__post_image_file_name`, 
				`m_story_sns_post`		   .`post_image_thumbnail_file_name` AS `m_story_sns_post__post_image_thumbnail_file_name`, 
				`m_story_sns_post`		   .`comment_count`					 AS `m_story_sns_post__comment_count`, 
				`m_story_sns_post`		   .`link_m_story_sns_timeline_id`	 AS `m_story_sns_post__link_m_story_sns_timeline_id`,
 				`m_story_sns_post`		   .`m_effect_set_id`                AS `m_story_sns_post__m_effect_set_id`,
				`m_story_sns_post`		   .`trigger_type`					 AS `m_story_sns_post__trigger_type`,
				`m_story_sns_post`		   .`sort_number`					 AS `m_story_sns_post__sort_number`, 
				`m_story_sns_comment`	   .`m_story_sns_comment_id`		 AS `m_story_sns_comment__m_story_sns_comment_id`, 
				`m_story_sns_comment`	   .`m_story_sns_post_id`			 AS `m_story_sns_comment__m_story_sns_post_id`, 
				`m_story_sns_comment`	   .`name`							 AS `m_story_sns_comment__name`, 
				`m_story_sns_comment`	   .`icon_file_name`				 AS `m_story_sns_comment__icon_file_name`, 
				`m_story_sns_comment`	   .`body`							 AS `m_story_sns_comment__body`, 
				`m_story_sns_comment`	   .`comment_date`					 AS `m_story_sns_comment__comment_date`, 
				`m_story_sns_comment`	   .`link_m_story_sns_timeline_id`	 AS `m_story_sns_comment__link_m_story_sns_timeline_id`, 
				`m_story_sns_comment`	   .`m_effect_set_id`                AS `m_story_sns_comment__m_effect_set_id`,
				`m_story_sns_comment`	   .`sort_number`					 AS `m_story_sns_comment__sort_number` 
			FROM 
				`m_story_sns_timeline` 
			LEFT JOIN 
				`r_story_sns_post` 
				ON ( 
					`r_story_sns_post`.`m_story_sns_timeline_id` = `m_story_sns_timeline`.`m_story_sns_timeline_id` 
				AND `r_story_sns_post`.`del_flag` = 0 
				) 
			LEFT JOIN 
				`m_story_sns_post` 
				ON ( 
					`m_story_sns_post`.`m_story_sns_post_id` = `r_story_sns_post`.`m_story_sns_post_id` 
				AND `m_story_sns_post`.`del_flag` = 0 
				) 
			LEFT JOIN 
				`m_story_sns_comment` 
				ON ( 
					`m_story_sns_comment`.`m_story_sns_post_id` = `m_story_sns_post`.`m_story_sns_post_id` 
				AND `m_story_sns_comment`.`del_flag` = 0 
				) 
			WHERE 
					`m_story_sns_timeline`.`base_timeline_flag` = 1 
				AND `m_story_sns_timeline`.`del_flag` = 0 
			ORDER BY 
				`m_story_sns_post`.`sort_number` ASC, 
				`m_story_sns_comment`.`sort_number` ASC 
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
