/*
 * Runs one board of a path-connecting grid puzzle. It builds a square grid of cells named by their
 * index, places pairs of same-coloured dots read from a level text file, and lets the player drag
 * a path from each dot to its partner. The pointer handlers GeZiTouchDown, GeZiTouchEnter and
 * GeZiTouchUp only edit playerPathList, which holds lists of cell indices, and RefreshGeZi then
 * rebuilds every line image and cell tint from those lists. ShowGamePoint indexes both geZiList
 * and gameItemList, so CreatGameAreaImage and ReadGameItemList must fill them first. The level is
 * passed when the count of cells holding a line reaches the cell count minus the number of dot
 * pairs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePanelLLK : MonoBehaviour
{
    //内容
    [HideInInspector]
    public List<Transform> geZiList = new List<Transform>();                //格子列表
    /// <summary>
    /// Solution paths from the level file, each a list of 1-based (row, column) points, sorted
    /// shortest first. The first and last points of path i are where dot pair i is placed.
    /// </summary>
    public List<List<Vector2>> gameItemList = new List<List<Vector2>>();    //题目列表
    /// <summary>
    /// Dots are added two at a time, so entries 2i and 2i+1 are the two ends of pair i and share a
    /// colour.
    /// </summary>
    public List<Image> yuanDianList = new List<Image>();                    //圆点列表
    [HideInInspector]
    public List<List<int>> playerPathList = new List<List<int>>();          //玩家连线集合
    [HideInInspector]
    public List<Image> lineImageList = new List<Image>();                   //玩家连线图片
    [HideInInspector]
    public int currentPointIndex = int.MinValue;    //当前格子
    //圆点内容
    public Text levelText;
    public Text MapText;
    /// <summary>
    /// Index in yuanDianList of the dot the current path starts from. GeZiTouchDown sets it and
    /// OtherYuanDianIndex reads it.
    /// </summary>
    public int yuanDianIndex;       //圆点索引
    //预制体
    public GameObject preareaImage;     //游戏区域预制体
    public Image preDian;          //圆点预制体
    public Image preStartPointSignImg;  //起点标志预制体
    public Transform areaImageHolder;   //游戏区域父集
    public Transform areaLineHolder;    //游戏区域的连线父集
    public GameObject player;           //玩家点击位置指示器
    public GameObject PreLine;          //玩家连线预制体
    public GameObject preQiu;           //成功拼接动画预制体
    //预制体参数
    public float imageSize;     //格子大小
    //圆点动画
    [HideInInspector]
    public List<Tween> pointFlashTweenList = new List<Tween>();
    /// <summary>
    /// Parallel to pointFlashTweenList: tween i loops the end line in the cell stored at entry i.
    /// </summary>
    [HideInInspector]
    public List<int> pointTweenGeziIndexList = new List<int>();
    //胜利判定
    public bool isTouching = false;         //是否在触摸
    /// <summary>
    /// Count of cells holding a line, recomputed from zero by each GamePassCheck.
    /// </summary>
    public int geziFillIndex = 0;           //格子填充索引
    [HideInInspector]
    public Transform touchTr = null;        //点击的格子
    //提示机制
    int tipsButtonClickCount = 0;       //提示按钮点击计数
    /// <summary>
    /// Running hint coroutine, null when none. TipsAnimation clears it when done, and
    /// tipsButtonClickCount rises once per finished hint, so hint n (counting from zero) draws
    /// solution paths 0 through n.
    /// </summary>
    Coroutine tipsAnimationCor = null;  //提示按钮执行动画的携程
    //按钮
    public GameObject adsButton;                //广告按钮
    public Text tipsRemainderText;
    public RectTransform moFangImageTra;                                    //模仿的对象
    public List<Sprite> yuanDianSpriteList = new List<Sprite>();            //小动物图片
    public List<Sprite> animalSpriteList = new List<Sprite>();              //小动物图片
    [HideInInspector]
    public int colorIndex = 0;
    // Start is called before the first frame update
    void Start()
    {
        // The cell holder and the line holder are both shifted up by the same amount once, when
        // the panel starts.
        areaImageHolder.localPosition += new Vector3(0, GameManagerLLK.gameManagerInstace.areaYiDongJuLi, 0);
        areaLineHolder.localPosition += new Vector3(0, GameManagerLLK.gameManagerInstace.areaYiDongJuLi, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //重置数据
    public void DataClear()
    {
        // Returns the panel to an empty board: drops the touch state, then destroys every line,
        // dot and cell object before clearing the lists that referenced them.
        touchTr = null;
        isTouching = false;
        player.SetActive(false);
        //清空连线
        foreach (Image lineImg in lineImageList)
        {
            Destroy(lineImg.gameObject);
        }
        lineImageList.Clear();
        //清空圆点
        foreach (Image dian in yuanDianList)
        {
            Destroy(dian.gameObject);
        }
        yuanDianList.Clear();
        //清空格子
        foreach (Transform geZi in geZiList)
        {
            Destroy(geZi.gameObject);
        }
        geZiList.Clear();
        //清空玩家连线
        playerPathList.Clear();
        //清空题目
        gameItemList.Clear();
        // Resetting the hint counter makes the next hint replay only the shortest solution path
        // again; a hint still drawing on the old board is stopped.
        tipsButtonClickCount = 0;
        if (tipsAnimationCor != null)
        {
            StopCoroutine(tipsAnimationCor);
            tipsAnimationCor = null;
        }
    }

    //游戏胜利检测
    public void GamePassCheck()
    {
        // PreLineSizeInlit puts a line named "Line" as child 0 of the later cell of each segment,
        // so a path's start cell never gets one. A full board therefore has one line per cell
        // except the start of each pair: 25 cells with 4 pairs (8 dots) pass at 21 lines.
        geziFillIndex = 0;
        for (int i = 0; i < geZiList.Count; i++)
        {
            if (geZiList[i].childCount > 0 && geZiList[i].GetChild(0).gameObject.name == "Line")
            {
                geziFillIndex += 1;
            }
        }
        //过关
        if (geziFillIndex == geZiList.Count - yuanDianList.Count / 2)
        {
            // Progress is saved before DoGameOver is called.
            CommonDefineLLK.SavePassLevel(CommonDefineLLK.mapCount, CommonDefineLLK.levelCount);
            GameManagerLLK.gameManagerInstace.DoGameOver();
        }
    }

    //玩家移动光标显示
    public void PlayerShowOn(Transform touchTr)
    {
        // While dragging, the cursor follows the pointer at 2.5 cells wide. Its colour is that of
        // the touched cell's child 0 (a line or dot) at alpha 0.4, or white for a bare cell.
        if (isTouching == true && touchTr != null)
        {
            player.SetActive(true);
            //添加移动光标
            player.transform.position = Input.mousePosition;
            //设置光标的颜色
            Color color = Color.white;
            if (touchTr.childCount > 0)
            {
                color = touchTr.GetChild(0).GetComponent<Image>().color;
            }
            player.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize * 2.5f, imageSize * 2.5f);
            player.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 0.4f);
        }
    }

    //停止触摸
    public void StopTouch()
    {
        // Needs currentPointIndex to name a cell with at least one child, which holds after a
        // touch down that started a drag. The cursor is parked on that cell at half a cell wide,
        // in its full colour.
        player.transform.position = geZiList[currentPointIndex].position;
        player.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize * 0.5f, imageSize * 0.5f);
        Color color = geZiList[currentPointIndex].GetChild(0).GetComponent<Image>().color;
        player.GetComponent<Image>().color = color;
        isTouching = false;
        // Reset to the sentinel so no stale cell is used as the end of a path.
        currentPointIndex = int.MinValue;
    }

    //按下格子：点到圆点则清除该颜色之前的连线并从这里开始，点到连线则从这里继续
    public void GeZiTouchDown(Transform geZi)
    {
        // The blinking open ends are stopped first because the paths they sit on may be cut below.
        SignPointTweenKill();
        // Cell names are their indices, so the name parses to a position in geZiList.
        int geZiIndex = int.Parse(geZi.name);
        List<int> path = CommonDefineLLK.FindPlayerPath(playerPathList, geZiIndex);
        bool isDian = CommonDefineLLK.GetTransform(geZi, CommonDefineLLK.DianLyaer) != null;
        // A bare cell that is not on any path cannot start a drag.
        if (!isDian && path == null)
        {
            return;
        }
        currentPointIndex = geZiIndex;
        // The path's colour is fixed by its start: the pressed dot itself, or the first cell of
        // the path the pressed line belongs to.
        int startIndex = isDian ? geZiIndex : path[0];
        // Of the dots with the pressed cell's colour, the one standing on the start cell becomes
        // yuanDianIndex.
        foreach (int i in YuanDianCaoZuoListGet())
        {
            if (int.Parse(yuanDianList[i].transform.parent.name) == startIndex)
            {
                yuanDianIndex = i;
            }
        }
        if (isDian)
        {
            // Pressing either dot restarts that colour. The path grown from this dot, or if there
            // is none the one grown from its partner, is cut to nothing and removed, and a new
            // one-cell path starts here. The cut runs before Remove because it may reset dot
            // sprites by looking the path up in playerPathList.
            if (path == null)
            {
                path = CommonDefineLLK.FindPlayerPath(playerPathList, int.Parse(yuanDianList[OtherYuanDianIndex()].transform.parent.name));
            }
            if (path != null)
            {
                CutPlayerPath(path, 0);
                playerPathList.Remove(path);
            }
            playerPathList.Add(new List<int>() { geZiIndex });
        }
        else
        {
            // Pressing a line cell keeps the path up to and including that cell. For example, [3,
            // 4, 9, 14] pressed at 9 gives IndexOf 2, keeps 3 cells and leaves [3, 4, 9].
            CutPlayerPath(path, path.IndexOf(geZiIndex) + 1);
        }
        touchTr = geZi;
        isTouching = true;
        RefreshGeZi();
    }

    //滑入格子：只走上下左右相邻的格子
    public void GeZiTouchEnter(Transform geZi)
    {
        // Entering a cell only counts during a drag begun by GeZiTouchDown.
        if (isTouching == false)
        {
            return;
        }
        int geZiIndex = int.Parse(geZi.name);
        Vector2 from = CommonDefineLLK.GetZuoBiao(currentPointIndex);
        Vector2 to = CommonDefineLLK.GetZuoBiao(geZiIndex);
        // Only a cell at Manhattan distance one from the current end is taken, so diagonal moves
        // (distance 2) and jumps are ignored.
        if (Mathf.Abs(from.x - to.x) + Mathf.Abs(from.y - to.y) != 1)
        {
            return;
        }
        List<int> path = CommonDefineLLK.FindPlayerPath(playerPathList, currentPointIndex);
        Transform dian = CommonDefineLLK.GetTransform(geZi, CommonDefineLLK.DianLyaer);
        // Moving back onto the cell before the end shortens the path by one cell.
        if (path.Count > 1 && path[path.Count - 2] == geZiIndex)
        {
            //退回上一个格子
            CutPlayerPath(path, path.Count - 1);
        }
        else if (IsPathComplete(path) || path.Contains(geZiIndex))
        {
            // A finished path cannot grow, and a path cannot cross itself.
            return;
        }
        else if (dian != null)
        {
            //只能连到同色的另一个圆点
            if (dian != yuanDianList[OtherYuanDianIndex()].transform)
            {
                return;
            }
            // Reaching the partner dot finishes the path, and both dots switch to the round icon.
            path.Add(geZiIndex);
            ChangeYuanDianSprite(geZiIndex, 1);
        }
        else
        {
            //剪断其他颜色经过这里的连线
            int otherPathIndex = CommonDefineLLK.FindPlayerPathIndex(geZiIndex);
            if (otherPathIndex != int.MinValue)
            {
                CutPlayerPath(playerPathList[otherPathIndex], playerPathList[otherPathIndex].IndexOf(geZiIndex));
            }
            path.Add(geZiIndex);
        }
        // The entered cell becomes the new end, and the next adjacency check is made from it.
        currentPointIndex = geZiIndex;
        touchTr = geZi;
        RefreshGeZi();
    }

    //松开：未连完的末端闪烁，再检测是否过关
    public void GeZiTouchUp()
    {
        // Releasing ends the drag, sets the open ends blinking, then checks for a pass.
        if (isTouching == false)
        {
            return;
        }
        StopTouch();
        SignPointTweenCreat();
        GamePassCheck();
    }

    //连线是否已连到同色的另一个圆点
    private bool IsPathComplete(List<int> path)
    {
        // A path is complete when it has more than one cell and ends on a dot. Only the partner
        // dot can be appended, so that dot is the partner.
        return path.Count > 1 && CommonDefineLLK.GetTransform(geZiList[path[path.Count - 1]], CommonDefineLLK.DianLyaer) != null;
    }

    //剪断连线，只保留前count个格子；断开的圆点换回动物图标
    private void CutPlayerPath(List<int> path, int count)
    {
        // Only removing cells from a complete path breaks it, so only then are both dots turned
        // back to animal icons. The path must still be in playerPathList, because
        // ChangeYuanDianSprite looks it up there. A count equal to path.Count removes nothing.
        if (count < path.Count && IsPathComplete(path))
        {
            ChangeYuanDianSprite(path[0], 0);
        }
        path.RemoveRange(count, path.Count - count);
    }

    //刷新连线、格子颜色和光标
    private void RefreshGeZi()
    {
        // Lines are rebuilt first, then every cell goes back to the prefab colour, then the cells
        // of each path are tinted in its colour, so cells that left a path lose their tint.
        RefreshLine();
        Color geZiColor = preareaImage.GetComponent<Image>().color;
        foreach (Transform geZi in geZiList)
        {
            geZi.GetComponent<Image>().color = geZiColor;
        }
        foreach (List<int> path in playerPathList)
        {
            for (int j = 0; j < path.Count - 1; j++)
            {
                GeziColorChange(path[j], path[j + 1]);
            }
        }
        PlayerShowOn(touchTr);
    }

    //所选圆点同色的另一个圆点的索引
    public int OtherYuanDianIndex()
    {
        // Partners are found by colour alone, which relies on each colour belonging to one pair;
        // ShowGamePoint gives pair i the colour colorList[i]. int.MinValue comes back when no
        // other dot matches.
        for (int i = 0; i < yuanDianList.Count; i++)
        {
            if (i != yuanDianIndex)
            {
                if (yuanDianList[yuanDianIndex].color == yuanDianList[i].color)
                {
                    return i;
                }
            }
        }
        return int.MinValue;
    }

    //当玩家点击任一格子时判定其下方的圆点操作顺序列表
    public List<int> YuanDianCaoZuoListGet()
    {
        // Reads the colour of child 0 of the current cell, so currentPointIndex must be set and
        // that cell must hold a dot or line.
        Color col = geZiList[currentPointIndex].GetChild(0).GetComponent<Image>().color;
        List<int> caoZuoIndexList = new List<int>();
        for (int i = 0; i < yuanDianList.Count; i++)
        {
            if (yuanDianList[i].color == col)
            {
                caoZuoIndexList.Add(i);
            }
        }
        return caoZuoIndexList;
    }

    //生成游戏区域的图片预制体
    public void CreatGameAreaImage(int level)
    {
        // Example: an areaSize of 1000 and level 5 give 200-unit cells. The first cell centre sits
        // at (-400, 400), and each column moves +200 in x and each row -200 in y.
        imageSize = GameManagerLLK.gameManagerInstace.areaSize / level;
        player.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize * 0.5f, imageSize * 0.5f);
        float startPosX = imageSize / 2 - GameManagerLLK.gameManagerInstace.areaSize / 2;
        float startPosY = GameManagerLLK.gameManagerInstace.areaSize / 2 - imageSize / 2;
        for (int i = 0; i < level; i++)
        {
            for (int j = 0; j < level; j++)
            {
                GameObject img = Instantiate(preareaImage, areaImageHolder);
                img.transform.localPosition = new Vector3(startPosX + j * imageSize, startPosY - i * imageSize, 0);
                // Cells are drawn 2 units smaller than their pitch, which leaves a gap between
                // neighbours.
                img.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize - 2, imageSize - 2);
                geZiList.Add(img.transform);
                // The name holds the index, which the touch handlers parse back.
                img.name = (i * level + j).ToString();
            }
        }
    }

    //刷新连线
    public void RefreshLine()
    {
        // DestroyImmediate removes the old lines at once, so a cell never holds an old and a new
        // line together, and child counts read right after (GamePassCheck, SignPointTweenCreat)
        // see only current lines.
        if (lineImageList.Count > 0)
        {
            foreach (Image img in lineImageList)
            {
                DestroyImmediate(img.gameObject);
            }
            lineImageList.Clear();
        }
        foreach (List<int> path in playerPathList)
        {
            for (int j = 0; j < path.Count - 1; j++)
            {
                PreLineSizeInlit(path[j], path[j + 1]);
            }
        }
    }

    //show答案
    IEnumerator TipsAnimation()
    {
        // A hint replaces the player's work: any drawn lines and paths are dropped before the
        // solution is rebuilt.
        if (lineImageList.Count > 0)
        {
            //闪烁的末端连线即将被删除，先停止闪烁
            SignPointTweenKill();
            foreach (Image img in lineImageList)
            {
                DestroyImmediate(img.gameObject);
            }
            lineImageList.Clear();
            playerPathList.Clear();
        }
        //计算规定 的格子数
        int level = CommonDefineLLK.mapCount;
        // Each hint replays one more path than the last: the first click shows path 0, the second
        // paths 0 and 1, in the ascending-length order left by ReadGameItemList; once every path is
        // shown, later presses replay them all.
        for (int i = 0; i <= tipsButtonClickCount && i < gameItemList.Count; i++)
        {
            List<int> playerPath = new List<int>();
            //将坐标转换为当前data的格子index
            for (int j = 0; j < gameItemList[i].Count; j++)
            {
                // Example on a 5 by 5 grid: point (2, 3) gives (2 - 1) * 5 + 3 - 1 = 7, the cell
                // named 7.
                int geziIndex = (int)(gameItemList[i][j].x - 1) * level + (int)gameItemList[i][j].y - 1;
                playerPath.Add(geziIndex);
            }
            playerPathList.Add(playerPath);
        }
        //生成路径
        foreach (List<int> path in playerPathList)
        {
            for (int j = 0; j < path.Count - 1; j++)
            {
                PreLineSizeInlit(path[j], path[j + 1]);
                // One segment appears every 0.05 seconds, so the hint draws as an animation.
                yield return new WaitForSeconds(0.05f);
            }
        }
        // The counter only rises once the hint has fully drawn. Clearing tipsAnimationCor lets
        // OnTipsButtonClick start the next hint.
        tipsButtonClickCount += 1;
        tipsAnimationCor = null;
    }

    //格子颜色修改
    private void GeziColorChange(int i, int j)
    {
        // Colours both cells of a segment with the colour of child 0 of the path's start cell, at
        // alpha 0.3.
        Color col = Color.white;
        int pos = CommonDefineLLK.FindPlayerPath(playerPathList, int.Parse(geZiList[j].gameObject.name))[0];
        for (int k = 0; k < geZiList.Count; k++)
        {
            if (int.Parse(geZiList[k].gameObject.name) == pos)
            {
                col = geZiList[k].GetChild(0).GetComponent<Image>().color;
            }
        }
        geZiList[i].GetComponent<Image>().color = new Color(col.r, col.g, col.b, 0.3f);
        geZiList[j].GetComponent<Image>().color = new Color(col.r, col.g, col.b, 0.3f);
    }

    //格子与格子间连线的长短
    private void PreLineSizeInlit(int i, int j)
    {
        // The line goes into the later cell j of each segment and is moved to first sibling, so it
        // is child 0 there. GamePassCheck, SignPointTweenCreat and PlayerShowOn all read child 0.
        GameObject lineGo = Instantiate(PreLine, geZiList[j]);
        lineGo.name = "Line";
        lineGo.transform.SetAsFirstSibling();
        lineImageList.Add(lineGo.GetComponent<Image>());
        Color col = Color.white;
        // FindPlayerPath returns the path through cell j; the "Dian" child of its first cell gives
        // the line colour.
        int pos = CommonDefineLLK.FindPlayerPath(playerPathList, int.Parse(geZiList[j].gameObject.name))[0];
        for (int k = 0; k < geZiList.Count; k++)
        {
            if (int.Parse(geZiList[k].gameObject.name) == pos)
            {
                // The start cell's child named "Dian" is the dot ShowGamePoint placed.
                col = geZiList[k].Find("Dian").GetComponent<Image>().color;
            }
        }
        geZiList[j].GetChild(0).GetComponent<Image>().color = col;
        // The line fills its cell and sits at its centre.
        lineGo.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize, imageSize);
        lineGo.transform.localPosition = Vector3.zero;
    }

    //读取题目
    public void ReadGameItemList()
    {
        // Loads LLK/GameItems/<mapCount>/<levelCount> from Resources. If no such text asset
        // exists, gameItemList stays empty.
        TextAsset txtAssets = Resources.Load("LLK/GameItems/" + CommonDefineLLK.mapCount + "/" + CommonDefineLLK.levelCount) as TextAsset;
        if (txtAssets == null)
        {
            return;
        }
        // Each CRLF-separated line is one path, written as comma-separated x, y pairs. For
        // example, "1,1,1,2,2,2" reads as (1,1), (1,2), (2,2).
        string[] gameArr = txtAssets.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        foreach (string item in gameArr)
        {
            List<Vector2> itemList = new List<Vector2>();
            string[] array = item.Split(',');
            for (int i = 0; i < array.Length; i += 2)
            {
                itemList.Add(new Vector2(int.Parse(array[i]), int.Parse(array[i + 1])));
            }
            gameItemList.Add(itemList);
        }
        // Sorting shortest first sets both the dot pair order and the order in which hints replay.
        // List.Sort is not stable, so paths of equal length may swap.
        gameItemList.Sort(SortList);
    } 

    //列表排序
    private int SortList(List<Vector2> a, List<Vector2> b)
    {
        // Orders by point count only.
        if (a.Count > b.Count)
        {
            return 1;
        }
        else if (a.Count < b.Count)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    //展示游戏界面道具
    public void ShowGamePoint(int level)
    {
        //标志位置
        for (int i = 0; i < gameItemList.Count; i++)
        {
            List<Vector2> sign = gameItemList[i];
            // Path i's first and last points become cells index1 and index2, by the same 1-based
            // conversion TipsAnimation uses.
            int index1 = (int)(sign[0].x - 1) * level + (int)sign[0].y - 1;
            int index2 = (int)(sign[sign.Count - 1].x - 1) * level + (int)sign[sign.Count - 1].y - 1;
            //加载起始位置
            Image img = Instantiate(preDian, geZiList[index1]).GetComponent<Image>();
            // Both dots get the animal sprite of pair i, a -45 degree turn and a size of 0.6 of a
            // cell.
            img.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize * 0.6f, imageSize * 0.6f);
            img.transform.localRotation = Quaternion.Euler(0, 0, -45);
            img.sprite = animalSpriteList[i];
            // The "Dian" name is what PreLineSizeInlit searches for.
            img.gameObject.name = "Dian";
            //加载终点位置
            Image img1 = Instantiate(preDian, geZiList[index2]).GetComponent<Image>();
            img1.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize * 0.6f, imageSize * 0.6f);
            img1.transform.localRotation = Quaternion.Euler(0, 0, -45);
            img1.sprite = animalSpriteList[i];
            img1.gameObject.name = "Dian";
            // Pair i takes colorList[i], so colorList and animalSpriteList need at least as many
            // entries as there are paths.
            Color color = GameManagerLLK.gameManagerInstace.colorList[i];
            img.color = img1.color = color;
            //添加
            yuanDianList.Add(img);
            yuanDianList.Add(img1);
        }
    }

    //需要闪烁的amth序列
    public void SignPointTweenCreat()
    {
        // A path with more than one cell whose last cell has exactly one child (a line with no
        // dot) is an open end, and its line loops between 0.2 and full scale.
        for (int i = 0; i < playerPathList.Count; i++)
        {
            int index1 = playerPathList[i][0];
            int index2 = playerPathList[i][playerPathList[i].Count - 1];
            if (index1 == index2 || geZiList[index2].childCount != 1) continue;
            Transform tr = geZiList[index2].GetChild(0);
            tr.localScale = Vector3.one * 0.2f;
            // SetAutoKill(false) and endless yoyo loops keep the tween until SignPointTweenKill
            // kills it.
            Tween t = tr.DOScale(Vector3.one, 0.5f).SetAutoKill(false).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
            // The cell index is stored at the same position as the tween, so SignPointTweenKill
            // can reset the right line.
            pointTweenGeziIndexList.Add(index2);
            pointFlashTweenList.Add(t);
        }
    }
    public void SignPointTweenKill()
    {
        for (int i = 0; i < pointTweenGeziIndexList.Count; i++)
        {
            // Resets the end line that SignPointTweenCreat scaled, child 0 of the stored cell.
            geZiList[pointTweenGeziIndexList[i]].GetChild(0).localScale = Vector3.one;
            pointFlashTweenList[i].Kill(false);
        }
        // Both lists are emptied together so they stay parallel.
        pointFlashTweenList.Clear();
        pointTweenGeziIndexList.Clear();
    }

    //更改起点圆点的图标
    public void ChangeYuanDianSprite(int geZiIndex, int spriteIndex)
    {
        //更改自身
        int startGeZiIndex = CommonDefineLLK.FindPlayerPath(playerPathList, geZiIndex)[0];
        // The dot image is the start cell's child on the dot layer.
        Image yuanDianImg = CommonDefineLLK.GetTransform(geZiList[startGeZiIndex], CommonDefineLLK.DianLyaer).GetComponent<Image>();
        // GetColorIndex maps the dot image to the index used for animalSpriteList.
        int animalIndex = CommonDefineLLK.GetColorIndex(yuanDianImg);
        ChangeSprite(spriteIndex, yuanDianImg, animalIndex);
        //更改对应颜色的圆点
        for (int i = 0; i < yuanDianList.Count; i++)
        {
            // Every other dot with the start dot's colour, which is the partner, gets the same
            // sprite change.
            if (int.Parse(yuanDianList[i].transform.parent.name) != startGeZiIndex
                && yuanDianImg.color == yuanDianList[i].color)
            {
                Image yuanDianImg1 = CommonDefineLLK.GetTransform(yuanDianList[i].transform.parent, CommonDefineLLK.DianLyaer).GetComponent<Image>();
                ChangeSprite(spriteIndex, yuanDianImg1, animalIndex);
            }
        }
    }
    private void ChangeSprite(int spriteIndex, Image img, int animalIndex)
    {
        // 0 gives the animal icon turned -45 degrees at 0.6 of a cell, and 1 gives the round icon
        // upright at a full cell; other values change nothing.
        switch (spriteIndex)
        {
            case 0:                //动物图标
                img.sprite = animalSpriteList[animalIndex];
                img.transform.localRotation = Quaternion.Euler(0, 0, -45);
                img.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize * 0.6f, imageSize * 0.6f);
                break;
            case 1:                //圆点图标
                img.sprite = yuanDianSpriteList[1];
                img.transform.localRotation = Quaternion.Euler(0, 0, 0);
                img.GetComponent<RectTransform>().sizeDelta = new Vector2(imageSize, imageSize);
                break;
            default:
                break;
        }
    }

    //随机方法
    public int RandomInt(int min, int max)
    {
        // Seeding from a new Guid's hash gives each call its own generator.
        var ranStart = new System.Random(System.Guid.NewGuid().GetHashCode()); //重新定义一个起始种子
        // Next excludes its upper bound, so passing max + 1 makes max reachable: RandomInt(1, 3)
        // returns 1, 2 or 3.
        return ranStart.Next(min, max + 1); //获取随机数
    }

    //退出游戏界面
    public void OnReturnButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        gameObject.SetActive(false);
    }

    //重试一次
    public void OnRestartButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        // Restarting goes through the game manager's DoGameStart.
        GameManagerLLK.gameManagerInstace.DoGameStart();
    }

    //提示
    public void OnTipsButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        // The remaining-tips count drops only when a new hint starts.
        if (tipsAnimationCor == null)
        {
            CommonDefineLLK.LessTipsRemainder();
            tipsAnimationCor = StartCoroutine(TipsAnimation());
        }
    }
    //刷新界面关卡显示
    public void RefreshLevelText()
    {
        // Example: level 3 on map 6 shows "Level3" and "6x6".
        levelText.text = "Level" + CommonDefineLLK.levelCount;
        MapText.text = CommonDefineLLK.mapCount + "x" + CommonDefineLLK.mapCount;
    }
}
