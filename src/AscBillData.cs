using System;

/// <summary>
/// Price is in fen, so 600 means 6.00 yuan; buyNum and coinNum are plain counts.
/// </summary>
[Serializable]
public class AscBillData
{
    // 商品ID
    public string productId;

    // 商品名称
    public string productName;

    // 商品描述
    public string productDesc;

    // 商品价格(单位: 分)
    public int price;

    // 商品数量
    public int buyNum;

    // 商品兑换的游戏币数量
    public int coinNum;

    // 服务器ID
    public string serverId;

    // 服务器名称
    public string serverName;

    // 角色ID
    public string roleId;

    // 角色名称
    public string roleName;

    // 角色等级
    public int roleLevel;

    // 计费回调url
    public string payNotifyUrl;

    // vip等级
    public string vip;

    // 透传参数
    public string extension;
}
