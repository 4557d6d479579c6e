using System;
using LANNEZO.Core;

/// <summary>
/// The server's check of a new transfer ID (is it free) and of the current password, sent by the
/// register, ID change and password change forms with the values they put in SessionManager.Transfer.
/// Its reply has the same fields as the restore check's.
/// </summary>
public class CheckUserTransferInfoDao : AbstractVFHttpConnectLitDao<GetUserTransferInfoDto>
{
    public CheckUserTransferInfoDao(Action<GetUserTransferInfoDto> callback) : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.CheckUserTransferInfo; }
    }
}
