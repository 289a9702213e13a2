/// <summary>
/// VIP信息: 与充值信息同样的 id, 标题, 图标, 价格(单位分)
/// </summary>
public class VIPInfoData : ChargeInfoData
{
}
