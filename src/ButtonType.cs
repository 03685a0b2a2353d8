/// <summary>
/// 按钮类型，由安卓端以数字下发
/// </summary>
public enum ButtonType
{
}
