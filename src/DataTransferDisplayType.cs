/// <summary>
/// What the data transfer confirm popup confirms: a first registration, an ID change or a password
/// change.
/// </summary>
public enum DataTransferDisplayType
{
    REGIST,
    PRIVATE_CODE,
    PASSWORD,
}
