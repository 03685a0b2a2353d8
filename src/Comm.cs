/// <summary>
/// Holds shared game settings as static members: speed, tilt, jump, camera-shake and power-up
/// limits, player state names, gift, item and shop tables, stamina values and sound clip names. It
/// also has GetTimeString, which formats a second count as a clock string. Members marked const are
/// fixed at compile time. The arrays and plain static fields can be written at run time, and every
/// reader sees the change. SoundManger checks names against SOUND_BTN to lower the button volume,
/// and its loader looks clips up by name under Music/ in Resources.
/// </summary>
public class Comm
{


    public const int GAME_VERSION = 0; //版本控制
    public const float MAX_TIME = 0.006f;                       //时间约束
    public const float MAX_SPEED = 80.0f;                       //最大速度
    public const float MIN_SPEED = 10.0f;                       //最小速度
    public const int MAX_MOTO = 8;                              //摩托车增加最大值
    public const int Max_LANE = 4;                              //路道增加最大值
    /// <summary>
    /// MIN_ANGLE, MAX_ANGLE and ROTATE_SPEED each hold two entries, with the same value in both.
    /// Any caller can change their contents, and an index other than 0 or 1 throws.
    /// </summary>
    public static float[] MIN_ANGLE = new float[2] { 5.0f, 5.0f }; //最小倾斜指数
    public static float[] MAX_ANGLE = new float[2] { 15.0f, 15.0f }; //最大倾斜指数
    public static float[] ROTATE_SPEED = new float[2] { 0.1f, 0.1f }; //平滑带过渡系数
    public static uint DIR_MODE = 0; //方向控制
    public const int Max_GATE = 6;
    public const float TILT_SPEED = 0.3f;                    //倾斜速度
    public const float TILT_SPEED_END = 0.1f;                    //倾斜速度
    public const float MAX_TILT_ANGLE = 16.0f;               //最大可倾斜角度
    public const float MAX_JUMP_HEIGHT = 2.5f;               //最大跳跃高度
    /// <summary>
    /// The camera shake range runs from 60 to 80, and the shake angle from MIN_ROAD_DANCE 8 to
    /// MAX_ROAD_DANCE 15; in each pair the minimum stays below the maximum.
    /// </summary>
    public const int MIN_CAREMA_SIZE = 60;                       //最小照相机摇晃范围
    public const int MAX_CRREMA_SIZE = 80;                       //最大照相机摇晃范围
    public const float MAX_ROAD_DANCE = 15.0f;                   //照相机最大摇晃角度
    public const float MIN_ROAD_DANCE = 8.0f;                    //照相机最小摇晃角度
    /// <summary>
    /// Magnet and nitrogen both last up to 3.0, the speed area up to 1.0 and the shield up to 5.0.
    /// </summary>
    public const float MAX_MAGNET_TIME = 3.0f;                   //磁铁最大存活时间
    public const float MAX_NITROGEN_TIME = 3.0f;                 //氮气最大存活时间
    public const float MAX_ADDSPEED_AREA_TIME = 1.0f;            //加速区域最大有效时间
    public const float DECREASESPEED_FENCE = 5.0f;               //车辆碰撞栅栏降速
    public const float BOX_REDUCE_SPEED = 2f;                        //基础降速
    public const float ADDSPEED_BEGIN = 2.0f;                   //基础速度
    public const float MAX_SHIELD_TIME = 5.0f;                   //护盾最大存活时间
    public const float ROAD_DANCE = 3f;                   //镜头摇晃振幅
    public const float ROAD_SPEED_COUNT = 0.23f;

    public static float[] ADDSPEED_AREAORNITROGEN = new float[] { 4.0f, 4.0f }; //加速道具
    //玩家状态常量
    public const string PLAYER_STAND = "Player1_Stand";                          //站立
    public const string PLAYER_RIDE = "Player1_Ride";                            //骑行
    public const string PLAYER_LAUNCHMISSILE1 = "Player1_LaunchMissile1";        //导弹转态
    public const string PLAYER_LAUNCHMISSILE2 = "Player1_LaunchMissile2";        //导弹转态
    public const string PLAYER_DEATH = "Player1_Death";                          //死亡
    public const string PLAYER_ATTCKLEFT = "Player1_Attack_Left";                //左侧攻击
    public const string PLAYER_ATTCKRIGHT = "Player1_Attack_Right";              //右侧攻击
    public const string PLAYER_TurnLeft = "Player1_TurnLeft";
    public const string PLAYER_TurnRight = "Player1_TurnRight";


    //道具数值
    public static int[] LEVEL_WIN_GIFT_ID = new int[] { 2, 18, 18, 18, 18, 18 };      //关卡胜利礼包ID
    public static int LEVEL_LOSE_ID = 19;      //关卡失败礼包ID

