/// <summary>
/// 广告SDK类型
/// </summary>
public enum enSDKType
{
    /// <summary>
    /// CSJ is 0, the value an unset enSDKType field holds.
    /// </summary>
    CSJ,
    admob
}

/// <summary>
/// 广告类型
/// </summary>
public enum enAdType
{
    /// <summary>
    /// Values run from Banner as 0 to FullScreenAd as 3.
    /// </summary>
    Banner,
    Interstitial,
    Rewarded,
    FullScreenAd
}

/// <summary>
/// 广告回调
/// </summary>
public delegate void AdCallBack();

/// <summary>
/// 渠道
/// </summary>
public enum enChannelId
{
    TapTap
}

/// <summary>
/// 游戏中显示的文字
/// </summary>
public enum enStringEnum
{
    /// <summary>
    /// Implicit values run from 0 here to 26 at JiXu; inserting a member before the end renumbers
    /// every later one.
    /// </summary>
    GameName,
    CurrentCanSelectGuanQia,
    CurrentGuanQia,
    MubiaoTupian,
    GongxiGuoGuan,
    YongShi,
    XiayiQuan,
    FanHui,
    ChongxinTiaozhan,
    ChongZhiJinDu,
    TiShi,
    HuoQuTiShiHint,
    OK,
    Cancel,
    WeiWanZhengGuangGao,
    NotHaveAd,
    WanFa,
    WanFaShuoMing,
    Zhong,
    DianJiHou,
    WoDongLe,
    GeZi,
    QieHuanCen,
    HintAD,
    Start,
    YiCen,
    JiXu
}
