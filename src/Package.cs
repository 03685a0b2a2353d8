/// <summary>
/// 礼包在各运营商的价格
/// </summary>
public class Package
{
    public float CMPrice;
    public float CUPrice;
    public float CTPrice;
}
