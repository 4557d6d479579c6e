using System.Collections.Generic;

// Replies of the requests in Dao.cs whose fields no screen in the project reads.

public class TopDto
{
}

public class TicketShopDto
{
}

public class ReceiveBoxListDto
{
}

public class PolicyDto
{
}

public class NameSettingDto
{
}

public class AchievementDto
{
}

public class ChallengeListDto
{
}

public class IncentiveCampaignListDto
{
}

public class IncentiveCampaignConversionDto
{
}

public class TicketUseDto
{
}

namespace SolteDor.CommandLoader
{
    public class DlcListDto
    {
    }
}
