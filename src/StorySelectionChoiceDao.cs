/*
 * Reads every non-deleted story selection choice from SQLite, ordered by sort_number, and turns
 * each row into a StorySelectionChoiceDto. The base class consumes Query and the empty ParamList.
 * GetResult then hands the returned rows to CreateChoiceDto, which reads each column by its AS
 * alias through the Key enum.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Text;

public class StorySelectionChoiceDao : AbstractVFSqliteSelectDao<IList<StorySelectionChoiceDto>> {
    /// <summary>
    /// Member names are spelled exactly like the AS aliases in Query and are passed to GetInt and
    /// GetString as row keys, so renaming an alias means renaming the matching member too.
    /// </summary>
    private enum Key {
        m_story_selection_choice__m_story_selection_choice_id,
        m_story_selection_choice__m_story_selection_id,
		m_story_selection_choice__answer,
		m_story_selection_choice__swf_file_name,
		m_story_selection_choice__se_file_name,
    }
    /// <summary>
    /// Stays empty because the query has no ? placeholders.
    /// </summary>
    private List<object> _ParamList = new List<object>();
    public StorySelectionChoiceDao(IVFResource dbFile, System.Action<IList<StorySelectionChoiceDto>> callback)
        : base(dbFile, callback) {
    }
    protected override string Query{
        get{
			var sb = new StringBuilder();
			sb.Append(@"
			SELECT 
				`m_story_selection_choice`.`m_story_selection_choice_id`	AS	`m_story_selection_choice__m_story_selection_choice_id`, 
				`m_story_selection_choice`.`m_story_selection_id`			AS	`m_story_selection_choice__m_story_selection_id`, 
				`m_story_selection_choice`.`answer`							AS	`m_story_selection_choice__answer`, 
				`m_story_selection_choice`.`swf_file_name`					AS	`m_story_selection_choice__swf_file_name`,
				`m_story_selection_choice`.`se_file_name`					AS	`m_story_selection_choice__se_file_name`
			FROM 
				`m_story_selection_choice` 
			WHERE 
				`m_story_selection_choice`.`del_flag` = 0 
			ORDER BY 
				`m_story_selection_choice`.`sort_number` ASC 
			");
            return sb.ToString();
        }
    }
    protected override IList<object> ParamList{
        get{
            return _ParamList;
        }
    }
    protected override IList<StorySelectionChoiceDto> GetResult(IList<VFJsonDictionary> result) {
        var list = new List<StorySelectionChoiceDto>();
        list.AddRange(this.CreateChoiceDto(result));
        return list;
    }
    private IList<StorySelectionChoiceDto> CreateChoiceDto(IList<VFJsonDictionary> dataTable){
        IList<StorySelectionChoiceDto>  list = new List<StorySelectionChoiceDto>();

        foreach (var dict in dataTable) {
            // Null rows are skipped and produce no DTO, so the list can be shorter than the row
            // count. No rows at all gives an empty list, not null.
            if (dict == null){
                continue;
            }
            var dto = new StorySelectionChoiceDto();
            // Missing values fall back to the defaults passed as second argument: 0 for ids, an
            // empty string for text.
            dto.StorySelectionChoiceId = dict.GetInt(Key.m_story_selection_choice__m_story_selection_choice_id, 0);
            dto.StorySelectionId = dict.GetInt(Key.m_story_selection_choice__m_story_selection_id, 0);
			// Only the answer text is wrapped in a VFMessage; the swf and se file names stay plain
			// strings.
			dto.ChoiceText = new VFMessage(dict.GetString(Key.m_story_selection_choice__answer, string.Empty));
            dto.SwfFileName = dict.GetString (Key.m_story_selection_choice__swf_file_name, string.Empty);
            dto.SeFileName = dict.GetString (Key.m_story_selection_choice__se_file_name, string.Empty);
            list.Add(dto);
        }
        return list;
    }
}
