/// <summary>
/// Transfer info response: a name, plus server checks of the private code and password.
/// </summary>
public class GetUserTransferInfoDto
{
    public string last_name { get; set; }
    public string first_name { get; set; }
    public bool is_valid_private_code { get; set; }
    public bool is_valid_password { get; set; }
}
