/// <summary>
/// 运营商：移动、联通、电信
/// </summary>
public enum OperateType
{
    CM,
    CU,
    CT
}
