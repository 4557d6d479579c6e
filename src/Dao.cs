/*
 * Defines one small data-access class per server endpoint, each built on one of two generic bases.
 * Most classes derive from AbstractVFHttpConnectLitDao with a DTO type, and StatusUpdateDao
 * derives from AbstractVFHttpConnectDicDao with bool. Each class only forwards a typed callback to
 * its base constructor and overrides Cgi to name one WebCgi entry; everything else is inherited.
 * Most constructors pass null as the error delegate.
 */
using LANNEZO.Core;
using SolteDor.CommandLoader;

public class TopDao : AbstractVFHttpConnectLitDao<TopDto>
{
    /// <summary>
    /// This is the only constructor here that lets the caller supply an error delegate, which
    /// defaults to null and so matches the other classes when omitted.
    /// </summary>
    public TopDao(System.Action<TopDto> callback, System.Action<SolteDor.ApiErrorInfo, System.Action> errorDelegate = null) : base(callback, errorDelegate)
    {
    }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.TopCgi;
        }
    }
}

public class TicketShopDao : AbstractVFHttpConnectLitDao<TicketShopDto>
{
    public TicketShopDao(System.Action<TicketShopDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.TicketShopList;
        }
    }
}

public class StatusUpdateDao : AbstractVFHttpConnectDicDao<bool>
{
    public StatusUpdateDao(System.Action<bool> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.StatusUpdate;
        }
    }
    /// <summary>
    /// Both indicator properties return false. They are the only overrides in this file that change
    /// anything besides Cgi and the result type.
    /// </summary>
    override protected bool IsShowIndicator
    {
        get
        {
            return false;
        }
    }
    override protected bool IsHideIndicator
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// The dictionary response becomes the bool given to the callback. A null or empty dictionary
    /// gives false, and a dictionary with even one entry gives true, whatever its values hold.
    /// </summary>
    override protected bool GetResult(VFJsonDictionary result)
    {
        return !(result == null || result.Count == 0);
    }
}

public class ReceiveBoxDao : AbstractVFHttpConnectLitDao<ReceiveBoxListDto>
{
    public ReceiveBoxDao(System.Action<ReceiveBoxListDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.ReceiveBoxList;
        }
    }
}

public class PolicyDao : AbstractVFHttpConnectLitDao<PolicyDto>
{
    public PolicyDao(System.Action<PolicyDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.Policy;
        }
    }

}

public class InitDownloadListDao : AbstractVFHttpConnectLitDao<DlcListDto>
{
    public InitDownloadListDao(System.Action<DlcListDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.DownloadList;
        }
    }
}

public class NameSettingDao : AbstractVFHttpConnectLitDao<NameSettingDto>
{
    public NameSettingDao(System.Action<NameSettingDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.NameSetting;
        }
    }
}

public class AchievementDao : AbstractVFHttpConnectLitDao<AchievementDto>
{
    public AchievementDao(System.Action<AchievementDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.Achievement;
        }
    }
}

public class StoryMapEventDao : AbstractVFHttpConnectLitDao<StoryMapEventDto>
{
    public StoryMapEventDao(System.Action<StoryMapEventDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.StoryMapEvent;
        }
    }
}

/// <summary>
/// The result type, PolicyDto, is the same as PolicyDao's, so code that handles one can handle the
/// other; only the endpoint differs.
/// </summary>
public class InitialPolicyDao : AbstractVFHttpConnectLitDao<PolicyDto>
{
    public InitialPolicyDao(System.Action<PolicyDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.InitialPolicy;
        }
    }
}
public class ChallengeListDao : AbstractVFHttpConnectLitDao<ChallengeListDto>
{
    public ChallengeListDao(System.Action<ChallengeListDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.ChallengeListCgi;
        }
    }
}

/// <summary>
/// The result type is ChallengeListDto, the same as ChallengeListDao's, so one handler can take the
/// response of either endpoint.
/// </summary>
public class ChallengeRewardReceiveDao : AbstractVFHttpConnectLitDao<ChallengeListDto>
{
    public ChallengeRewardReceiveDao(System.Action<ChallengeListDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.ChallengeRewardReceiveCgi;
        }
    }
}

public class IncentiveCampaignDao : AbstractVFHttpConnectLitDao<IncentiveCampaignListDto>
{
    public IncentiveCampaignDao(System.Action<IncentiveCampaignListDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.IncentiveCampaign;
        }
    }
}

/// <summary>
/// The response is typed as IncentiveCampaignConversionDto, not the IncentiveCampaignListDto that
/// IncentiveCampaignDao uses.
/// </summary>
public class IncentiveConversionDao : AbstractVFHttpConnectLitDao<IncentiveCampaignConversionDto>
{
    public IncentiveConversionDao(System.Action<IncentiveCampaignConversionDto> callback) : base(callback, null)
    { }

    override protected IVFCgi Cgi
    {
        get
        {
            return WebCgi.IncentiveConversionPoint;
        }
    }
}
