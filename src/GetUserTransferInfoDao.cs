/*
 * Request to the GetUserTransferInfo CGI; the transfer button's callback reads the two validity
 * flags from the result.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class GetUserTransferInfoDao : AbstractVFHttpConnectLitDao<GetUserTransferInfoDto>
{
    // コンストラクタ
    public GetUserTransferInfoDao(Action<GetUserTransferInfoDto> callback) : base(callback, null)
    {
    }

    // CGIアクセス先
    protected override IVFCgi Cgi
    {
        get { return WebCgi.GetUserTransferInfo; }
    }
}