	/// <summary>
	/// ITEM_ATTRIBUTE and ITEM_PRICE both hold six entries, so an index that is valid in one is
	/// valid in the other.
	/// </summary>
	public static float[] ITEM_ATTRIBUTE = new float[] { 10, 2, 3, 2, 2, 2 };      //道具属性
    public static int[] ITEM_PRICE = new int[] { 800, 1200, 1600, 2400, 1600, 3200};      //道具价格

    //金钱
    public static int[] GOLD_PRICE = new int[] { 5, 10, 20, 30 ,40};                                      // 钻石价格
    public static int[] GOLD_COUNT = new int[] { 100, 200, 400, 1000 , 2000};                                 // 钻石个数

    //体力
    public static int PHYSICL_ADD_TIME = 600;               //体力恢复时间
    public static int PHYSICL_MAX = 20;                     //体力最大值
    public const int PHYSICL_ADD = 20;                      //体力栏增加值
    public static int PHYSICL_REDUCE = 1;                  //体力扣除

    public static float MISSLEATTACKDIS = 80f;                   //导弹攻击距离

    //音效声音
	
	public static string SOUND_BG = "Game_Music_bg";                                         //背景声音
    public static string SOUND_SCENEBG = "Game_Music_Scenebg";
    /// <summary>
    /// SoundManger.m_playOneShot plays this name at volume 0.2, whatever volume the caller passes.
    /// </summary>
    public static string SOUND_BTN = "Game_Sound_Btn";                                       //按钮声音
    public static string SOUND_MOTO = "Game_Music_idle";                                     //电动车发动
    public static string SOUND_BEGIN = "Game_Music_begin";                                   //开场声音
    public static string SOUND_GOLD = "Game_Sound_gold";                                     //金币声音
    public static string SOUND_REDUCE_SPEED = "Game_Sound_Reduce_Speed";                     //降速道具声音
    public static string SOUND_DIE = "Game_Sound_die";                                       //死亡声音
    public static string SOUND_ADD_SPEED = "Game_Sound_Add_Speed";                           //加速声音
    public static string SOUND_SUCESS  = "Game_Sound_Sucess";                                //成功声音
    public static string SOUND_FAIL = "Game_Sound_Fail";                                     //失败声音
    public static string SOUND_MissileAttack = "Game_Sound_MissileAttack";                                //导弹攻击声音
    public static string Sound_MissileBlast = "Game_Sound_MissileBlast";                                //导弹爆炸声音
    public static string MUSIC_PACKAGE = "Game_Music_package";                               //宝箱出现音乐
    public static string MUSIC_PICK = "Game_Music_pick";                                     //拾取道具音乐
    public static string SOUND_COUNTDOWN = "Game_Sound_Countdown";                          //倒计时音效
    public static string MUSIC_HitBox = "Game_Music_HitBox";                               //撞宝箱音乐
    public static string MUSIC_HitBlocks = "Game_Music_HitBlocks";                           //撞障碍物音乐
    public static string SOUND_WEAPONATTACK1 = "Game_Sound_WeaponAttack1";
    public static string SOUND_WEAPONATTACK2 = "Game_Sound_WeaponAttack2";
    public static string SOUND_WEAPONATTACK3 = "Game_Sound_WeaponAttack3";
    public static string SOUND_WEAPONATTACK4 = "Game_Sound_WeaponAttack4";
    public static string SOUND_WEAPONATTACK5 = "Game_Sound_WeaponAttack5";
    public static string SOUND_WEAPONATTACK6 = "Game_Sound_WeaponAttack6";

    public static string SOUND_AddHP = "Game_Sound_AddHP";//补充血量
    public static string SOUND_UnderAttacked = "Game_Sound_UnderAttacked";//遭到攻击

    /// <summary>
    /// Builds a string of minutes, seconds and a two-digit fraction; for 125 it returns "02:05.00".
    /// </summary>
    public static string GetTimeString(int second)
    {
        string str = string.Empty;

        // Splits the value into minutes and seconds. For 125 this gives 02 and 05.
        int value = second / 60;

        // Values under 10 get a leading zero. Larger minute counts are not cut short, so 6000
        // gives "100:".
        if (value < 10)
        {
            str += "0" + value + ":";
        }
        else
        {
            str += value + ":";
        }

        value = second % 60;
        if (value < 10)
        {
            str += "0" + value;
        }
        else
        {
            str += value;
        }

        // F2 turns 125 into "125.00", and its last three characters, ".00", are appended. The
        // input is an int, so the fraction is always zero, and the decimal separator follows the
        // current culture.
        string miro = second.ToString("F2");
        str += miro.Substring(miro.Length - 3, 3);

        return str;
    }
}
