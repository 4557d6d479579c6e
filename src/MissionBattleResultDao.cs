using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Sends the player's picks at the end of a mission battle; the reply is the battle's result.
/// </summary>
public class MissionBattleResultDao : AbstractVFHttpConnectLitDao<MissionBattleResultDto>
{
	public MissionBattleResultDao(System.Action<MissionBattleResultDto> callback, System.Action<SolteDor.ApiErrorInfo, System.Action> errorDelegate) : base(callback, errorDelegate)
	{ }

	protected override IVFCgi Cgi
	{
		get { return WebCgi.MissionBattleResult; }
	}
}

public class MissionBattleResultDto
{
	public bool is_team_win;
	public MissionBattleResultCardDto own_leader_data;
	public MissionBattleResultCardDto enemy_leader_data;
	public List<MissionBattleResultCardDto> own_member_list;
	public List<MissionBattleResultCardDto> enemy_member_list;
}

/// <summary>A leader (still image) or a member (card, and whether it won its clash).</summary>
public class MissionBattleResultCardDto
{
	public string still_image_file_name;
	public int card_id;
	public bool evolved;
	public bool is_win;
}
