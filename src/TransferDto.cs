/// <summary>
/// The data transfer's reply: the account the device now plays and its new transfer ID.
/// </summary>
public class TransferDto
{
    public string NewDlapUid { get; set; }
    public int TransferStatus { get; set; }
    public string NewTransferId { get; set; }
}
