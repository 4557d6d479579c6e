/*
 * Maps the reply of the WebCgi.TransferSetting endpoint, reached through the base HTTP dictionary
 * DAO, into a TransferDto; the constructor passes its callback on to that base.
 */
using System;
using LANNEZO.Core;

public class TransferDao : AbstractVFHttpConnectDicDao<TransferDto>
{
    private enum JsonKey
    {
        new_dlap_uid,
        transfer_id,
        new_code_dlap_uid,
        transfer_status,
    }

    public TransferDao(Action<TransferDto> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi { get { return WebCgi.TransferSetting; } }

    /// <summary>
    /// Absent keys fall back to defaults, so a missing transfer_status reads as 0 and missing ids
    /// as empty strings.
    /// </summary>
    protected override TransferDto GetResult(VFJsonDictionary result)
    {
        return new TransferDto
        {
            NewDlapUid = result.GetString(JsonKey.new_dlap_uid, string.Empty),
            TransferStatus = result.GetInt(JsonKey.transfer_status, 0),
            NewTransferId = result.GetString(JsonKey.transfer_id, string.Empty),
        };
    }
}
