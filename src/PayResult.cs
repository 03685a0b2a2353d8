/// <summary>
/// 支付结果，对应安卓回调 OnPayFinish 的 "0"、"1"、"2"
/// </summary>
public enum PayResult
{
    Success,
    Failed,
    Cancel
}
