/*
 * Fits a map's level-select grid to the screen and fills it. Awake sizes the panel, background,
 * grid cells and two mask images from the screen ratio. LevelButtonInit builds the level buttons,
 * padded with blanks up to 25, once per component. PassLevelTextShow counts passes against the
 * level count stored by the last LevelButtonInit, so it must follow it. The return button sets the
 * flag the start panel polls to restart its demo.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public class MapSelectLLK : MonoBehaviour
{
    public GameObject levelSlectButtonPre;

    public Transform goParentTra;
    public RectTransform goParentRectTra;
    public RectTransform panelRectTransform;
    public RectTransform moFangImgRectTra;

    public RectTransform imgMaskUpRectTra;
    public RectTransform imgMaskDownRectTra;
    public GridLayoutGroup goParentGridLayoutGroup;
    public Text mapLevelPassText;
    bool isLevelButtonCreat;
    int bCount;
    int passCount;

    public GameObject blankButtonPre;


    private void Awake()
    {
        // Screen.width and Screen.height are ints, so the ratio uses integer division: on 1080 by
        // 1920, 1920*1080/1920 = 1080, minus 20 gives 1060, and panelHeight ≈ 937.1.
        float panelWidth = (1920 * Screen.width / Screen.height )- 20;
        float panelHeight = panelWidth * 1814 / 2052;//整个面板的长宽
        panelRectTransform.sizeDelta = new Vector2(panelWidth, 3840);

        //GridLayoutGroup
        goParentGridLayoutGroup.padding.left = 0;
        float left = panelWidth * 420 / 2052;
        goParentGridLayoutGroup.padding.right = (int)left;

        float top = panelHeight * 189 / 1810;
        goParentGridLayoutGroup.padding.top = (int)top;

        // Five equal columns and rows share what the padding leaves: with the example numbers,
        // right padding 216, top 97, and cells about 168.6 by 167.8.
        float gw = (panelWidth - left) / 5;
        float gh = (panelHeight - top) / 5;
        goParentGridLayoutGroup.cellSize = new Vector2(gw, gh);

        //底图
        moFangImgRectTra.sizeDelta = new Vector2(panelWidth, panelHeight);
        goParentRectTra.sizeDelta = new Vector2(panelWidth, panelHeight);

        moFangImgRectTra.localPosition = Vector3.zero;
        goParentTra.localPosition = Vector3.zero;

        //panelMask UP
        float hU = (1920 - panelHeight) / 2 + top;
        float wU = panelWidth + 20;
        // This centre puts the mask's top edge at 960, the top of a 1920-high area, and its bottom
        // at panelHeight/2 - top, covering the grid's top padding band.
        float yU = (1920 - hU) / 2;
        imgMaskUpRectTra.sizeDelta = new Vector2(wU, hU);
        imgMaskUpRectTra.localPosition = new Vector3(0, yU, 0);

        //panelMask Down
        float hD = (1920 - panelHeight) / 2 + top + 30;
        float wD = panelWidth + 20;
        // The lower mask's top edge works out to -panelHeight/2 + 5, just above the board's bottom
        // edge.
        float yD = (hD - 1920) / 2 - top - 25;
        imgMaskDownRectTra.sizeDelta = new Vector2(wD, hD);
        imgMaskDownRectTra.localPosition = new Vector3(0, yD, 0);

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LevelButtonInit(int count)
    {
        // bCount is refreshed on every call, but buttons are built only the first time, so later
        // calls keep the old buttons and Passed marks.
        bCount = CommonDefineLLK.GetLevelNumber(count);
        Debug.Log("bCount=" + bCount + ",isLevelButtonCreat=" + isLevelButtonCreat);
        if (!isLevelButtonCreat)
        {
            for (int i = 0; i < bCount; i++)
            {
                GameObject levelSlectButton = Instantiate(levelSlectButtonPre, goParentTra);
                // Buttons are named 1 to bCount; LevelSelectLLK parses this name as the level.
                levelSlectButton.name = (i+1).ToString();
                levelSlectButton.transform.position = Vector3.zero;
                levelSlectButton.transform.Find("Num").GetComponent<Text>().text = levelSlectButton.name;
                levelSlectButton.transform.Find("Passed").gameObject.SetActive(CommonDefineLLK.IsLevelPass(count, int.Parse(levelSlectButton.name)));
            }
            if (bCount < 25)
            {
                for (int i = 0; i < 25 - bCount; i++)
                {
                    GameObject blankButton = Instantiate(blankButtonPre, goParentTra);
                    // Names join two numbers as text: with bCount 20 the first blank is "21" + "1"
                    // = "211". With 25 or more levels, no blanks are made.
                    blankButton.name = (bCount + 1).ToString() + (i + 1).ToString();
                    blankButton.transform.position = Vector3.zero;
                }
            }
            isLevelButtonCreat = true;
        }
    }

    public void PassLevelTextShow(int count)
    {
        int pCount = 0;
        for (int i = 1; i <= bCount; i++)
        {
            if (CommonDefineLLK.IsLevelPass(count, i))
            {
                pCount++;
            }
        }
        passCount = pCount;
        mapLevelPassText.text = passCount.ToString() + " / " + bCount.ToString();
    }

    public void OnReturnButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        CommonDefineLLK.isCorGoing = true;
    }
}
