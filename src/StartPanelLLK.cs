/*
 * Plays a repeating demo on the start panel: on a 5 by 5 board, paths read from a text resource
 * are traced one by one, with a marker moving from cell to cell, lines drawn and cells tinted in
 * each path's colour. Start sizes and raises the area and loads the paths. Update launches the
 * coroutine whenever cor is null and CommonDefineLLK.isCorGoing is set. The coroutine builds the
 * board, animates it and finally tears it down, clearing cor so the next frame starts another run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using SC = StartPanelAreaLineLLK;
using UnityEngine.SceneManagement;

public class StartPanelLLK : MonoBehaviour
{
    /// <summary>
    /// Cells in row-major order; each cell's name is its index as text (row*5 + column), and
    /// several methods parse that name back.
    /// </summary>
    [HideInInspector]
    public List<Transform> sGeZiList = new List<Transform>();
    /// <summary>
    /// Each entry is one path of 1-based (row, column) points, sorted shortest first after loading.
    /// </summary>
    public List<List<Vector2>> sItemList = new List<List<Vector2>>();
    /// <summary>
    /// The same paths as cell indices, filled by the coroutine and cleared on teardown.
    /// </summary>
    [HideInInspector]
    public List<List<int>> sPlayerPathList = new List<List<int>>();
    /// <summary>
    /// Two dots per path, start then end, in sItemList order.
    /// </summary>
    public List<Image> sDianList = new List<Image>();
    [HideInInspector]
    public List<Image> sLineImageList = new List<Image>();
    List<Tween> sPointFlashTweenList = new List<Tween>();
    List<int> sPointTweenGeziIndexList = new List<int>();

    public List<Sprite> sYuanDianSpriteList = new List<Sprite>();
    public List<Sprite> sAnimalSpriteList = new List<Sprite>();

    public GameObject preImage;
    public Image preDian;
    public Transform sAreaImageHolder, SAreaLineHolder;
    public GameObject PreLine;
    public GameObject preQiu;
    public float geZiSize;
    public float sAreaSize;
    public StartPanelAreaLineLLK startPanelAreaLineVertical, startPanelAreaLineHorizontal;
    public Coroutine cor;

    public RectTransform sMoFangImgrectTra;
    public RectTransform guidePanelRectTra;
    public Transform sPlayerTra;


    void Start()
    {
        // The whole expression is integer arithmetic: on 1080 by 1920 it is (1080 - 20)/3 = 353,
        // and the holders move up by two thirds of that, about 235.3.
        sAreaSize = ((1920 * Screen.width / Screen.height) - 20) / 3;
        float areaYiDongJuLi = sAreaSize * 2f / 3f;
        sAreaImageHolder.localPosition += new Vector3(0, areaYiDongJuLi, 0);
        SAreaLineHolder.localPosition += new Vector3(0, areaYiDongJuLi, 0);
        guidePanelRectTra.localPosition += new Vector3(0, areaYiDongJuLi, 0);

        // moFangWidth is the diagonal of the square area, which fits the board when it is shown
        // turned 45 degrees.
        float moFangWidth = Mathf.Sqrt(sAreaSize * sAreaSize * 2);
        // moFangHeight keeps the background image's 2013 by 1270 ratio.
        float moFangHeight = moFangWidth * 1270 / 2013;
        sMoFangImgrectTra.sizeDelta = new Vector2(moFangWidth, moFangHeight);
        // Continuing the example: width ≈ 499.2 and height ≈ 315.0, so the centre sits at 235.3 -
        // 157.5 - 5 ≈ 72.9, half its height plus 5 below the raised area's centre.
        sMoFangImgrectTra.localPosition = new Vector3(0, areaYiDongJuLi - moFangHeight / 2f - 5f, 0);

        ReadSPanelItemList();
    }

    void Update()
    {
        StartSTipsShowAni();
    }

    public void ReadSPanelItemList()
    {
        TextAsset textAsset = Resources.Load("LLK/GameItems/1/1") as TextAsset;
        // Without the resource, sItemList stays empty and the demo shows a board with no dots or
        // paths.
        if (textAsset == null)
        {
            return;
        }
        // Rows are split on CRLF only and read as r,c,r,c pairs; an empty row or an odd count of
        // numbers throws while parsing.
        string[] rowStrings = textAsset.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (var rowString in rowStrings)
        {
            var point = new List<Vector2>();
            var axisString = rowString.Split(',');
            for (int i = 0; i < axisString.Length; i += 2)
            {
                point.Add(new Vector2(int.Parse(axisString[i]),
                    int.Parse(axisString[i + 1])));
            }
            sItemList.Add(point);
        }
        // Shortest first, so short paths play first, and dot sprites and colours follow this
        // order.
        sItemList.Sort((i, j) => { return i.Count - j.Count; });
    }

    //初始化格子
    public void CreatSAreaImage()
    {
        geZiSize = sAreaSize / 5;
        float half_geZiSize = geZiSize / 2;
        // Centre of the top-left cell: with sAreaSize 350, geZiSize is 70 and the start is (-140,
        // 140); cell i=1, j=2 lands at (0, 70) and is named 7.
        float startPosX = half_geZiSize - sAreaSize / 2;
        float startPosY = sAreaSize / 2 - half_geZiSize;
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                GameObject geZiImage = Instantiate(preImage, sAreaImageHolder);
                geZiImage.transform.localPosition = new Vector3(startPosX + j * geZiSize, startPosY - i * geZiSize, 0);
                geZiImage.GetComponent<RectTransform>().sizeDelta = new Vector2(geZiSize - 2, geZiSize - 2);
                sGeZiList.Add(geZiImage.transform);
                geZiImage.name = (i * 5 + j).ToString();
            }
        }

    }

    //展示原点
    public void ShowSGamePoint()
    {
        for (int i = 0; i < sItemList.Count; i++)
        {
            var tempPoint = sItemList[i];
            // A point (row, column) maps to (row-1)*5 + (column-1), so (2, 3) gives 7; coordinates
            // must lie from 1 to 5.
            int startIndex = (int)((tempPoint[0].x - 1) * 5 + tempPoint[0].y - 1);
            int endIndex = (int)((tempPoint[tempPoint.Count - 1].x - 1) * 5 + (tempPoint[tempPoint.Count - 1].y) - 1);
            Image startIMG = Instantiate(preDian, sGeZiList[startIndex]).GetComponent<Image>();
            startIMG.GetComponent<RectTransform>().sizeDelta = new Vector2(geZiSize * 0.6f, geZiSize * 0.6f);
            startIMG.transform.localRotation = Quaternion.Euler(0, 0, -45);
            // Sprite and colour are chosen by path index, so there must be at least as many animal
            // sprites and colours as paths.
            startIMG.sprite = sAnimalSpriteList[i];
            startIMG.gameObject.name = "Dian";
            Image endIMG = Instantiate(preDian, sGeZiList[endIndex]).GetComponent<Image>();
            endIMG.GetComponent<RectTransform>().sizeDelta = new Vector2(geZiSize * 0.6f, geZiSize * 0.6f);
            endIMG.transform.localRotation = Quaternion.Euler(0, 0, -45);
            endIMG.sprite = sAnimalSpriteList[i];
            endIMG.gameObject.name = "Dian";
            Color tempColor = GameManagerLLK.gameManagerInstace.colorList[i];
            startIMG.color = endIMG.color = tempColor;
            sDianList.Add(startIMG);
            sDianList.Add(endIMG);
        }
    }


    /// <summary>
    /// 开始线条的闪烁动画
    /// </summary>
    public void StartSTipsShowAni()
    {
        // cor blocks a second run and is reset to null only in DesroySMoFang.
        if (cor == null && CommonDefineLLK.isCorGoing)
        {
            cor = StartCoroutine(STipsShowAnimation());
        }

    }

    public void StopSTipsShowAni()
    {
        // Clearing the flag stops Update from starting the demo again after this teardown.
        CommonDefineLLK.isCorGoing = false;
        StopCoroutine(STipsShowAnimation());
        DesroySMoFang();
    }

    /// <summary>
    /// Removes the demo board: lines, dots, cells and area lines, whether or not lines exist yet.
    /// </summary>
    public void DesroySMoFang()
    {
        if (sLineImageList.Count > 0)
        {
            foreach (var lineIMG in sLineImageList)
            {
                DestroyImmediate(lineIMG.gameObject);
            }
            sLineImageList.Clear();
        }
        for (int i = 0; i < sGeZiList.Count; i++)
        {
            sGeZiList[i].GetComponent<Image>().color = new Color(0, 0, 0, 0.3f);
        }
        sPlayerPathList.Clear();
        foreach (var dian in sDianList)
        {
            Destroy(dian.gameObject);
        }
        sDianList.Clear();
        foreach (var geZi in sGeZiList)
        {
            Destroy(geZi.gameObject);
        }
        startPanelAreaLineHorizontal.SHideAreaLine();
        startPanelAreaLineVertical.SHideAreaLine();
        sGeZiList.Clear();
        sMoFangImgrectTra.gameObject.SetActive(false);
        sPlayerTra.gameObject.SetActive(false);
        // With cor null and the flag still set, the next Update starts a new run, so the demo
        // loops.
        cor = null;
    }

    /// <summary>
    /// 开始界面，TIPS的展示动画
    /// </summary>
    /// <returns></returns>
    IEnumerator STipsShowAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        sMoFangImgrectTra.gameObject.SetActive(true);
        CreatSAreaImage();
        ShowSGamePoint();
        startPanelAreaLineVertical.CreatSAreaLineVertical();
        startPanelAreaLineHorizontal.CreatSAreaLineHorizontal();
        for (int l = 0; l < sItemList.Count; l++)
        {
            List<int> path = new List<int>();
            for (int i = 0; i < sItemList[l].Count; i++)
            {
                int zuobiao = (int)((sItemList[l][i].x - 1) * 5 + sItemList[l][i].y - 1);
                path.Add(zuobiao);
            }
            sPlayerPathList.Add(path);
        }

        sPlayerTra.gameObject.SetActive(true);
        foreach (var path in sPlayerPathList)
        {
            // Steps through consecutive cell pairs; a path with one point draws nothing.
            for (int j = 0; j < path.Count - 1; j++)
            {
                // On the first segment the marker jumps to the start cell between two half-second
                // waits. The dots switch to the round sprite at j == 0 for a two-point path,
                // otherwise at j == Count - 2. For four points: j=0 jumps, j=1 only moves, and j=2
                // switches and then moves.
                if (j == 0)
                {
                    yield return new WaitForSeconds(0.5f);
                    sPlayerTra.localPosition = sGeZiList[path[j]].localPosition;
                    yield return new WaitForSeconds(0.5f);
                    if (path.Count == 2)
                    {
                        SChangeYuanDianSprite(path, 1);
                    }
                }
                else
                {
                    if (j == path.Count - 2)
                    {
                        yield return new WaitForSeconds(0.2f);
                        SChangeYuanDianSprite(path, 1);
                    }
                }
                // The move takes 0.2 s and the wait matches it, so the line and tint appear when
                // the marker arrives.
                sPlayerTra.DOLocalMove(sGeZiList[path[j + 1]].localPosition, 0.2f).SetEase(Ease.Linear);
                yield return new WaitForSeconds(0.2f);
                LineInlit(path[j], path[j + 1]);
                ColorChange(path[j], path[j + 1]);
            }
        }
        DesroySMoFang();
    }

    private void ColorChange(int i, int j)
    {
        Color tempColor = Color.white;
        // The first value FindPlayerPath returns for cell j's number is used as a cell number, and
        // that cell's first child (its dot, in a start or end cell) gives the colour; if no cell
        // matches, white is used. Both cells get it at 0.2 alpha.
        int index = CommonDefineLLK.FindPlayerPath(sPlayerPathList, int.Parse(sGeZiList[j].gameObject.name))[0];
        for (int m = 0; m < sGeZiList.Count; m++)
        {
            if (int.Parse(sGeZiList[m].gameObject.name) == index)
            {
                tempColor = sGeZiList[m].GetChild(0).GetComponent<Image>().color;
            }
        }
        sGeZiList[i].GetComponent<Image>().color = new Color(
            tempColor.r, tempColor.g, tempColor.b, 0.2f);
        sGeZiList[j].GetComponent<Image>().color = new Color(
            tempColor.r, tempColor.g, tempColor.b, 0.2f);
    }
    //两点间连线
    private void LineInlit(int i, int j)
    {
        // The line becomes the newest child of cell j, which is why the colour below goes to the
        // last child.
        GameObject lineGameObj = Instantiate(PreLine, sGeZiList[j]);
        lineGameObj.name = "Line";
        sLineImageList.Add(lineGameObj.GetComponent<Image>());
        Color tempColor = Color.white;
        int index = CommonDefineLLK.FindPlayerPath(sPlayerPathList,
            int.Parse(sGeZiList[j].gameObject.name))[0];
        for (int m = 0; m < sGeZiList.Count; m++)
        {
            if (int.Parse(sGeZiList[m].gameObject.name) == index)
            {
                tempColor = sGeZiList[m].GetChild(0).GetComponent<Image>().color;
            }
        }
        sGeZiList[j].GetChild(sGeZiList[j].childCount - 1).GetComponent<Image>().color = tempColor;

        lineGameObj.GetComponent<RectTransform>().sizeDelta = new Vector2(geZiSize, geZiSize);
        lineGameObj.transform.localPosition = Vector3.zero;
    }
    //改变原点SPRITE
    private void SChangeYuanDianSprite(List<int> pathList, int spriteIndex)
    {
        int changeGeZiIndex = pathList[0];
        // Looks up the start cell's dot and its animal index, changes it, then changes every dot
        // in another cell that has exactly the same colour, which is the path's end dot as long as
        // path colours differ.
        Image changeDianImg = CommonDefineLLK.GetTransform(sGeZiList[changeGeZiIndex], CommonDefineLLK.DianLyaer).GetComponent<Image>();
        int animalIndex = CommonDefineLLK.GetColorIndex(changeDianImg);
        SChangeSprite(spriteIndex, changeDianImg, animalIndex);
        for (int k = 0; k < sDianList.Count; k++)
        {
            if ((int.Parse(sDianList[k].transform.parent.name) != changeGeZiIndex) &&
                (changeDianImg.color == sDianList[k].color))
            {
                Image tempImg = CommonDefineLLK.GetTransform(sDianList[k].transform.parent, CommonDefineLLK.DianLyaer).GetComponent<Image>();
                SChangeSprite(spriteIndex, tempImg, animalIndex);
            }
        }
    }
    //改变SPRITE
    private void SChangeSprite(int spriteIndex, Image img, int animalIndex)
    {
        // Case 0 gives the animal sprite turned -45 degrees at 60% of a cell; case 1 gives the
        // round sprite at index 1, unrotated and filling the cell. Other values change nothing.
        switch (spriteIndex)
        {
            case 0:
                img.sprite = sAnimalSpriteList[animalIndex];
                img.transform.localRotation = Quaternion.Euler(0, 0, -45);
                img.GetComponent<RectTransform>().sizeDelta = new Vector2(geZiSize * 0.6f, geZiSize * 0.6f);
                break;
            case 1:
                img.sprite = sYuanDianSpriteList[1];
                img.transform.localRotation = Quaternion.Euler(0, 0, 0);
                img.GetComponent<RectTransform>().sizeDelta = new Vector2(geZiSize, geZiSize);
                break;
        }
    }

    public void OnStartButtonClick()
    {

        // The demo is stopped and torn down before this panel is deactivated; deactivating a
        // GameObject also halts its running coroutines.
        GameManagerLLK.gameManagerInstace.levelPanel.gameObject.SetActive(true);
        StopSTipsShowAni();
        gameObject.SetActive(false);
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
    }

    public void OnSettingButtonClick()
    {
        GameManagerLLK.gameManagerInstace.settingPanel.gameObject.SetActive(true);
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
    }

    public void OnRemoveAdClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        // Shows a notice dialog with a single confirm button and no callback.
        DialogController.ShowDialog("去除广告功能暂时仅在iOS上可用，安卓玩家敬请期待！", "", "确 定", null);
    }

    public void OnRestoreClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
    }

    public void OnFanHuiZhuYeClick()
    {
        SceneManager.LoadScene(0);
    }
}
