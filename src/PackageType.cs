/// <summary>
/// 礼包类型，由安卓端以数字下发
/// </summary>
public enum PackageType
{
}
