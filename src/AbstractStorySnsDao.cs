/*
 * Builds one StorySnsBuildDto from the flat rows of a story SNS select. GetResult walks the rows
 * once, in order. Has decides which column groups a row carries, the timeline and post a row names
 * are reused if already built or else made by CreateTimeline and CreatePost, and comments,
 * profiles and links are appended through their own Create methods. Every column is read through a
 * Key member whose name is the row key, with 0 or an empty string given as the fallback. The
 * constructor passes the database resource and callback unchanged to the base select DAO.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Base of the story SNS DAOs. Their queries return flat rows; GetResult groups them by the
/// columns present: a timeline per timeline id, its posts per post id in row order, each post's
/// comments, and the profile entries and friend links as lists. A post read without a timeline
/// goes to the dto's own PostList.
/// </summary>
public abstract class AbstractStorySnsDao : AbstractVFSqliteSelectDao<StorySnsBuildDto>
{
    // The column aliases of the five queries.
    private enum Key
    {
        /// <summary>
        /// Has looks a column up by key.ToString(), so each member's name must match the query's
        /// alias character for character; a renamed or misspelled member makes its column read as
        /// absent.
        /// </summary>
        m_story_sns_timeline__m_story_sns_timeline_id,
        m_story_sns_timeline__name,
        m_story_sns_timeline__birthday,
        m_story_sns_timeline__location,
        m_story_sns_timeline__profile_file_name,
        m_story_sns_timeline__profile_thumbnail_file_name,
        m_story_sns_timeline__profile_link_icon_file_name,
        m_story_sns_timeline__friend_link_icon_file_name,
        m_story_sns_timeline__base_timeline_flag,
        m_story_sns_post__m_story_sns_post_id,
        m_story_sns_post__title,
        m_story_sns_post__icon_file_name,
        m_story_sns_post__location,
        m_story_sns_post__post_date,
        m_story_sns_post__body,
        m_story_sns_post__post_image_file_name,
        m_story_sns_post__post_image_thumbnail_file_name,
        m_story_sns_post__comment_count,
        m_story_sns_post__link_m_story_sns_timeline_id,
        m_story_sns_post__m_effect_set_id,
        m_story_sns_post__trigger_type,
        m_story_sns_post__sort_number,
        m_story_sns_comment__m_story_sns_comment_id,
        m_story_sns_comment__m_story_sns_post_id,
        m_story_sns_comment__name,
        m_story_sns_comment__icon_file_name,
        m_story_sns_comment__body,
        m_story_sns_comment__comment_date,
        m_story_sns_comment__link_m_story_sns_timeline_id,
        m_story_sns_comment__m_effect_set_id,
        m_story_sns_comment__sort_number,
        m_story_sns_profile__m_story_sns_profile_id,
        m_story_sns_profile__m_story_sns_timeline_id,
        m_story_sns_profile__m_effect_set_id,
        m_story_sns_profile__profile_category_name,
        m_story_sns_profile__icon_file_name,
        m_story_sns_profile__body,
        m_story_sns_timeline_link__m_story_sns_timeline_link_id,
        m_story_sns_timeline_link__m_story_sns_timeline_id,
        m_story_sns_timeline_link__link_m_story_sns_timeline_id,
        m_story_sns_timeline_link__name,
        m_story_sns_timeline_link__icon_file_name,
        m_story_sns_timeline_link__mutual_friend_count,
        m_story_sns_timeline_link__sort_number,
    }

    protected AbstractStorySnsDao(IVFResource dbFile, Action<StorySnsBuildDto> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// Rows are grouped by first appearance. For rows (timeline 1, post 10, comment 100), (timeline
    /// 1, post 10, comment 101) and (timeline 1, post 11), the result holds timeline 1 with posts
    /// 10 and 11, and post 10 holds comments 100 and 101. An empty row list returns the new dto
    /// with nothing added.
    /// </summary>
    protected override StorySnsBuildDto GetResult(IList<VFJsonDictionary> result)
    {
        var dto = new StorySnsBuildDto();
        foreach (var row in result)
        {
            // Reset on every row, so a post attaches only to the timeline named in its own row,
            // never to one from an earlier row.
            StorySnsTimelineDto timeline = null;
            if (Has(row, Key.m_story_sns_timeline__m_story_sns_timeline_id))
            {
                var id = row.GetInt(Key.m_story_sns_timeline__m_story_sns_timeline_id, 0);
                // Lookup is a linear scan by TimelineId. When it finds a match, this row's other
                // timeline columns are ignored, so the first row seen for an id sets all of that
                // timeline's fields.
                timeline = dto.TimelineList.Find(t => t.TimelineId == id);
                if (timeline == null) dto.TimelineList.Add(timeline = CreateTimeline(row));
            }
            StorySnsPostDto post = null;
            if (Has(row, Key.m_story_sns_post__m_story_sns_post_id))
            {
                // A row with a post id but a NULL or unselected timeline id puts the post on
                // dto.PostList. The same post id under two timelines gives two separate post
                // objects.
                var posts = timeline != null ? timeline.PostList : dto.PostList;
                var id = row.GetInt(Key.m_story_sns_post__m_story_sns_post_id, 0);
                // Matched by PostId within the chosen list only; as with timelines, the first row
                // for a post fixes its fields and its place in the list.
                post = posts.Find(p => p.PostId == id);
                if (post == null) posts.Add(post = CreatePost(row));
            }
            // A comment in a row with no post is dropped. Comments, profiles and links are
            // appended once for each row that carries them, with no lookup, so a repeated row
            // repeats its entry.
            if (post != null && Has(row, Key.m_story_sns_comment__m_story_sns_comment_id)) post.CommentList.Add(CreateComment(row));
            // Profiles and links go on the dto itself whatever timeline the row names; only their
            // own TimelineId fields record the relation.
            if (Has(row, Key.m_story_sns_profile__m_story_sns_profile_id)) dto.ProfileList.Add(CreateProfile(row));
            if (Has(row, Key.m_story_sns_timeline_link__m_story_sns_timeline_link_id)) dto.TimelineLinkList.Add(CreateLink(row));
        }
        return dto;
    }

    // A column is there when the query selects it and its value is not NULL (an unmatched LEFT JOIN).
    private static bool Has(VFJsonDictionary row, Key key)
    {
        object value;
        // TryGetValue leaves the out value null for a missing key, and a NULL column also gives
        // null, so both count as absent.
        return row.TryGetValue(key.ToString(), out value) && value != null;
    }

    private static StorySnsTimelineDto CreateTimeline(VFJsonDictionary row)
    {
        // Only a base_timeline_flag of exactly 1 makes IsBaseTimeline true; 0, 2 or a missing
        // column give false.
        return new StorySnsTimelineDto
        {
            TimelineId = row.GetInt(Key.m_story_sns_timeline__m_story_sns_timeline_id, 0),
            Name = row.GetString(Key.m_story_sns_timeline__name, string.Empty),
            Birthday = row.GetString(Key.m_story_sns_timeline__birthday, string.Empty),
            Location = row.GetString(Key.m_story_sns_timeline__location, string.Empty),
            ProfileFileName = row.GetString(Key.m_story_sns_timeline__profile_file_name, string.Empty),
            ProfileThumbnailFileName = row.GetString(Key.m_story_sns_timeline__profile_thumbnail_file_name, string.Empty),
            ProfileLinkIconFileName = row.GetString(Key.m_story_sns_timeline__profile_link_icon_file_name, string.Empty),
            FriendLinkIconFileName = row.GetString(Key.m_story_sns_timeline__friend_link_icon_file_name, string.Empty),
            IsBaseTimeline = row.GetInt(Key.m_story_sns_timeline__base_timeline_flag, 0) == 1,
        };
    }

    private static StorySnsPostDto CreatePost(VFJsonDictionary row)
    {
        // Built from the first row that names this post; the int fields fall back to 0 when their
        // columns are absent.
        return new StorySnsPostDto
        {
            PostId = row.GetInt(Key.m_story_sns_post__m_story_sns_post_id, 0),
            Title = row.GetString(Key.m_story_sns_post__title, string.Empty),
            IconFileName = row.GetString(Key.m_story_sns_post__icon_file_name, string.Empty),
            Location = row.GetString(Key.m_story_sns_post__location, string.Empty),
            PostDate = row.GetString(Key.m_story_sns_post__post_date, string.Empty),
            Body = row.GetString(Key.m_story_sns_post__body, string.Empty),
            PostImageFileName = row.GetString(Key.m_story_sns_post__post_image_file_name, string.Empty),
            PostImageThumbnailFileName = row.GetString(Key.m_story_sns_post__post_image_thumbnail_file_name, string.Empty),
            CommentCount = row.GetInt(Key.m_story_sns_post__comment_count, 0),
            LinkTimelineId = row.GetInt(Key.m_story_sns_post__link_m_story_sns_timeline_id, 0),
            EffectSetId = row.GetInt(Key.m_story_sns_post__m_effect_set_id, 0),
            TriggerType = row.GetInt(Key.m_story_sns_post__trigger_type, 0),
            SortNumber = row.GetInt(Key.m_story_sns_post__sort_number, 0),
        };
    }

    private static StorySnsCommentDto CreateComment(VFJsonDictionary row)
    {
        // PostId is read from the comment's own column, not taken from the post the comment is
        // added to.
        return new StorySnsCommentDto
        {
            CommentId = row.GetInt(Key.m_story_sns_comment__m_story_sns_comment_id, 0),
            PostId = row.GetInt(Key.m_story_sns_comment__m_story_sns_post_id, 0),
            Name = row.GetString(Key.m_story_sns_comment__name, string.Empty),
            IconFileName = row.GetString(Key.m_story_sns_comment__icon_file_name, string.Empty),
            Body = row.GetString(Key.m_story_sns_comment__body, string.Empty),
            CommentDate = row.GetString(Key.m_story_sns_comment__comment_date, string.Empty),
            LinkTimelineId = row.GetInt(Key.m_story_sns_comment__link_m_story_sns_timeline_id, 0),
            EffectSetId = row.GetInt(Key.m_story_sns_comment__m_effect_set_id, 0),
            SortNumber = row.GetInt(Key.m_story_sns_comment__sort_number, 0),
        };
    }

    private static StorySnsProfileDto CreateProfile(VFJsonDictionary row)
    {
        // The timeline id comes from the profile's own column; nothing here checks it against the
        // dto's timelines.
        return new StorySnsProfileDto
        {
            ProfileId = row.GetInt(Key.m_story_sns_profile__m_story_sns_profile_id, 0),
            TimelineId = row.GetInt(Key.m_story_sns_profile__m_story_sns_timeline_id, 0),
            EffectSetId = row.GetInt(Key.m_story_sns_profile__m_effect_set_id, 0),
            ProfileCategoryName = row.GetString(Key.m_story_sns_profile__profile_category_name, string.Empty),
            IconFileName = row.GetString(Key.m_story_sns_profile__icon_file_name, string.Empty),
            Body = row.GetString(Key.m_story_sns_profile__body, string.Empty),
        };
    }

    private static StorySnsTimelineLinkDto CreateLink(VFJsonDictionary row)
    {
        // Both ends of the link stay plain ids; neither is resolved to a timeline object.
        return new StorySnsTimelineLinkDto
        {
            TimelineLinkId = row.GetInt(Key.m_story_sns_timeline_link__m_story_sns_timeline_link_id, 0),
            TimelineId = row.GetInt(Key.m_story_sns_timeline_link__m_story_sns_timeline_id, 0),
            LinkTimelineId = row.GetInt(Key.m_story_sns_timeline_link__link_m_story_sns_timeline_id, 0),
            Name = row.GetString(Key.m_story_sns_timeline_link__name, string.Empty),
            IconFileName = row.GetString(Key.m_story_sns_timeline_link__icon_file_name, string.Empty),
            MutualFriendCount = row.GetInt(Key.m_story_sns_timeline_link__mutual_friend_count, 0),
            SortNumber = row.GetInt(Key.m_story_sns_timeline_link__sort_number, 0),
        };
    }
}
