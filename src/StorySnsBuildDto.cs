/*
 * Plain data holders for the story SNS pages, with no behaviour of their own. StorySnsBuildDto
 * gathers four flat lists, a timeline owns its posts and a post owns its comments, so data nests
 * from the build object to the timeline, then the post, then the comment. Profiles and friend
 * links are not nested: they point at a timeline only through an int TimelineId. Posts, comments
 * and links carry further int ids, so any matching by id is up to the code that reads these lists.
 */
using System.Collections.Generic;

/// <summary>
/// What the story SNS DAOs read: timelines with their posts and the posts' comments, posts read
/// without a timeline (StorySnsCommentDao), profile entries and friend links.
/// </summary>
public class StorySnsBuildDto
{
    /// <summary>
    /// Get-only and created with the object, so each list is never null, starts empty and is filled
    /// in place, never replaced.
    /// </summary>
    public List<StorySnsTimelineDto> TimelineList { get; } = new List<StorySnsTimelineDto>();
    public List<StorySnsPostDto> PostList { get; } = new List<StorySnsPostDto>();
    public List<StorySnsProfileDto> ProfileList { get; } = new List<StorySnsProfileDto>();
    public List<StorySnsTimelineLinkDto> TimelineLinkList { get; } = new List<StorySnsTimelineLinkDto>();
}

public class StorySnsTimelineDto
{
    public int TimelineId { get; set; }
    public string Name { get; set; }
    public string Birthday { get; set; }
    public string Location { get; set; }
    public string ProfileFileName { get; set; }
    public string ProfileThumbnailFileName { get; set; }
    public string ProfileLinkIconFileName { get; set; }
    public string FriendLinkIconFileName { get; set; }
    public bool IsBaseTimeline { get; set; }
    /// <summary>
    /// Separate from StorySnsBuildDto.PostList and get-only in the same way, so it starts empty for
    /// every timeline.
    /// </summary>
    public List<StorySnsPostDto> PostList { get; } = new List<StorySnsPostDto>();
}

public class StorySnsPostDto
{
    public int PostId { get; set; }
    public string Title { get; set; }
    public string IconFileName { get; set; }
    public string Location { get; set; }
    public string PostDate { get; set; }
    public string Body { get; set; }
    public string PostImageFileName { get; set; }
    public string PostImageThumbnailFileName { get; set; }
    /// <summary>
    /// Stored on its own; nothing here keeps it equal to CommentList.Count.
    /// </summary>
    public int CommentCount { get; set; }
    public int LinkTimelineId { get; set; }
    public int EffectSetId { get; set; }
    public int TriggerType { get; set; }
    /// <summary>
    /// Nothing in these classes sorts by SortNumber, so a reader that needs the order must sort.
    /// </summary>
    public int SortNumber { get; set; }
    public List<StorySnsCommentDto> CommentList { get; } = new List<StorySnsCommentDto>();
}

public class StorySnsCommentDto
{
    public int CommentId { get; set; }
    public int PostId { get; set; }
    public string Name { get; set; }
    public string IconFileName { get; set; }
    public string Body { get; set; }
    public string CommentDate { get; set; }
    public int LinkTimelineId { get; set; }
    public int EffectSetId { get; set; }
    public int SortNumber { get; set; }
}

public class StorySnsProfileDto
{
    public int ProfileId { get; set; }
    public int TimelineId { get; set; }
    public int EffectSetId { get; set; }
    public string ProfileCategoryName { get; set; }
    public string IconFileName { get; set; }
    public string Body { get; set; }
}

public class StorySnsTimelineLinkDto
{
    public int TimelineLinkId { get; set; }
    public int TimelineId { get; set; }
    public int LinkTimelineId { get; set; }
    public string Name { get; set; }
    public string IconFileName { get; set; }
    public int MutualFriendCount { get; set; }
    public int SortNumber { get; set; }
}
