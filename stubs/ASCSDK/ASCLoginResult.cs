// Stand-in for the ASC SDK's ASCLoginResult: the answer to a login.
public class ASCLoginResult
{
    public bool isSuc;
    public bool isSwitchAccount;
}
