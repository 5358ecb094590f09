/*
 * Places and shows the grid lines of the square play area for an n-by-n level, and hides them
 * between levels; GameManagerLLK holds one instance for vertical and one for horizontal lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAreaLineLLK : MonoBehaviour
{

    public List<Transform> areaLineList = new List<Transform>();

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 生成游戏区域的线框
    /// </summary>
    /// <param name="level">关卡几行几列</param>
    public void CreatGameAreaLine(int level)
    {
        // For level n, n + 1 lines are spread evenly across areaSize from its negative half.
        // Example: areaSize 900 and level 5 give a gap of 180 and lines at y = -450, -270, … 450.
        // areaLineList must hold at least level + 1 entries.
        float areaGap = GameManagerLLK.gameManagerInstace.areaSize / level;
        float areaOrgin = -GameManagerLLK.gameManagerInstace.areaSize / 2;
        for (int i = 0; i <= level; i++)
        {
            areaLineList[i].localPosition = new Vector3(0, areaOrgin + areaGap * i, 0);
            // Each line is 5 units thick and 5 units longer than the area, so the lines meet at
            // the corners.
            areaLineList[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GameManagerLLK.gameManagerInstace.areaSize + 5, 5);
            areaLineList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏游戏区域的区域框
    /// </summary>
    public void HideGameAreaLine()
    {
        // Hides every line in the list, not only those the last level used, so a smaller grid
        // leaves no lines from a larger one.
        for (int i = 0; i < areaLineList.Count; i++)
        {
            areaLineList[i].gameObject.SetActive(false);
        }
    }

}
