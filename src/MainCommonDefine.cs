/*
 * Static helpers over PlayerPrefs for values kept between launches. They cover a launch count,
 * yes/no flags stored as the mere presence of a key, a random code made once, and youXiJiLuList, a
 * list of game ids saved as one comma-joined string. InitData loads that list and SaveYouXiJiLu
 * rewrites it. An inclusive random-int helper and an MD5 hex digest sit alongside them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainCommonDefine
{
    //****唯一变量
    public const enChannelId channelId = enChannelId.TapTap;//渠道

    public const string QiDongCiShuKey = "QiDongCiShuKey";


    public const string IsPingLunKey = "IsPingLunKey";
    public const string YouXiJiLuKey = "YouXiJiLuKey";

    public const string BannerAdKey = "BannerAdKey";

    public const string InterstitialAdKey = "InterstitialAdKey";

    //ios
    private const string BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private const string InterstitialAd = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    public const string AppId = "YOUR_APP_STORE_ID";


    public const char splitChar = ',';

    public const string md5Key = "YOUR_MD5_KEY";//md5加密匙

    public const string SuiJiMaKey = "SuiJiMaKey";

    public const string IsJiHuoKey = "IsJiHuoKey";

    public static void InitData()
    {
        ReadYouXiJiLu();
    }

    /// <summary>
    /// The first call draws a code from 100000 to 999999 and saves it; later calls return the saved
    /// string unchanged.
    /// </summary>
    public static string GetSuiJiMa()
    {
        string sjm= string.Empty;
        if (PlayerPrefs.HasKey(SuiJiMaKey))
        {
            sjm = PlayerPrefs.GetString(SuiJiMaKey);
        }
        else
        {
            sjm = RandomInt(100000, 999999).ToString();
            PlayerPrefs.SetString(SuiJiMaKey, sjm);
            PlayerPrefs.Save();
        }

        return sjm;
    }
    public static bool GetIsJiHuo()
    {
        return PlayerPrefs.HasKey(IsJiHuoKey);
    }

    public static void SaveIsJiHuo()
    {       
        PlayerPrefs.SetString(IsJiHuoKey, string.Empty);
        PlayerPrefs.Save();
    }

    public static List<int> youXiJiLuList = new List<int>();

    private static void ReadYouXiJiLu()
    {
        youXiJiLuList.Clear();

        if (!PlayerPrefs.HasKey(YouXiJiLuKey)) return;
        // Example: a stored "3,7,5" loads as [3, 7, 5]; any entry int.Parse cannot read throws
        // FormatException.
        string[] ids = PlayerPrefs.GetString(YouXiJiLuKey).Split(splitChar);
        for (int i = 0; i < ids.Length; i++)
        {
            youXiJiLuList.Add(int.Parse(ids[i]));
        }
    }

    /// <summary>
    /// Moves gameId to the end and rewrites the whole string. Example: [3, 7, 5] with 7 gives [3,
    /// 5, 7], stored as "3,5,7".
    /// </summary>
    public static void SaveYouXiJiLu(int gameId)
    {
        if (youXiJiLuList.Contains(gameId))
        {
            youXiJiLuList.Remove(gameId);
        }
        youXiJiLuList.Add(gameId);

        string text = string.Empty;
        foreach (int id in youXiJiLuList)
        {
            if (text != string.Empty)
            {
                text += splitChar;
            }
            text += id;
        }
        if (text==string.Empty)
        {
            PlayerPrefs.DeleteKey(YouXiJiLuKey);
        }
        else
        {
            PlayerPrefs.SetString(YouXiJiLuKey, text);
        }        
        PlayerPrefs.Save();
    }


    public static int GetQiDongCiShu()
    {
        if (PlayerPrefs.HasKey(QiDongCiShuKey)) return PlayerPrefs.GetInt(QiDongCiShuKey);
        return 0;
    }

    public static void AddQiDongCiShu()
    {
        PlayerPrefs.SetInt(QiDongCiShuKey, GetQiDongCiShu() + 1); ;
        PlayerPrefs.Save();
    }


    public static bool GetIsPingLun()
    {
        return PlayerPrefs.HasKey(IsPingLunKey);
    }

    public static void SetIsPingLun()
    {
        PlayerPrefs.SetString(IsPingLunKey, string.Empty);
        PlayerPrefs.Save();
    }



    public static int RandomInt(int min, int max)
    {
        // Seeding from a fresh Guid hash keeps calls made in quick succession from sharing one
        // seed. max + 1 makes max reachable, so max must stay below int.MaxValue.
        System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
        return random.Next(min, max + 1);
    }


    public static string MD5Code(string text)
    {
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] data = System.Text.Encoding.UTF8.GetBytes(text);
        byte[] md5Data = md5.ComputeHash(data);
        // Gives the digest of the UTF-8 bytes as 32 uppercase hex digits, with the dashes
        // BitConverter inserts removed.
        return System.BitConverter.ToString(md5Data).Replace("-", string.Empty);
    }








}
