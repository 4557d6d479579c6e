/*
 * Supplies the SQL and a single post id parameter for loading the non-deleted comments of one
 * post, with each row also carrying that post's columns. Mapping the rows into a StorySnsBuildDto
 * happens in AbstractStorySnsDao, since this class overrides only Query and ParamList.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySnsCommentDao : AbstractStorySnsDao {
    private List<object> _ParamList = new List<object>();
    /// <summary>
    /// postId becomes the only entry of _ParamList and binds to the one ? in the WHERE clause of
    /// Query.
    /// </summary>
    public StorySnsCommentDao(IVFResource dbFile, Action<StorySnsBuildDto> callback, int postId)
        : base(dbFile, callback) {
        _ParamList.Add(postId);
    }
    protected override string Query{
        get{
            var sb = new StringBuilder();
            // The INNER JOIN keeps the post's del_flag test in ON, so it drops every comment whose
            // post is deleted or missing: a deleted post yields zero rows even if its comments are
            // live. A post with no comments also yields zero rows, so its own columns are not
            // returned either. With three comments, the post columns repeat on each of the three
            // rows, which are ordered by comment sort_number.
            sb.Append(@"
			SELECT 
				`m_story_sns_post`	.`m_story_sns_post_id`					AS `m_story_sns_post__m_story_sns_post_id`, 
				`m_story_sns_post`	.`title`								AS `m_story_sns_post__title`, 
				`m_story_sns_post`	.`icon_file_name`						AS `m_story_sns_post__icon_file_name`, 
				`m_story_sns_post`	.`location`								AS `m_story_sns_post__location`, 
				`m_story_sns_post`	.`post_date`							AS `m_story_sns_post__post_date`, 
				`m_story_sns_post`	.`body`									AS `m_story_sns_post__body`, 
				`m_story_sns_post`	.`post_image_file_name`					AS `m_story_sns_post__post_image_file_name`, 
				`m_story_sns_post`	.`post_image_thumbnail_file_name`		AS `m_story_sns_post__post_image_thumbnail_file_name`, 
				`m_story_sns_post`	.`comment_count`						AS `m_story_sns_post__comment_count`, 
				`m_story_sns_post`	.`link_m_story_sns_timeline_id`			AS `m_story_sns_post__link_m_story_sns_timeline_id`, 
				`m_story_sns_post`	.`m_effect_set_id`						AS `m_story_sns_post__m_effect_set_id`,
				`m_story_sns_post`	.`trigger_type`							AS `m_story_sns_post__trigger_type`, 
				`m_story_sns_post`	.`sort_number`							AS `m_story_sns_post__sort_number`, 
				`m_story_sns_comment`.`m_story_sns_comment_id`		 	AS `m_story_sns_comment__m_story_sns_comment_id`, 
				`m_story_sns_comment`.`m_story_sns_post_id`					AS `m_story_sns_comment__m_story_sns_post_id`, 
				`m_story_sns_comment`.`name`								AS `m_story_sns_comment__name`, 
				`m_story_sns_comment`.`icon_file_name`						AS `m_story_sns_comment__icon_file_name`, 
				`m_story_sns_comment`.`body`								AS `m_story_sns_comment__body`, 
				`m_story_sns_comment`.`comment_date`						AS `m_story_sns_comment__comment_date`, 
				`m_story_sns_comment`.`link_m_story_sns_timeline_id`		AS `m_story_sns_comment__link_m_story_sns_timeline_id`, 
				`m_story_sns_comment`.`m_effect_set_id`						AS `m_story_sns_comment__m_effect_set_id`, 
				`m_story_sns_comment`.`sort_number`							AS `m_story_sns_comment__sort_number` 
			FROM 
				`m_story_sns_comment` 
			INNER JOIN 
				`m_story_sns_post` 
				ON ( 
						`m_story_sns_post`.`m_story_sns_post_id` = `m_story_sns_comment`.`m_story_sns_post_id` 
					AND `m_story_sns_post`.`del_flag` = 0 
				) 
			WHERE 
				`m_story_sns_comment`.`m_story_sns_post_id` = ?
			AND `m_story_sns_comment`.`del_flag` = 0
			ORDER BY 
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
