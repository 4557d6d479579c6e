/// <summary>
/// The player's own transfer ID and whether a password is registered for it.
/// </summary>
public class CheckUserPasswordDto
{
    public string private_code { get; set; }
    public bool is_registed_password { get; set; }
}
