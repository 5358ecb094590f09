/*
 * Holds the game's shared static state (current map size, level, level-button list) and the
 * helpers the panels call. It keeps saved progress in PlayerPrefs: best score, remaining tips,
 * games played, a rating flag and which levels are passed. It also turns grid indices into
 * coordinates and searches the player's connection paths held by GameManagerLLK's game panel. The
 * rest is utility code: weighted random draws, a reversible XOR-and-digits string encoding, MD5
 * hex digests and number formatting in units of 万.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Security.Cryptography;

public class CommonDefineLLK
{
    #region 静态常量定义

    /// <summary>
    /// Set back to true by the game-over home button; nothing in this class reads it.
    /// </summary>
    public static bool isCorGoing = true;

    //PlayerPrefs存储的相关键值
    public const string BestScoreKey = "BestScoreKeyLLK";
    /// <summary>
    /// The rating flag and the per-level pass entries are tested only by whether the key exists, so
    /// the value stored under them never matters.
    /// </summary>
    private const string HaoPingKey = "HaoPingKeyLLK";
    private const string GameCountKey = "GameCountKeyLLK";
    private const string PassLevelKey = "PassLevelKeyLLK";
    private const string TipsRemaindKey = "TipsRemaindKeyLLK";

    /// <summary>
    /// 当前游戏的行列数
    /// </summary>
    public static int mapCount;
    /// <summary>
    /// One-based level number within the current map: DoGameOver uses levelCount - 1 as a child
    /// index, and GetLevelNumber counts levels from 1.
    /// </summary>
    public static int levelCount;

    /// <summary>
    /// Emptied by InitGameData, which GameManagerLLK.Awake calls, so each new manager starts with
    /// an empty list.
    /// </summary>
    public static List<GameObject> levelSelectBtnGoList = new List<GameObject>();

    /// <summary>
    /// 文本文件的各项数据之间有“，”逗号分割
    /// </summary>
    private const string splitChar = ",";

    /// <summary>
    /// 游戏的基础判断
    /// </summary>
    //可玩数量
    public const int GameLevelCount = 100;
    public const int DianLyaer = 8;
    public const int XianLyaer = 9;

    #endregion


    #region 静态函数

    public static void InitGameData()
    {
        // Clears the list only; mapCount and levelCount keep their values.
        levelSelectBtnGoList.Clear();
    }

    /// <summary>
    /// 获取成绩
    /// </summary>
    /// <returns></returns>
    public static int GetBestSocre()
    {
        // A player with no saved score reads as 0, which is also the floor SaveBestScore compares
        // against.
        if (PlayerPrefs.HasKey(BestScoreKey))
        {
            return PlayerPrefs.GetInt(BestScoreKey);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 存储成绩
    /// </summary>
    /// <param name="score"></param>
    public static void SaveBestScore(int score)
    {
        //小于最高分，不做处理
        if (score <= GetBestSocre())
        {
            return;
        }
        // Only a strictly higher score is written. Because the floor is 0 when nothing is saved, a
        // zero or negative score is never stored.
        PlayerPrefs.SetInt(BestScoreKey, score);
        PlayerPrefs.Save();
    }

    public static int GetTipsRemainder()
    {
        if (PlayerPrefs.HasKey(TipsRemaindKey))
        {
            return PlayerPrefs.GetInt(TipsRemaindKey);
        }
        else
        {
            // The first read gives 5 tips before anything is saved, so the first LessTipsRemainder
            // call stores 4.
            return 5;
        }
    }

    public static void AddTipsRemainder()
    {
        // Reads the current value (or the default 5) and writes it back plus one. The result is
        // not clamped, so callers decide when a change is allowed.
        PlayerPrefs.SetInt(TipsRemaindKey, GetTipsRemainder() + 1);
        PlayerPrefs.Save();
    }

    public static void LessTipsRemainder()
    {
        PlayerPrefs.SetInt(TipsRemaindKey, GetTipsRemainder() - 1);
        PlayerPrefs.Save();
    }

    public static int GetGameCount()
    {
        if (PlayerPrefs.HasKey(GameCountKey))
        {
            return PlayerPrefs.GetInt(GameCountKey);
        }
        else
        {
            return 0;
        }
    }

    public static void SaveGameCount()
    {
        // Counts up from 0: the first call stores 1.
        PlayerPrefs.SetInt(GameCountKey, GetGameCount() + 1);
        PlayerPrefs.Save();
    }

    public static void SaveHaoPing()
    {
        // IsHaoPing checks only that the key exists, so the 0 written here is never read.
        PlayerPrefs.SetInt(HaoPingKey, 0);
        PlayerPrefs.Save();
    }

    public static bool IsHaoPing()
    {
        return PlayerPrefs.HasKey(HaoPingKey);
    }

    public static bool IsLevelPass(int mapCount,int levelCount)
    {
        // The key joins the prefix, map size and level, e.g. map 6 level 3 gives
        // "PassLevelKeyLLK6,3".
        return PlayerPrefs.HasKey(PassLevelKey + mapCount + "," + levelCount);
    }

    public static void SavePassLevel(int mapCount, int levelCount)
    {
        // An empty string is enough, since IsLevelPass tests only for the key.
        PlayerPrefs.SetString(PassLevelKey + mapCount + "," + levelCount,string.Empty);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 得到该点的坐标
    /// </summary>
    /// <param name="geZiIndex"></param>
    /// <returns></returns>
    public static Vector2 GetZuoBiao(int geZiIndex)
    {
        // Needs mapCount set and non-zero. Example: with mapCount 5, index 12 gives row 2, column
        // 2; x holds the row and y the column.
        int row = geZiIndex / mapCount;
        int column = geZiIndex % mapCount;
        return new Vector2(row, column);
    }

    /// <summary>
    /// 得到子节点里面的图片节点
    /// </summary>
    /// <returns></returns>
    public static Transform GetTransform(Transform check, int layer)
    {
        // Looks only at direct children and returns the first one whose layer matches, or null if
        // none does.
        for (int i = 0; i < check.childCount; i++)
        {
            if (check.GetChild(i).gameObject.layer == layer)
            {
                return check.GetChild(i);
            }
        }
        return null;
    }

    /// <summary>
    /// 在玩家连接路径里面查找元素
    /// </summary>
    /// <param name="geZiIndex"></param>
    /// <returns></returns>
    public static List<int> FindPlayerPath(List<List<int>> pathList, int geZiIndex)
    {
        // Returns the first path holding the index, the same list object rather than a copy, so
        // changes to it change pathList. Returns null when no path holds it.
        for (int i = 0; i < pathList.Count; i++)
        {
            for (int j = 0; j < pathList[i].Count; j++)
            {
                if (pathList[i][j] == geZiIndex)
                {
                    return pathList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 在玩家连接路径里面查找元素
    /// </summary>
    /// <param name="geZiIndex"></param>
    /// <returns></returns>
    public static int FindPlayerPathIndex(int geZiIndex)
    {
        // Same search as FindPlayerPath, but over the game panel's playerPathList, and it returns
        // the path's position. int.MinValue means no path holds the index.
        for (int i = 0; i < GameManagerLLK.gameManagerInstace.gamePanel.playerPathList.Count; i++)
        {
            for (int j = 0; j < GameManagerLLK.gameManagerInstace.gamePanel.playerPathList[i].Count; j++)
            {
                if (GameManagerLLK.gameManagerInstace.gamePanel.playerPathList[i][j] == geZiIndex)
                {
                    return i;
                }
            }
        }
        return int.MinValue;
    }

    /// <summary>
    /// 获得当前颜色的索引
    /// </summary>
    /// <param name="img"></param>
    /// <returns></returns>
    public static int GetColorIndex(Image img)
    {
        int colorIndex = int.MinValue;
        // The loop has no break, so when colours repeat the last match wins. The comparison is
        // exact Color equality, and int.MinValue is returned when nothing matches.
        for (int i = 0; i < GameManagerLLK.gameManagerInstace.colorList.Count; i++)
        {
            if (img.color == GameManagerLLK.gameManagerInstace.colorList[i])
            {
                colorIndex = i;
            }
        }
        return colorIndex;
    }

    /// <summary>
    /// 得到该地图的关卡数
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public static int GetLevelNumber(int count)
    {
        int levelNumber = 0;
        // Counts levels 1, 2, 3… under the map's resource folder and stops at the first one
        // missing. A gap therefore cuts the count short, and a missing level 1 gives 0. Every call
        // loads these resources again.
        for (int i = 1; i < int.MaxValue; i++)
        {
            if (Resources.Load("LLK/GameItems/" + count.ToString() + "/" + i) == null)
            {
                break;
            }
            else
            {
                levelNumber++;
            }
        }
        return levelNumber;
    }

    /// <summary>
    /// 屏幕坐标转画布坐标
    /// </summary>
    /// <param name="canvas">画布</param>
    /// <param name="screenPosition">屏幕坐标</param>
    /// <returns></returns>
    public static Vector3 GetCanvasPosition(Canvas canvas, Vector3 screenPosition)
    {
        Vector2 result = Vector2.one;
        // Passing null as the camera is the form Unity uses for a Screen Space Overlay canvas. The
        // Vector2 result comes back as a Vector3 with z = 0.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, screenPosition, null, out result);
        return result;
    }

    /// <summary>
    /// 获取[min,max]范围内的随机整数
    /// </summary>
    /// <returns></returns>
    public static int RandomInt(int min, int max)
    {
        // Random.Next excludes its upper bound, so max + 1 makes max itself possible. Each call
        // builds a new generator seeded from a fresh Guid's hash.
        return new System.Random(Guid.NewGuid().GetHashCode()).Next(min, max + 1);
    }

    /// <summary>
    /// 概率控制
    /// </summary>
    /// <param name="rate">概率</param>
    /// <returns></returns>
    public static bool RandomHit(float rate)
    {
        int totalBase = 1000000;
        // Draws 1…1000000 and compares against the rate scaled to the same base: a rate of 0.3
        // hits when the draw is at most 300000, 30% of the time.
        if (RandomInt(1, totalBase) <= rate * totalBase)
            return true;
        else
            return false;
    }

    public static int RandomHit(double[] rates)
    {
        int totalBase = 1000000;
        int randIndex = RandomInt(1, totalBase);

        int tempTotal = 0;
        for (int i = 0; i < rates.Length; i++)
        {
            // Walks the cumulative sums. Example: rates {0.2, 0.5} return 0 for draws up to 200000
            // and 1 for draws up to 700000.
            if (randIndex <= rates[i] * totalBase + tempTotal)
            {
                return i;
            }
            else
            {
                tempTotal += (int)(rates[i] * totalBase);
            }
        }
        // A draw beyond the total of all rates (possible when they sum below 1) also returns 0.
        return 0;
    }

    public static int RandomWeightHit(int min, int max, float weight = 1f)
    {
        long totalWeight = 0;
        for (int i = min; i <= max; i++)
        {
            // Each power is truncated to long before it is added to the total.
            totalWeight += (long)System.Math.Pow(i, weight);
        }

        double[] rates = new double[max - min + 1];
        for (int i = min; i <= max; i++)
        {
            // The weights are stored in reverse, so index k holds the weight of max - k, while the
            // caller gets min + k. Example with min 1, max 3, weight 1: the total is 6 and rates
            // are {3/6, 2/6, 1/6}, so 1 comes back half the time and 3 a sixth of the time.
            rates[max - i] = System.Math.Pow(i, weight) / totalWeight;
        }

        return RandomHit(rates) + min;
    }

    /// <summary>
    /// 字符串异或
    /// </summary>
    private static string XOR(string strSource, string key)
    {
        // The key is taken as UTF-16 bytes and the source in the platform default encoding. Key
        // bytes repeat cyclically over the source.
        byte[] arrKey = System.Text.Encoding.Unicode.GetBytes(key); // 与之的key
        byte[] arrSource = System.Text.Encoding.Default.GetBytes(strSource);// 输入string
                                                                            // 异或操作(相同的二进制)
        for (int i = 0; i < arrSource.Length; i++)
        {
            arrSource[i] = (byte)(arrSource[i] ^ arrKey[i % arrKey.Length]);
        }
        return System.Text.Encoding.Default.GetString(arrSource);// 返回异或后的输出
    }
    /// <summary> 加密数据 </summary>
    public static string EnCrypt(string strSource, string key)
    {
        string strTemp = XOR(strSource, key);
        byte[] arrSource = System.Text.Encoding.Default.GetBytes(strTemp);
        string result = string.Empty;
        //转换为字符串传到服务器
        foreach (byte c in arrSource)
        {
            // Each byte becomes exactly three decimal digits, e.g. 7 becomes "007" and 200 stays
            // "200", so DeCrypt can cut the string into fixed groups of three.
            result += string.Format("{0:D3}", c);
        }  //byte只有3位数，故用D3来补0
        return result;
    }
    /// <summary> 解密数据 </summary>
    public static string DeCrypt(string strDest, string key)
    {
        // Only strings made of whole three-digit groups can be decoded; anything else returns an
        // empty string.
        if (strDest.Length % 3 != 0)
            return string.Empty;

        int lengthSource = strDest.Length / 3;
        byte[] arrSource = new byte[lengthSource];
        for (int i = 0; i < lengthSource; i++)
        {
            // Convert.ToByte throws on a group that is not digits or is above 255.
            arrSource[i] = System.Convert.ToByte(strDest.Substring(i * 3, 3));
        }
        // Rebuilds the XOR output from the digit groups and applies XOR with the same key a second
        // time, which reverses it.
        return XOR(System.Text.Encoding.Default.GetString(arrSource), key);
    }

    public static string MD5Code(string text)
    {
        var sourceBytes = System.Text.Encoding.UTF8.GetBytes(text);
        var md5 = new MD5CryptoServiceProvider();
        var bytes = md5.ComputeHash(sourceBytes);
        // Gives the 16-byte MD5 digest of the UTF-8 text as 32 uppercase hex characters, with
        // BitConverter's dashes removed.
        return BitConverter.ToString(bytes).Replace("-", "");
    }

    /// <summary>
    /// 转换数字为字符串，1万以上转换为万表示
    /// </summary>
    /// <returns></returns>
    public static string NumberToString(long number)
    {
        string info = number.ToString();
        // Values under 10000, including negatives, stay plain. Example: 123456 becomes "12万3456"
        // and 120000 becomes "12万".
        if (number >= 10000)
        {
            int tenThousand = (int)(number / 10000);
            int other = (int)(number % 10000);

            info = tenThousand + "万";
            if (other != 0)
            {
                // The remainder is padded to four digits, so 100050 becomes "10万0050" rather than
                // "10万50".
                info += other.ToString("0000");
            }
        }
        return info;
    }

    #endregion
}
