/*
 * Loads one story selection (its question, background and swf file name) from the non-deleted rows
 * of m_story_selection. The query takes no parameters and has no ORDER BY. CreateDto builds a DTO
 * from only the first non-null row it sees, so which selection comes back depends on the order in
 * which SQLite yields rows.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Text;

public class StorySelectionDao : AbstractVFSqliteSelectDao<StorySelectionDto> {
    /// <summary>
    /// Names match the AS aliases in Query and serve as the row keys for GetString.
    /// </summary>
    private enum Key {
        m_story_selection__m_story_selection_id,
		m_story_selection__question,
		m_story_selection__bg_file_name,
		m_story_selection__swf_file_name,
    }
    private List<object> _ParamList = new List<object>();
    public StorySelectionDao(IVFResource dbFile, System.Action<StorySelectionDto> callback)
        : base(dbFile, callback) {
    }
    protected override string Query{
        get{
			var sb = new StringBuilder();
			sb.Append(@"
			SELECT 
				`m_story_selection`.`m_story_selection_id`	AS	`m_story_selection__m_story_selection_id`, 
				`m_story_selection`.`question`				AS	`m_story_selection__question`, 
				`m_story_selection`.`bg_file_name`			AS	`m_story_selection__bg_file_name`, 
				`m_story_selection`.`swf_file_name`			AS	`m_story_selection__swf_file_name`
			FROM 
				`m_story_selection` 
			WHERE 
				`m_story_selection`.`del_flag` = 0 
			");
            return sb.ToString();
        }
    }
    protected override IList<object> ParamList{
        get{
            return _ParamList;
        }
    }
    protected override StorySelectionDto GetResult(IList<VFJsonDictionary> result) {
        var dto = this.CreateDto(result);
        return dto;
    }
    private StorySelectionDto CreateDto(IList<VFJsonDictionary> dataTable){
        // Returns on the first non-null row, and later rows are never read. If there are no rows,
        // or every row is null, the method returns null.
        foreach (var dict in dataTable) {
            if (dict == null){
                continue;
            }
            var dto = new StorySelectionDto();
            dto.Question = new VFMessage(dict.GetString(Key.m_story_selection__question, string.Empty));
            // An empty or missing background name leaves BgFileName unset instead of creating a
            // StoryTexture from an empty name.
            var bgName = dict.GetString(Key.m_story_selection__bg_file_name, string.Empty);
                if (!string.IsNullOrEmpty(bgName)) {
                dto.BgFileName = new StoryTexture(bgName);
            }
            dto.SwfFileName = dict.GetString (Key.m_story_selection__swf_file_name, string.Empty);
            return dto;
        }
        return null;
    }
}
