using UnityEngine;
public enum ButtonType
{
    /// <summary>
    /// 不动
    /// </summary>
    NONE,   
    /// <summary>
    /// 按下
    /// </summary>
    DOWN,
    /// <summary>
    /// 长按
    /// </summary>
    HELD,
}

public enum PlayerType
{
    RED,
    BLUE,
}

public enum PropsType
{
    TRANSPORT,
    Box,
    AIR_FUN,
}
/// <summary>
/// Values index SoundManager.audioClips, so reorder both together.
/// </summary>
public enum SoundType
{
    CLICK,      //点击
    VIC,      //胜利
    LOSE,       //死亡
    DIAMOND,    //钻石
    JUMP,       //跳跃
}

/// <summary>
/// 广告SDK 类型
/// </summary>
public enum SDKType
{
    /// <summary>
    /// Only AD can show ads on Android. NORMAL also makes quitting call Application.Quit.
    /// </summary>
    NORMAL,                   //普通游戏     
    DEMO,                       // Demo
    AD,                             // 有广告
}

/// <summary>
/// Used by AdShowRequest_Unity and mapped there to ADType. Other values only log an error.
/// </summary>
public enum ADSort
{
    BANNER,
    IMAGE,
    REWARD,
    FULLSCREENVIDEO,
}

public enum ADType
{
    NORMAL_1,
    NORMAL_2,
    NATIVE_1,
    NATIVE_2,
    NATIVE_MUL,
    BANNER,
    BANNER_NATIVE,
    BANNER_TEMPLET,
    REWARD,
    FULLSCREENVIDEO,
}
