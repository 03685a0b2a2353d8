/*
 * Truck states; the missile search in SceneWin skips trucks in EJECT or DEATH.
 */
namespace CarState
{
    /// <summary>
    /// 卡车状态
    /// </summary>
    public enum STATUS
    {
        NONE,
        CREATE,
        IDLE,
        WALK,
        STOP,
        DEATH,
        EJECT
    }
}
