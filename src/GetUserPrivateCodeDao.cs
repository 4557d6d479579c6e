/*
 * Request to the CheckUserPassword CGI; the response is parsed into CheckUserPasswordDto and
 * passed to the callback.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class GetUserPrivateCodeDao : AbstractVFHttpConnectLitDao<CheckUserPasswordDto>
{
    // コンストラクタ
    public GetUserPrivateCodeDao(Action<CheckUserPasswordDto> callback) : base(callback, null)
    {
    }

    // CGIアクセス先
    protected override IVFCgi Cgi
    {
        get { return WebCgi.CheckUserPassword; }
    }
}
