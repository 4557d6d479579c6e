using System;
using LANNEZO.Core;

/// <summary>
/// Registers the transfer ID and password in SessionManager.Transfer (a first registration or an ID
/// change).
/// </summary>
public class UserTransferInfoRegisterDao : AbstractVFHttpConnectLitDao<UserTransferRegisterDto>
{
    public UserTransferInfoRegisterDao(Action<UserTransferRegisterDto> callback) : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.UserTransferInfoRegister; }
    }
}

/// <summary>The reply of the transfer ID and password registrations: whether the server took them.</summary>
public class UserTransferRegisterDto
{
    public bool status { get; set; }
}
