// The host's scenes, built in code as Unity would load them: scene 0 (the game) and "Entry".
// Art is blank placeholder sprites.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The panels that ScreenText reports on, in build order. Each build clears the list, and the
    /// Entry scene leaves it empty.
    /// </summary>
    public static readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Guards Register, so the scenes are added only once however often Start runs.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        SceneManager.AddScene("Main", BuildMain);
        SceneManager.AddScene("Entry", BuildEntry);
    }

    /// <summary>
    /// Every scene object is made through here. SetParent with false keeps the new object's local
    /// values, and a null parent makes it a root. Passing active false starts it hidden, and
    /// Player's tree walk then skips it along with its children.
    /// </summary>
    static GameObject Go(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static Text NewText(string name, Transform parent, string value = "", bool active = true)
    {
        var text = Go(name, parent, active).AddComponent<Text>();
        text.text = value;
        return text;
    }

    /// <summary>
    /// The Image goes on before the Button, and the handler is attached in code with AddListener.
    /// </summary>
    static Button NewButton(string name, Transform parent, UnityAction onClick)
    {
        var go = Go(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Sprite Blank(string name)
    {
        // A 1x1 texture with its pivot in the middle; only the name tells these sprites apart.
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Names are numbered from 0: Sprites("dot", 2) gives dot0 and dot1.
    /// </summary>
    static List<Sprite> Sprites(string name, int count)
    {
        var list = new List<Sprite>();
        for (int i = 0; i < count; i++) list.Add(Blank(name + i));
        return list;
    }

    /// <summary>
    /// Line objects all start inactive, and the area line scripts place and show them.
    /// </summary>
    static List<Transform> Lines(string name, Transform parent, int count)
    {
        var list = new List<Transform>();
        for (int i = 0; i < count; i++) list.Add(Go(name + i, parent, false).transform);
        return list;
    }

    /// <summary>
    /// Nine board colours. Their order fixes the letters Player prints, the first as A through the
    /// ninth as I, and their count sets how many animal sprites are made.
    /// </summary>
    static readonly Color[] colours =
    {
        new Color(1, 0, 0), new Color(0, 0.6f, 0), new Color(0, 0, 1), new Color(1, 0.8f, 0), new Color(1, 0, 1),
        new Color(0, 1, 1), new Color(1, 0.5f, 0), new Color(0.5f, 0, 1), new Color(0.5f, 0.3f, 0)
    };

    static void BuildMain()
    {
        // Starts from an empty list, so loading the scene again lists only the new panels.
        panels.Clear();
        var prefabs = new GameObject("Prefabs");
        // The templates sit under an inactive root, so none of them shows in the screen text or
        // the button list.
        prefabs.SetActive(false);
        var geZi = Go("GeZi", prefabs.transform);
        geZi.AddComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        // Game board cells come from this template, so each carries the touch handler that the
        // down, enter and up commands reach.
        geZi.AddComponent<GeZiTouchLLK>();
        var sGeZi = Go("SGeZi", prefabs.transform);
        sGeZi.AddComponent<Image>().color = new Color(0, 0, 0, 0.3f);
        var dian = Go("Dian", prefabs.transform);
        // CellLetter uses this layer to find a dot or a line inside a cell.
        dian.layer = CommonDefineLLK.DianLyaer;
        var dianImage = dian.AddComponent<Image>();
        var line = Go("Line", prefabs.transform);
        line.layer = CommonDefineLLK.XianLyaer;
        line.AddComponent<Image>();
        var levelButton = Go("LevelButton", prefabs.transform);
        levelButton.AddComponent<Image>();
        var select = levelButton.AddComponent<LevelSelectLLK>();
        // Each level button calls its own LevelSelectLLK. Its Passed child starts hidden and is
        // listed as +Passed once shown.
        levelButton.AddComponent<Button>().onClick.AddListener(select.LevelSelectButtonClick);
        NewText("Num", levelButton.transform);
        Go("Passed", levelButton.transform, false).AddComponent<Image>();
        var blankButton = Go("BlankButton", prefabs.transform);
        blankButton.AddComponent<Image>();
        var dots = Sprites("dot", 2);
        var animals = Sprites("animal", colours.Length);

        // One AudioSource serves both MainGameManager and SoundControllerLLK, and both hold the
        // same button clip.
        var audio = new GameObject("Audio").AddComponent<AudioSource>();
        var canvasGo = new GameObject("Canvas");
        canvasGo.AddComponent<Canvas>();
        Transform canvas = canvasGo.transform;
        var main = new GameObject("MainGameManager").AddComponent<MainGameManager>();
        main.canvasScaler = canvasGo.AddComponent<CanvasScaler>();
        main.audioSource = audio;
        main.buttonAudioClip = new AudioClip { name = "button" };
        var sound = new GameObject("SoundController").AddComponent<SoundControllerLLK>();
        sound.audioSource = audio;
        sound.buttonAudioClip = main.buttonAudioClip;
        sound.passAudioClip = new AudioClip { name = "pass" };
        new GameObject("UmengLifeCycle").AddComponent<UmengAndroidLifeCycleCallBack>();

        var gm = Go("GameManager", canvas).AddComponent<GameManagerLLK>();
        gm.soundController = sound;
        // Filled from colours, so CellLetter's index into colorList follows the same letter order.
        gm.colorList.AddRange(colours);

        // Start panel with its demo board
        var start = Go("StartPanel", canvas).AddComponent<StartPanelLLK>();
        Transform st = start.transform;
        panels.Add(start.gameObject);
        gm.startPanel = start;
        NewText("Title", st).gameObject.AddComponent<LocalizationText>();
        NewButton("Start", st, start.OnStartButtonClick);
        NewButton("Setting", st, start.OnSettingButtonClick);
        NewButton("RemoveAd", st, start.OnRemoveAdClick);
        NewButton("Restore", st, start.OnRestoreClick);
        NewButton("Home", st, start.OnFanHuiZhuYeClick);
        start.sMoFangImgrectTra = (RectTransform)Go("SMoFangImg", st, false).transform;
        start.guidePanelRectTra = (RectTransform)Go("GuidePanel", st).transform;
        start.sAreaImageHolder = Go("SAreaImageHolder", st).transform;
        start.SAreaLineHolder = Go("SAreaLineHolder", st).transform;
        // Six lines per direction, the count that StartPanelAreaLineLLK indexes for its 5x5 board.
        start.startPanelAreaLineVertical = Go("SLinesV", start.SAreaLineHolder).AddComponent<StartPanelAreaLineLLK>();
        start.startPanelAreaLineVertical.areaLineList = Lines("SLineV", start.startPanelAreaLineVertical.transform, 6);
        start.startPanelAreaLineHorizontal = Go("SLinesH", start.SAreaLineHolder).AddComponent<StartPanelAreaLineLLK>();
        start.startPanelAreaLineHorizontal.areaLineList = Lines("SLineH", start.startPanelAreaLineHorizontal.transform, 6);
        var sPlayer = Go("SPlayer", st, false);
        sPlayer.AddComponent<Image>();
        start.sPlayerTra = sPlayer.transform;
        // The demo board uses the SGeZi template, which has no touch handler, so pointer commands
        // never reach it.
        start.preImage = sGeZi;
        start.preDian = dianImage;
        start.PreLine = line;
        start.sYuanDianSpriteList = dots;
        start.sAnimalSpriteList = animals;

        // Level panel: a scroll view of the five map pages and the random page
        var level = Go("LevelPanel", canvas, false).AddComponent<LevelPanelLLK>();
        Transform lt = level.transform;
        panels.Add(level.gameObject);
        gm.levelPanel = level;
        gm.levelPanelRectTra = (RectTransform)lt;
        level.panelScrollRect = Go("ScrollView", lt).AddComponent<ScrollRect>();
        level.panelScrollRect.content = (RectTransform)Go("Content", level.panelScrollRect.transform).transform;
        level.panelGridLayoutGroup = level.panelScrollRect.content.gameObject.AddComponent<GridLayoutGroup>();
        // One page for each board size from 5 to 9.
        for (int m = 5; m <= 9; m++)
        {
            var map = Go("Map" + m, level.panelScrollRect.content).AddComponent<MapSelectLLK>();
            map.panelRectTransform = (RectTransform)map.transform;
            // The holder of the level buttons is named by the page number, which makes Player
            // label them 5/1 and so on.
            var goParent = Go(m.ToString(), Go("ButtonPanel", map.transform).transform);
            map.goParentTra = goParent.transform;
            map.goParentRectTra = (RectTransform)goParent.transform;
            map.goParentGridLayoutGroup = goParent.AddComponent<GridLayoutGroup>();
            map.moFangImgRectTra = (RectTransform)Go("MoFangImg", map.transform).transform;
            map.imgMaskUpRectTra = (RectTransform)Go("MaskUp", map.transform).transform;
            map.imgMaskDownRectTra = (RectTransform)Go("MaskDown", map.transform).transform;
            map.mapLevelPassText = NewText("PassText" + m, map.transform);
            map.levelSlectButtonPre = levelButton;
            map.blankButtonPre = blankButton;
            // mapSlectList and moFangImageTraList receive the pages in the same order, starting
            // with 5.
            gm.mapSlectList.Add(map);
            level.moFangImageTraList.Add(map.moFangImgRectTra);
        }
        // The random page follows the five map pages, making six pages to match the six titles
        // below.
        level.randomPanelTra = Go("RandomPanel", level.panelScrollRect.content).transform;
        level.randomButtonTra = NewButton("Random", level.randomPanelTra, level.OnRandomButtonClick).transform;
        level.randomLevelPassText = NewText("RandomCount", level.randomPanelTra);
        for (int i = 0; i < 6; i++)
        {
            // Titles read 5x5 up to 9x9 for i from 0 to 4, then Random; all of them start hidden.
            level.titleGoList.Add(NewText("PageTitle", lt, i < 5 ? (i + 5) + "x" + (i + 5) : "Random", false).gameObject);
        }
        level.pageText = NewText("PageText", lt);
        level.leftPanelTurnButtonGo = NewButton("Left", lt, level.OnLeftPanelTurnButtonClick).gameObject;
        // Each turn button's PanelTurnButtonLLK gets that button's own Image.
        level.leftPanelTurnButtonGo.AddComponent<PanelTurnButtonLLK>().buttonImage = level.leftPanelTurnButtonGo.GetComponent<Image>();
        level.rightPanelTurnButtonGo = NewButton("Right", lt, level.OnRightPanelTurnButtonClick).gameObject;
        level.rightPanelTurnButtonGo.AddComponent<PanelTurnButtonLLK>().buttonImage = level.rightPanelTurnButtonGo.GetComponent<Image>();
        NewButton("LevelReturn", lt, level.OnReturnButtonClick);
        level.moFangImgHolder = Go("MoFangImgHolder", lt).transform;

        // Game board
        var game = Go("GamePanel", canvas, false).AddComponent<GamePanelLLK>();
        Transform gt = game.transform;
        panels.Add(game.gameObject);
        gm.gamePanel = game;
        game.moFangImageTra = (RectTransform)Go("MoFangImg", gt).transform;
        game.areaImageHolder = Go("AreaImageHolder", gt).transform;
        game.areaLineHolder = Go("AreaLineHolder", gt).transform;
        gm.gameAreaLineVertical = Go("LinesV", game.areaLineHolder).AddComponent<GameAreaLineLLK>();
        // The vertical set is the same kind of object as the horizontal set, turned by 90 degrees.
        gm.gameAreaLineVertical.transform.localRotation = Quaternion.Euler(0, 0, 90);
        // Ten lines per direction here, against six on the start panel.
        gm.gameAreaLineVertical.areaLineList = Lines("LineV", gm.gameAreaLineVertical.transform, 10);
        gm.gameAreaLineHorizontal = Go("LinesH", game.areaLineHolder).AddComponent<GameAreaLineLLK>();
        gm.gameAreaLineHorizontal.areaLineList = Lines("LineH", gm.gameAreaLineHorizontal.transform, 10);
        game.levelText = NewText("LevelText", gt);
        game.MapText = NewText("MapText", gt);
        game.tipsRemainderText = NewText("TipsRemainder", gt, "", false);
        game.adsButton = Go("AdsButton", gt, false);
        game.player = Go("Player", gt, false);
        game.player.AddComponent<Image>();
        game.preareaImage = geZi;
        game.preDian = dianImage;
        // One dot template serves for both the dots and the start-point sign.
        game.preStartPointSignImg = dianImage;
        game.PreLine = line;
        game.yuanDianSpriteList = dots;
        game.animalSpriteList = animals;
        NewButton("GameReturn", gt, game.OnReturnButtonClick);
        NewButton("GameRestart", gt, game.OnRestartButtonClick);
        NewButton("Tips", gt, game.OnTipsButtonClick);

        // Game-over panel
        var over = Go("GameOverPanel", canvas, false).AddComponent<GameOverPanelLLK>();
        Transform ot = over.transform;
        panels.Add(over.gameObject);
        gm.gameOverPanel = over;
        // Both choice groups start hidden with the next-level and next-random buttons inside them,
        // so those buttons are missing from the button list until a group is shown.
        over.chooseGroup = Go("ChooseGroup", ot, false);
        over.nextLevelButton = NewButton("NextLevel", over.chooseGroup.transform, over.OnNextLevelButtonClick).gameObject;
        over.randomGroup = Go("RandomGroup", ot, false);
        NewButton("NextRandomLevel", over.randomGroup.transform, over.OnNextRandomLevelClick);
        NewButton("OverRestart", ot, over.OnRestartButtonClick);
        NewButton("OverHome", ot, over.OnHomeButtonClick);
        NewButton("OverReturn", ot, over.OnReturnButtonClick);

        // Settings
        var setting = Go("SettingPanel", canvas, false).AddComponent<SettingPanelLLK>();
        panels.Add(setting.gameObject);
        gm.settingPanel = setting;
        // Each sound button holds a Mute child, listed as +Mute while it is active.
        setting.audioMutePic = Go("Mute", NewButton("Audio", setting.transform, setting.OnAudioButtonClick).transform);
        setting.bgMusicMutePic = Go("Mute", NewButton("BgMusic", setting.transform, setting.OnBgMusicButtonClick).transform);
        NewButton("SettingReturn", setting.transform, setting.OnReturnButtonClick);

        // The prompt text sits directly on the canvas and starts hidden.
        gm.promptText = NewText("Prompt", canvas, "", false);

        // Recommended game
        var tuiJian = Go("TuiJian", canvas).AddComponent<TuiJianGame>();
        tuiJian.gameIcon = NewButton("TuiJianGame", tuiJian.transform, tuiJian.OnTuiJianClick).GetComponent<Image>();
        // The recommended game's icon is added to the panels, so ScreenText shows whether it is
        // active.
        panels.Add(tuiJian.gameIcon.gameObject);
        var nameBg = Go("NameBg", tuiJian.transform);
        tuiJian.gameName = NewText("GameName", nameBg.transform);
        NewButton("CloseTuiJian", nameBg.transform, tuiJian.OnCloseTuiJianClick);
    }

    static void BuildEntry()
    {
        // The Entry scene has no canvas or panels, only the Entry and UmengGameExample components
        // on one object.
        panels.Clear();
        var entry = new GameObject("Entry");
        entry.AddComponent<Entry>();
        entry.AddComponent<UmengGameExample>();
    }
}
