namespace AiMotoState
{
    /// <summary>
    /// AI摩托状态
    /// </summary>
    public enum STATUS
    {
        NONE,
        READY
    }
}
