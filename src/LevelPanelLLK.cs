/*
 * Drives the level-select screen as horizontally paged content that can also scroll vertically
 * within a page, with one page per entry of the game manager's map list plus one more. Each drag
 * locks to one axis on its first movement. Horizontal drags are released into
 * ContentHorizontalMoveAni, which works out the new page from the drag distance and tweens the
 * normalized scroll position. Vertical drags move the page's buttons within the limits set by
 * contentPosLimit. The arrow buttons feed the same coroutine, and ContentHorizontalMoveCor blocks
 * drags until it finishes, while the images in moFangImageTraList change parent as the axis
 * changes.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelPanelLLK : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public Text randomLevelPassText;
    public List<GameObject> titleGoList = new List<GameObject>();          //标题列表
    public List<Transform> moFangImageTraList = new List<Transform>();          //模仿对象列表
    float contentLength;                    //Content长度
    Vector3 pointDownMousePosition;         //鼠标点击位置
    Vector3 beginMousePosition;             //拖拽开始点击位置
    Vector3 endMousePosition;               //拖拽结束点击位置
    public ScrollRect panelScrollRect;       //地图的滑动框，从矩形网格里面获取
    public GridLayoutGroup panelGridLayoutGroup;//地图的单元大小，主要设置成和手机分辨率相同
    float screenWidth;                     //地图的单元宽度，主要设置成和手机分辨率相同
                                           //拖拽翻页
    int totalItemNum;       //总页数
    /// <summary>
    /// 1-based page number, from 1 to totalItemNum.
    /// </summary>
    int currentIndex;       //当前页数
    float upperLimit;       //滚动棒上限
    float lowerLimit;       //滚动棒下限
    /// <summary>
    /// Target horizontalNormalizedPosition for the current page: (currentIndex - 1) *
    /// oneItemProportion, kept within 0 to 1.
    /// </summary>
    float lastProportion;   //上一页滚动棒滚动值；也称滚动棒取值
    /// <summary>
    /// Scroll fraction per page. With N maps there are N + 1 pages of screenWidth, so this is 1 /
    /// N.
    /// </summary>
    float oneItemProportion; //一页滚动棒值
    public Text pageText;
    public GameObject rightPanelTurnButtonGo;
    public GameObject leftPanelTurnButtonGo;
    float buttonHeight;
    /// <summary>
    /// Non-null while a page turn runs; drags are ignored until it clears.
    /// </summary>
    Coroutine ContentHorizontalMoveCor = null;
    //模仿对象位置
    float contentPosX;
    /// <summary>
    /// Lets the axis lock be set once per drag; OnBeginDrag sets it to true again.
    /// </summary>
    bool canChangeDirection = true;
    public Transform moFangImgHolder;
    public Transform randomButtonTra;
    public Transform randomPanelTra;

    // Start is called before the first frame update
    void Start()
    {
        //按钮的数量
        screenWidth = 1920 * Screen.width / Screen.height;
        // screenWidth is one page's width, scaled from a 1920-unit height. Screen.width and
        // Screen.height are ints, so the division is integral before the value is stored: a 1080
        // by 1920 screen gives 1080.
        contentLength = (GameManagerLLK.gameManagerInstace.mapSlectList.Count + 1) * screenWidth;
        totalItemNum = GameManagerLLK.gameManagerInstace.mapSlectList.Count + 1;
        //按钮的布局类型
        float buttonPanelWidth = (1920 * Screen.width / Screen.height - 20) * 1814f / 2052f;
        float buttonWidth = buttonPanelWidth * 189 / 1810;
        // buttonHeight is a fifth of the panel width less one button's width, and contentPosLimit
        // scrolls in steps of it.
        buttonHeight = (buttonPanelWidth - buttonWidth) / 5;
        float bottomMargin = (1920 - buttonPanelWidth) / 2;
        // Content height stacks the top margin, one button, ten button heights and the bottom
        // margin.
        float contentHeight = (1920 - buttonPanelWidth) / 2 + buttonWidth + 10 * buttonHeight + bottomMargin;
        panelScrollRect.content.sizeDelta = new Vector2(contentLength, contentHeight);
        panelGridLayoutGroup.cellSize = new Vector2(screenWidth, 1500);
        //设置分片系数
        upperLimit = 1;
        // lowerLimit is assigned but never read.
        lowerLimit = screenWidth / contentLength;
        currentIndex = 1;
        //单页滑动值为一页的长度除以可滑动的长度（content长度减去一页）
        oneItemProportion = screenWidth / (contentLength - screenWidth);
        panelScrollRect.horizontalNormalizedPosition = 0;
        //修改圆点的显示
        if (pageText != null)
        {
            pageText.text = currentIndex + "/" + totalItemNum;
        }
        TurnButtonShow();
        randomLevelPassText.text = CommonDefineLLK.GetGameCount().ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //关卡面板初始化，显示第一张地图的标题
    public void LevelPanelInit()
    {
        // Returns to page 1 and shows the first map's title.
        lastProportion = 0;
        currentIndex = 1;
        TitleShow(currentIndex);
        //显示不同的关卡
        if (panelScrollRect != null)
        {
            panelScrollRect.horizontalNormalizedPosition = 0;
        }
    }

    //退出LevelPanel
    public void OnReturnButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        GameManagerLLK.gameManagerInstace.startPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
        CommonDefineLLK.isCorGoing = true;
    }

    //随机选一个没有完成过的关卡
    public void OnRandomButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        // The game-over panel is switched to its random-level group before the game starts.
        GameManagerLLK.gameManagerInstace.gameOverPanel.randomGroup.SetActive(true);
        GameManagerLLK.gameManagerInstace.gameOverPanel.chooseGroup.SetActive(false);
        // Range with int arguments excludes the max, so maps are 5 to 9 and levels 1 to the map's
        // last level.
        CommonDefineLLK.mapCount = UnityEngine.Random.Range(5, 10);
        CommonDefineLLK.levelCount = UnityEngine.Random.Range(1, CommonDefineLLK.GetLevelNumber(CommonDefineLLK.mapCount) + 1);
        CommonDefineLLK.isCorGoing = true;
        GameManagerLLK.gameManagerInstace.gamePanel.gameObject.SetActive(true);
        GameManagerLLK.gameManagerInstace.DoGameStart();
    }


    //内容高度限制
    private void contentPosLimit()
    {
        // Content y is kept at or above 0 and, except on the last page, at or below moveMaxY.
        if (panelScrollRect.content.localPosition.y < 0)
        {
            panelScrollRect.content.localPosition = new Vector3(panelScrollRect.content.localPosition.x, 0, 0);
        }
        //限制向上滑动的距离
        if (currentIndex < totalItemNum)
        {
            // currentIndex - 1 picks the page's entry in mapSlectList; the last page has no entry,
            // hence the guard.
            float buttonCount = GameManagerLLK.gameManagerInstace.mapSlectList[currentIndex - 1].goParentTra.childCount;
            // Example: 40 buttons give (40 / 5 - 5) * buttonHeight, which is 3 * buttonHeight.
            float moveMaxY = (buttonCount / 5 - 5) * buttonHeight;
            Debug.Log("buttoncount:" + buttonCount + ", moveMaxY:" + moveMaxY);
            if (panelScrollRect.content.localPosition.y >= moveMaxY)
            {
                panelScrollRect.content.localPosition = new Vector3(panelScrollRect.content.localPosition.x, moveMaxY, 0);
            }
        }
    }

    //按下的瞬间
    public void OnBeginDrag(PointerEventData eventData)
    {
        beginMousePosition = Input.mousePosition;
        // Drags are ignored while a page-turn animation runs, so the coroutine's end position
        // isn't disturbed; the start is still kept for a drag that ends after it.
        if (ContentHorizontalMoveCor != null)
        {
            return;
        }
        contentPosX = panelScrollRect.content.localPosition.x;
        canChangeDirection = true;
    }
    //移动的时候
    public void OnDrag(PointerEventData eventData)
    {
        if (ContentHorizontalMoveCor != null)
        {
            return;
        }
        //内容高度的限制
        contentPosLimit();
        // Direction is measured from the point where the drag started.
        Vector3 dir = Input.mousePosition - beginMousePosition;
        if (canChangeDirection == true && dir != Vector3.zero)
        {
            // The first non-zero movement fixes the axis for the whole drag. The drag is
            // horizontal when its sideways movement is at least its vertical movement, and always
            // horizontal on the last page.
            if (Mathf.Abs(dir.x) >= Mathf.Abs(dir.y) || currentIndex >= totalItemNum)
            {
                panelScrollRect.content.localPosition = new Vector3(panelScrollRect.content.localPosition.x, 0, 0);
                //模仿对象还原父级
                for (int i = 0; i < moFangImageTraList.Count; i++)
                {
                    // For paging, each image goes back under its own map entry at its centre, and
                    // the random button goes back into randomPanelTra.
                    moFangImageTraList[i].parent = GameManagerLLK.gameManagerInstace.mapSlectList[i].transform;
                    moFangImageTraList[i].localPosition = Vector3.zero;
                }
                randomButtonTra.parent = randomPanelTra;
                panelScrollRect.horizontal = true;
                panelScrollRect.vertical = !panelScrollRect.horizontal;
            }
            else
            {
                //解决翻页的时候开始滑动
                panelScrollRect.content.localPosition = new Vector3(contentPosX, panelScrollRect.content.localPosition.y, 0);
                //模仿对象设置父级为mofangtra
                for (int i = 0; i < moFangImageTraList.Count; i++)
                {
                    // Vertical scrolling pins content x to its value at the start of the drag,
                    // moves the images under moFangImgHolder and moves the random button under
                    // this panel.
                    moFangImageTraList[i].parent = moFangImgHolder;
                }
                randomButtonTra.parent = transform;
                panelScrollRect.horizontal = false;
                panelScrollRect.vertical = !panelScrollRect.horizontal;
            }
            // Setting this false keeps later OnDrag calls from choosing the axis again.
            canChangeDirection = false;
        }
    }

    //松开鼠标产生的事件
    public void OnEndDrag(PointerEventData eventData)
    {
        // Only horizontal drags snap to a page, and none do while a turn is running.
        if (panelScrollRect.horizontal == false || ContentHorizontalMoveCor != null)
        {
            return;
        }
        endMousePosition = Input.mousePosition;
        // The drag distance is doubled and is positive when the pointer moved left, which turns to
        // the next page.
        float changeValue = (beginMousePosition.x - endMousePosition.x) * 2;
        ContentHorizontalMoveCor = StartCoroutine(ContentHorizontalMoveAni(changeValue));
    }
    //content的横向滚动距离逐渐增加
    IEnumerator ContentHorizontalMoveAni(float changeValue)
    {
        //设置content的高度
        panelScrollRect.content.localPosition = new Vector3(panelScrollRect.content.localPosition.x, 0, 0);
        //控制大气球子物体按钮回到按钮面板
        panelScrollRect.horizontal = true;
        panelScrollRect.vertical = !panelScrollRect.horizontal;
        //模仿对象还原父级
        for (int i = 0; i < moFangImageTraList.Count; i++)
        {
            moFangImageTraList[i].parent = GameManagerLLK.gameManagerInstace.mapSlectList[i].transform;
            moFangImageTraList[i].localPosition = Vector3.zero;
        }
        randomButtonTra.parent = randomPanelTra;
        // A move shorter than half a page leaves currentIndex alone, and the tween only snaps back
        // to lastProportion.
        if (Mathf.Abs(changeValue) > screenWidth / 2)
        {
            if (changeValue > 0 && currentIndex <= totalItemNum)
            {
                // Example with screenWidth 1080: a changeValue of 1200 gives (int)(120 / 1080) + 1
                // = 1 page forward, and 2400 gives (int)(1320 / 1080) + 1 = 2. The right button's
                // 1 + screenWidth gives 1.
                int plusMinus = (int)((changeValue - screenWidth) / screenWidth) + 1;
                currentIndex += plusMinus;
                if (currentIndex >= totalItemNum)
                {
                    currentIndex = totalItemNum;
                }
                lastProportion = oneItemProportion * (currentIndex - 1);
                if (lastProportion >= upperLimit)
                {
                    lastProportion = 1;
                }
            }
            else if (currentIndex >= 1)
            {
                // Mirrors the forward case: -1200 gives (int)(-120 / 1080) - 1 = -1, and the left
                // button's 1 - screenWidth gives (int)(1 / screenWidth) - 1 = -1.
                int plusMinus = (int)((changeValue + screenWidth) / screenWidth) - 1;
                currentIndex += plusMinus;
                if (currentIndex <= 1)
                {
                    currentIndex = 1;
                }
                lastProportion = oneItemProportion * (currentIndex - 1);
                if (lastProportion <= 0)
                {
                    lastProportion = 0;
                }
            }
            TurnButtonShow();
            //显示不同的关卡
            if (pageText != null)
            {
                pageText.text = currentIndex + "/" + totalItemNum;
                TitleShow(currentIndex);
            }
        }
        // The normalized position tweens to lastProportion over 0.3 seconds. The coroutine waits
        // 0.5 seconds before clearing ContentHorizontalMoveCor, so the tween has finished first.
        DOTween.To(() => panelScrollRect.horizontalNormalizedPosition, lerpValue =>
        {
            panelScrollRect.horizontalNormalizedPosition = lerpValue;
        }, lastProportion, 0.3f).SetEase(Ease.OutQuint);
        yield return new WaitForSeconds(0.5f);
        ContentHorizontalMoveCor = null;
    }

    //关卡面板title地图序号显示
    private void TitleShow(int index)
    {
        for (int i = 0; i < titleGoList.Count; i++)
        {
            titleGoList[i].SetActive(false);
        }
        // index is 1-based, so page n shows titleGoList[n - 1] and hides every other title.
        titleGoList[index - 1].SetActive(true);
    }

    //左右翻页按钮
    public void OnLeftPanelTurnButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        float changeValue = 1 - screenWidth;
        ContentHorizontalMoveCor = StartCoroutine(ContentHorizontalMoveAni(changeValue));
    }


    public void OnRightPanelTurnButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        float changeValue = 1 + screenWidth;
        ContentHorizontalMoveCor = StartCoroutine(ContentHorizontalMoveAni(changeValue));
    }

    //左右翻页按钮的可用于显示
    private void TurnButtonShow()
    {
        // Exact float comparisons work because lastProportion is worked out from the page, so the
        // first page gives exactly 0 and the last is clamped to 1.
        if (lastProportion == 0)
        {
            leftPanelTurnButtonGo.SetActive(false);
            rightPanelTurnButtonGo.SetActive(true);
        }
        else if (lastProportion == 1)
        {
            leftPanelTurnButtonGo.SetActive(true);
            rightPanelTurnButtonGo.SetActive(false);
        }
        else
        {
            leftPanelTurnButtonGo.SetActive(true);
            rightPanelTurnButtonGo.SetActive(true);
        }
    }
}
