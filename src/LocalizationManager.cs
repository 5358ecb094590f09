/*
 * Supplies UI text by language from a lazily built singleton. The constructor fills one Chinese
 * table and registers that same dictionary under Chinese, ChineseSimplified and
 * ChineseTraditional. GetGameString picks the device language and falls back to English when the
 * language or the key is absent. It then falls back to Chinese when no English table exists. Some
 * strings carry & markers and rich-text color tags that this class returns unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    private static LocalizationManager localizationManagerInsta;

    /// <summary>
    /// Private, so the only instance is the one GetGameString creates on first use.
    /// </summary>
    private LocalizationManager()
    {
        Dictionary<enStringEnum, string> zh = new Dictionary<enStringEnum, string>();
        zh.Add(enStringEnum.GameName, "<color=#de10c8>六</color> <color=#f5b805>色</color> <color=#039340>谜</color> <color=#2a1771>盘</color>");
        zh.Add(enStringEnum.CurrentCanSelectGuanQia, "当前可选择第&关及以前的关卡");
        zh.Add(enStringEnum.CurrentGuanQia, "第&关");
        zh.Add(enStringEnum.MubiaoTupian, "目标图形");
        zh.Add(enStringEnum.GongxiGuoGuan, "恭喜过关");
        zh.Add(enStringEnum.YongShi, "用时:");
        zh.Add(enStringEnum.XiayiQuan, "下一关");
        zh.Add(enStringEnum.FanHui, "返 回");
        zh.Add(enStringEnum.ChongxinTiaozhan, "重新挑战");
        zh.Add(enStringEnum.ChongZhiJinDu, "重置进度");
        zh.Add(enStringEnum.TiShi, "提示");
        zh.Add(enStringEnum.HuoQuTiShiHint, "完整观看一段15-30秒赞助商广告可获得本关提示，是否确认获取提示？");
        zh.Add(enStringEnum.OK, "确  定");
        zh.Add(enStringEnum.Cancel, "取  消");
        zh.Add(enStringEnum.WeiWanZhengGuangGao, "未完整观看赞助商广告，无法开启提示");
        zh.Add(enStringEnum.NotHaveAd, "无视频资源，请确手机保网络正常");

        zh.Add(enStringEnum.WanFa, "玩法");
        zh.Add(enStringEnum.WanFaShuoMing, "玩法说明");
        zh.Add(enStringEnum.Zhong, "");
        zh.Add(enStringEnum.DianJiHou, "点击后");
        zh.Add(enStringEnum.WoDongLe, "我懂了");
        zh.Add(enStringEnum.GeZi, "点击格子");
        zh.Add(enStringEnum.QieHuanCen, "点击可切换层");
        zh.Add(enStringEnum.HintAD, "苦逼的程序员非常感谢您的支持，点击开始按钮即可开始关卡提示。");
        zh.Add(enStringEnum.Start, "开  始");
        zh.Add(enStringEnum.YiCen, "第&层");
        zh.Add(enStringEnum.JiXu, "&1/&2\r\n点击停止");
        // All three keys point at the one dictionary, so an edit made through any of them shows
        // through all.
        gameStrings.Add(SystemLanguage.Chinese, zh);
        gameStrings.Add(SystemLanguage.ChineseSimplified, zh);
        gameStrings.Add(SystemLanguage.ChineseTraditional, zh);
    }

    /// <summary>
    /// 游戏中显示的文字
    /// </summary>
    public Dictionary<SystemLanguage, Dictionary<enStringEnum, string>> gameStrings = new Dictionary<SystemLanguage, Dictionary<enStringEnum, string>>();

    public static string GetGameString(enStringEnum stringEnum)
    {
        if (localizationManagerInsta == null)
        {
            localizationManagerInsta = new LocalizationManager();
        }

        SystemLanguage systemLanguage = Application.systemLanguage;
        // Example: on a Japanese device the language is missing, so English is tried. The
        // constructor adds no English table, so the check below switches to Chinese and the zh
        // entry is returned.
        if (!localizationManagerInsta.gameStrings.ContainsKey(systemLanguage) || !localizationManagerInsta.gameStrings[systemLanguage].ContainsKey(stringEnum))
        {
            systemLanguage = SystemLanguage.English;
        }
        if (!localizationManagerInsta.gameStrings.ContainsKey(systemLanguage))
        {
            systemLanguage = SystemLanguage.Chinese;
        }

        // A key absent from the Chinese table ends in KeyNotFoundException here.
        return localizationManagerInsta.gameStrings[systemLanguage][stringEnum];
    }


}
