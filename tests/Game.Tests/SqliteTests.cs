/*
 * Runs the story selection and story SNS DAOs against a SQLite file built for each test.
 * CreateDatabase applies master_schema.sql and the test's inserts at the MasterDatabase path, and
 * the DAO is then given that database and a callback and executed. Results arrive through the
 * callback while RunUntil drives the loop. The inserted rows include deleted flags, out-of-order
 * sort numbers and unrelated ids, so the tests check filtering, ordering, parameter binding and
 * grouping into nested DTOs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LANNEZO.Sqlite;
using Microsoft.Data.Sqlite;
using Xunit;

// Job 17 and the story SNS DAOs: SELECTs on a database the test makes from the shipped schema.
public class SqliteTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own MasterDatabase.
    /// CreateDatabase and the DAOs both use it.
    /// </summary>
    readonly MasterDatabase Db = new MasterDatabase();

    // Creates the database from master_schema.sql and runs the given inserts.
    void CreateDatabase(string inserts)
    {
        // The file's folder may not exist yet; CreateDirectory does nothing if it already does.
        Directory.CreateDirectory(Path.GetDirectoryName(Db.PathWithExtention));
        var schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LANNEZO", "Sqlite", "master_schema.sql"));
        // Pooling=False makes the connection really close at the end of the using block, so the
        // file is not held open when the DAOs read it.
        using (var connection = new SqliteConnection("Data Source=" + Db.PathWithExtention + ";Pooling=False"))
        {
            connection.Open();
            var command = connection.CreateCommand();
            // Schema and inserts run as one command text, and ExecuteNonQuery runs every statement
            // in it.
            command.CommandText = schema + inserts;
            command.ExecuteNonQuery();
        }
    }

    [Fact]
    public void StorySelectionDaosReadInsertedRows()
    {
        StartGame();
        CreateDatabase(@"
            INSERT INTO m_story_selection VALUES (1, 'Who lied?', 'bg_room.png', 'question.swf', 0);
            INSERT INTO m_story_selection_choice VALUES (10, 1, 'Him', 'him.swf', 'se_01', 1, 0);");
        StorySelectionDto selection = null;
        IList<StorySelectionChoiceDto> choices = null;
        new StorySelectionDao(Db, dto => selection = dto).Execute();
        new StorySelectionChoiceDao(Db, list => choices = list).Execute();

        Assert.True(RunUntil(() => selection != null && choices != null));
        Assert.Equal("Who lied?", selection.Question.Message);
        // The stored 'bg_room.png' comes back as a file name without its extension, while the swf
        // name keeps its extension.
        Assert.Equal("bg_room", selection.BgFileName.FileName);
        Assert.Equal("question.swf", selection.SwfFileName);
        var choice = Assert.Single(choices);
        Assert.Equal((10, 1, "Him", "him.swf", "se_01"), (choice.StorySelectionChoiceId, choice.StorySelectionId, choice.ChoiceText.Message, choice.SwfFileName, choice.SeFileName));
    }

    [Fact]
    public void ChoiceDaoSkipsDeletedRowsAndSortsBySortNumber()
    {
        CreateDatabase(@"
            INSERT INTO m_story_selection_choice VALUES (1, 1, 'C', '', '', 3, 0);
            INSERT INTO m_story_selection_choice VALUES (2, 1, 'gone', '', '', 1, 1);
            INSERT INTO m_story_selection_choice VALUES (3, 1, 'A', '', '', 2, 0);
            INSERT INTO m_story_selection_choice VALUES (4, 2, 'B', '', '', 4, 0);");
        IList<StorySelectionChoiceDto> choices = null;
        new StorySelectionChoiceDao(Db, list => choices = list).Execute();

        Assert.True(RunUntil(() => choices != null));
        // Row 2 is deleted, and the remaining rows sort by sort_number 2, 3, 4 to ids 3, 1, 4. Row
        // 4, with selection id 2, is still returned, so the DAO does not filter by selection.
        Assert.Equal(new[] { 3, 1, 4 }, choices.Select(c => c.StorySelectionChoiceId));
    }

    [Fact]
    public void SnsDaoBindsItsIdToThePlaceholder()
    {
        CreateDatabase(@"
            INSERT INTO m_story_sns_timeline_link VALUES (1, 7, 8, 'to eight', '', 2, 1, 0);
            INSERT INTO m_story_sns_timeline_link VALUES (2, 9, 7, 'from nine', '', 0, 1, 0);");
        StorySnsBuildDto result = null;
        // The id 7 matches row 1's timeline id and also row 2's link target. Only row 1 comes
        // back, so the id is bound to the timeline column.
        new StorySnsTimelineLinkDao(Db, dto => result = dto, 7).Execute();

        Assert.True(RunUntil(() => result != null));
        var link = Assert.Single(result.TimelineLinkList);
        Assert.Equal((7, 8, "to eight", 2), (link.TimelineId, link.LinkTimelineId, link.Name, link.MutualFriendCount));
    }

    [Fact]
    public void SnsRowsAreGroupedIntoTimelinePostsAndComments()
    {
        CreateDatabase(@"
            INSERT INTO m_story_sns_timeline (m_story_sns_timeline_id, base_timeline_flag) VALUES (1, 1), (2, 1), (3, 0);
            INSERT INTO m_story_sns_post (m_story_sns_post_id, title, sort_number) VALUES (10, 'first', 1), (11, 'second', 2), (12, 'third', 3), (13, 'other', 4);
            INSERT INTO r_story_sns_post VALUES (1, 1, 11, 0), (2, 1, 10, 0), (3, 1, 12, 0), (4, 2, 13, 0), (5, 3, 13, 0);
            INSERT INTO m_story_sns_comment (m_story_sns_comment_id, m_story_sns_post_id, body, sort_number, del_flag)
                VALUES (100, 10, 'b', 2, 0), (101, 10, 'a', 1, 0), (102, 12, 'c', 1, 0), (103, 11, 'deleted', 1, 1);");
        StorySnsBuildDto result = null;
        new StorySnsBaseTimelineDao(Db, dto => result = dto).Execute();

        Assert.True(RunUntil(() => result != null));
        // Timeline 3 has base_timeline_flag 0 and is left out.
        Assert.Equal(new[] { 1, 2 }, result.TimelineList.Select(t => t.TimelineId));
        var posts = result.TimelineList[0].PostList;
        // Posts come back in sort_number order, not in the r_story_sns_post row order, which links
        // post 11 first.
        Assert.Equal(new[] { "first", "second", "third" }, posts.Select(p => p.Title));
        // Comments sort by sort_number, so comment 101 'a' comes before comment 100 'b'.
        Assert.Equal(new[] { "a", "b" }, posts[0].CommentList.Select(c => c.Body));
        // Post 11's only comment is deleted, which leaves an empty list.
        Assert.Empty(posts[1].CommentList);
        Assert.Single(posts[2].CommentList);
        // Post 13 is linked to both timeline 2 and timeline 3 but appears only under timeline 2.
        Assert.Equal("other", Assert.Single(result.TimelineList[1].PostList).Title);
    }
}
