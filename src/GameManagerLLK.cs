/*
 * Acts as the scene-wide singleton that ties the panels together. Awake sizes the play area from
 * the screen's aspect ratio and registers the instance. Start sets up the level panel and
 * map-select buttons once. DoGameStart rebuilds a level's grid from the game panel's item data;
 * DoGameOver plays the win effects and marks the level passed. It also shows short floating prompt
 * messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManagerLLK : MonoBehaviour {

    /// <summary>
    /// Entry i is the map whose grid is i + 5 cells across, matching the i + 5 used in Start and
    /// DoGameOver.
    /// </summary>
    public List<MapSelectLLK> mapSlectList = new List<MapSelectLLK>();
    public List<Color> colorList = new List<Color>();
    private string[] rankingNameArray = new string[6] { "achievement", "achievement1", "achievement2", "achievement3", "achievement4", "achievement5" };

    public static GameManagerLLK gameManagerInstace;

    public SoundControllerLLK soundController;
    public SettingPanelLLK settingPanel;
    public StartPanelLLK startPanel;
    public GamePanelLLK gamePanel;
    public GameOverPanelLLK gameOverPanel;
    public LevelPanelLLK levelPanel;
    public RectTransform levelPanelRectTra;
    public Text promptText;
    private Coroutine promptCoroutine;

    public bool isGameInit;

    public float areaSize;
    public GameAreaLineLLK gameAreaLineVertical;
    public GameAreaLineLLK gameAreaLineHorizontal;
    [HideInInspector]
    public float areaYiDongJuLi;

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//不休眠
        // Integer division runs first on a 1920-high reference. On a 1080×1920 screen,
        // 1920*1080/1920 = 1080, and minus 20 gives 1060.
        float screenAreaSize = 1920 * Screen.width / Screen.height - 20;
        // The side of a square whose diagonal is screenAreaSize: 1060 gives about 749.5.
        areaSize = Mathf.Sqrt(screenAreaSize * screenAreaSize / 2);
        levelPanelRectTra.sizeDelta = new Vector2(1920 * Screen.width / Screen.height, 1920);
        float moFangHeight = screenAreaSize * 1270 / 2013;
        // With 1060 this is 106, used both to place the image and as a public offset for other
        // code.
        areaYiDongJuLi = screenAreaSize / 10;
        gamePanel.moFangImageTra.sizeDelta = new Vector2(screenAreaSize, moFangHeight);
        gamePanel.moFangImageTra.localPosition = new Vector3(0, areaYiDongJuLi - moFangHeight / 2, 0);
        // When an instance already exists, the old object is destroyed at once and the newest
        // manager takes over the static reference.
        if (gameManagerInstace == null)
        {
            gameManagerInstace = this;
        }
        else
        {
            DestroyImmediate(gameManagerInstace.gameObject);
            gameManagerInstace = this;
        }
        CommonDefineLLK.InitGameData();
    }

    // Use this for initialization
    void Start () {
        // isGameInit keeps the level panel and map buttons from being set up twice.
        if (!isGameInit)
        {
            levelPanel.LevelPanelInit();
            for (int i = 0; i < mapSlectList.Count; i++)
            {
                mapSlectList[i].LevelButtonInit(i + 5);
                mapSlectList[i].PassLevelTextShow(i + 5);
            }
            isGameInit = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DoGameStart()
    {
        // The order matters: item data must be read before GameAreaLineCount runs, because the
        // grid size comes from the number of loaded items.
        gamePanel.SignPointTweenKill();
        gamePanel.gameObject.SetActive(true);
        gamePanel.DataClear();
        // Old lines are hidden before new ones are drawn, so lines from a larger previous grid do
        // not stay visible.
        gameAreaLineVertical.HideGameAreaLine();
        gameAreaLineHorizontal.HideGameAreaLine();
        gamePanel.ReadGameItemList();
        gameAreaLineVertical.CreatGameAreaLine(GameAreaLineCount());
        gameAreaLineHorizontal.CreatGameAreaLine(GameAreaLineCount());
        gamePanel.CreatGameAreaImage(GameAreaLineCount());
        gamePanel.ShowGamePoint(GameAreaLineCount());
        gamePanel.RefreshLevelText();
    }

    public void DoGameOver()
    {
        soundController.PlayPassAudio();
        gameOverPanel.nextLevelButtonShow();
        StartCoroutine(gameOverAnimation());
        gamePanel.player.SetActive(false);
        for (int i = 0; i < mapSlectList.Count; i++)
        {
            mapSlectList[i].PassLevelTextShow(i + 5);
        }
        // Marks the just-passed level's button directly; the path assumes the map's button
        // container sits three children deep and holds buttons in 1-based level order.
        mapSlectList[CommonDefineLLK.mapCount - 5].transform.GetChild(0).GetChild(0).GetChild(CommonDefineLLK.levelCount - 1).Find("Passed").gameObject.SetActive(true);
    }

    private int GameAreaLineCount()
    {
        int itemCount = 0;
        for (int i = 0; i < gamePanel.gameItemList.Count; i++)
        {
            itemCount += gamePanel.gameItemList[i].Count;
        }
        // The grid side is the truncated square root of the total item count: 25 items give 5, and
        // 30 also give 5.
        return (int)Mathf.Sqrt(itemCount);
    }

    IEnumerator gameOverAnimation()
    {
        // Waits one second so the pass sound and the final board stay visible before the panels
        // switch.
        yield return new WaitForSeconds(1.0f);
        gameOverPanel.gameObject.SetActive(true);
        gamePanel.gameObject.SetActive(false);
    }

    public void ShowPromptMessage(string text, bool isError)
    {
        promptText.text = text;
        if (isError)
        {
            promptText.color = new Color(1, 0, 0);
        }
        else
        {
            promptText.color = new Color(0, 1, 0);
        }
        // Stopping the previous run first means only one prompt animation drives the text at a
        // time.
        if (promptCoroutine != null)
        {
            StopCoroutine(promptCoroutine);
        }
        promptCoroutine = StartCoroutine(ShowPrompt());
    }

    IEnumerator ShowPrompt()
    {
        promptText.gameObject.SetActive(true);
        promptText.transform.localPosition = Vector3.zero;
        float moveSpeed = 100;
        Vector3 targetPosition = new Vector3(0,200,0);
        while (promptText.transform.localPosition != targetPosition)
        {
            // Rises from the centre to y = 200 at 100 units per second, about two seconds.
            // MoveTowards lands exactly on the target, so the loop ends.
            promptText.transform.localPosition = Vector3.MoveTowards(promptText.transform.localPosition, targetPosition, moveSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        promptText.gameObject.SetActive(false);
        promptCoroutine = null;
    }
}
