using System;
using LANNEZO.Core;

/// <summary>Registers the new transfer password in SessionManager.Transfer for the ID there.</summary>
public class UserTransferPasswordRegisterDao : AbstractVFHttpConnectLitDao<UserTransferRegisterDto>
{
    public UserTransferPasswordRegisterDao(Action<UserTransferRegisterDto> callback) : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.UserTransferPasswordRegister; }
    }
}
