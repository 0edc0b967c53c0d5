// Stand-in for the ASC SDK's ASCPayParams: what a payment asks the publisher's billing for.
public class ASCPayParams
{
    public string productId;
    public string productName;
    public string productDesc;
    public int price;
    public int buyNum;
    public int coinNum;
    public string serverId;
    public string serverName;
    public string roleId;
    public string roleName;
    public int roleLevel;
    public string payNotifyUrl;
    public string vip;
}
