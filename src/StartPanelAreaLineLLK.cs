/*
 * Lays out the start panel's 5x5 demo grid from pooled line objects. Each direction gets six lines
 * spaced a fifth of the board apart, 5 units thick and 5 longer than the board, and then shown.
 * Hiding turns off every line in the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 开始界面演示棋盘（5x5）的线框
/// </summary>
public class StartPanelAreaLineLLK : MonoBehaviour
{
    public List<Transform> areaLineList = new List<Transform>();

    /// <summary>
    /// 生成竖线
    /// </summary>
    public void CreatSAreaLineVertical()
    {
        float sAreaSize = GameManagerLLK.gameManagerInstace.startPanel.sAreaSize;
        for (int i = 0; i <= 5; i++)
        {
            // With sAreaSize 500 the lines sit at -250, -150, -50, 50, 150 and 250, so the list
            // needs at least six entries.
            areaLineList[i].localPosition = new Vector3(-sAreaSize / 2 + sAreaSize / 5 * i, 0, 0);
            areaLineList[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(5, sAreaSize + 5);
            areaLineList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 生成横线
    /// </summary>
    public void CreatSAreaLineHorizontal()
    {
        float sAreaSize = GameManagerLLK.gameManagerInstace.startPanel.sAreaSize;
        for (int i = 0; i <= 5; i++)
        {
            areaLineList[i].localPosition = new Vector3(0, -sAreaSize / 2 + sAreaSize / 5 * i, 0);
            areaLineList[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(sAreaSize + 5, 5);
            areaLineList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏线框
    /// </summary>
    public void SHideAreaLine()
    {
        for (int i = 0; i < areaLineList.Count; i++)
        {
            areaLineList[i].gameObject.SetActive(false);
        }
    }
}
