/*
 * Exercises the static helpers of CommonDefineLLK and MainCommonDefine directly, without launching
 * a scene. Records are saved in PlayerPrefs, and NewProcess() acts as a restart that keeps those
 * saves, so values read after it show what a relaunch would load.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DefineTests : GameTest
{
    [Fact]
    public void CommonDefineRecordsAreKeptAcrossARestart()
    {
        CommonDefineLLK.SaveBestScore(50);
        CommonDefineLLK.SaveBestScore(30);
        // Tips start at 5; two uses and one gift leave 4.
        Assert.Equal(5, CommonDefineLLK.GetTipsRemainder());
        CommonDefineLLK.LessTipsRemainder();
        CommonDefineLLK.LessTipsRemainder();
        CommonDefineLLK.AddTipsRemainder();
        CommonDefineLLK.SavePassLevel(6, 2);
        CommonDefineLLK.SaveGameCount();
        CommonDefineLLK.SaveGameCount();
        CommonDefineLLK.SaveHaoPing();
        NewProcess();
        // The later, lower score of 30 did not replace the saved best.
        Assert.Equal(50, CommonDefineLLK.GetBestSocre());
        Assert.Equal(4, CommonDefineLLK.GetTipsRemainder());
        Assert.True(CommonDefineLLK.IsLevelPass(6, 2));
        Assert.False(CommonDefineLLK.IsLevelPass(6, 3));
        Assert.Equal(2, CommonDefineLLK.GetGameCount());
        Assert.True(CommonDefineLLK.IsHaoPing());
    }

    [Fact]
    public void MainCommonDefineRecordsAreKeptAcrossARestart()
    {
        Assert.Equal(0, MainCommonDefine.GetQiDongCiShu());
        Assert.False(MainCommonDefine.GetIsPingLun());
        MainCommonDefine.AddQiDongCiShu();
        MainCommonDefine.AddQiDongCiShu();
        MainCommonDefine.SetIsPingLun();
        MainCommonDefine.InitData();
        // A repeated id moves to the end instead of being stored twice, so 3,5,7,5 is saved as
        // 3,7,5.
        foreach (int id in new[] { 3, 5, 7, 5 }) MainCommonDefine.SaveYouXiJiLu(id);
        Assert.Equal("3,7,5", PlayerPrefs.GetString(MainCommonDefine.YouXiJiLuKey));
        string code = MainCommonDefine.GetSuiJiMa();
        // The code has six digits and no leading zero. It is saved, so the same code comes back
        // after the restart.
        Assert.Matches("^[1-9][0-9]{5}$", code);
        NewProcess();
        // InitData refills the list from the saved string, so it runs again after the restart.
        MainCommonDefine.InitData();
        Assert.Equal(new List<int> { 3, 7, 5 }, MainCommonDefine.youXiJiLuList);
        Assert.Equal(2, MainCommonDefine.GetQiDongCiShu());
        Assert.True(MainCommonDefine.GetIsPingLun());
        Assert.Equal(code, MainCommonDefine.GetSuiJiMa());
    }

    [Fact]
    public void EncryptionRoundTripsAndHashesAreUpperHex()
    {
        string secret = CommonDefineLLK.EnCrypt("level 42", "key");
        // Eight characters come out as 24 digits, and a string too short to decode gives an empty
        // result.
        Assert.Matches("^[0-9]{24}$", secret);
        Assert.Equal("level 42", CommonDefineLLK.DeCrypt(secret, "key"));
        Assert.Equal("", CommonDefineLLK.DeCrypt("12", "key"));
        // This is the well-known MD5 digest of abc in upper-case hex, and both classes give it.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", CommonDefineLLK.MD5Code("abc"));
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MainCommonDefine.MD5Code("abc"));
    }

    [Fact]
    public void NumberToStringUsesWanFromTenThousand()
    {
        // Values from 10000 up split into a 万 part and the rest; a zero rest is left off, so 10000
        // gives 1万.
        Assert.Equal("9999", CommonDefineLLK.NumberToString(9999));
        Assert.Equal("1万", CommonDefineLLK.NumberToString(10000));
        Assert.Equal("12万3456", CommonDefineLLK.NumberToString(123456));
    }

    [Fact]
    public void RandomHelpersStayInTheirRanges()
    {
        // Both bounds are inclusive: 300 draws from 1 to 3 hit all three values.
        var ints = Enumerable.Range(0, 300).Select(i => CommonDefineLLK.RandomInt(1, 3)).Distinct().OrderBy(i => i);
        Assert.Equal(new[] { 1, 2, 3 }, ints);
        Assert.All(Enumerable.Range(0, 100), i => Assert.InRange(MainCommonDefine.RandomInt(4, 6), 4, 6));
        Assert.False(CommonDefineLLK.RandomHit(0f));
        Assert.True(CommonDefineLLK.RandomHit(1f));
        // Weights 0, 0, 1 leave index 2 as the only possible hit.
        Assert.Equal(2, CommonDefineLLK.RandomHit(new double[] { 0, 0, 1 }));
        Assert.All(Enumerable.Range(0, 100), i => Assert.InRange(CommonDefineLLK.RandomWeightHit(2, 4), 2, 4));
    }

    [Fact]
    public void AnyLanguageEndsAtTheChineseTable()
    {
        // French has no table of its own and gets the Chinese text, and traditional Chinese uses
        // the same table.
        Application.systemLanguage = SystemLanguage.French;
        Assert.Equal("&1/&2\r\n点击停止", LocalizationManager.GetGameString(enStringEnum.JiXu));
        Application.systemLanguage = SystemLanguage.ChineseTraditional;
        Assert.Equal("开  始", LocalizationManager.GetGameString(enStringEnum.Start));
    }
}
