/*
 * Launches the game scene and checks what the screen dump and the printed bridge lines show after
 * clicks, waits, swipes and restarts. Screen() lists visible texts as name: value pairs, and its
 * second line names the open panels, which Panels() returns. Saved settings and counters survive
 * NewProcess(), so a second Launch shows what a relaunch would.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    static string Panels() { return Screen().Split('\n')[1].Trim(); }

    [Fact]
    public void LaunchStartsAdsUmengAndFillsTheLevelPages()
    {
        Launch();
        string printed = Printed();
        // Launch initialises only the CSJ banner and interstitial, and it starts Umeng.
        Assert.Equal(new[] { "[android] InitAd(1, YOUR_CSJ_APP_ID, YOUR_CSJ_BANNER_AD_ID)", "[android] InitAd(2, YOUR_CSJ_APP_ID, YOUR_CSJ_INTERSTITIAL_AD_ID)" }, Lines(printed, "[android]"));
        Assert.Contains("[umeng] StartWithAppKeyAndChannelId(YOUR_UMENG_APP_KEY, TapTap)", printed);
        // Each launch adds one to the launch count.
        Assert.Equal(1, MainCommonDefine.GetQiDongCiShu());
        Assert.Equal("panels: StartPanel", Panels());
        Run("click Start");
        string screen = Screen();
        for (int map = 5; map <= 9; map++)
        {
            Assert.Contains("PassText" + map + ": 0 / 3", screen);
            // Each map page holds 25 level buttons, and three of them carry LevelSelectLLK,
            // matching the 3 levels in its pass text.
            Transform buttons = Gm.mapSlectList[map - 5].transform.GetChild(0).GetChild(0);
            Assert.Equal(25, buttons.childCount);
            Assert.Equal(3, Enumerable.Range(0, 25).Count(i => buttons.GetChild(i).GetComponent<LevelSelectLLK>() != null));
        }
    }

    [Fact]
    public void ReviewPromptComesFromTheSecondLaunchUntilItIsAnswered()
    {
        Launch();
        // The review prompt is skipped on the first launch and shown from the second. It stops
        // once the dialog answers with button 1.
        Assert.DoesNotContain("ShowPingLun", Printed());
        NewProcess();
        Launch();
        Assert.Contains("[android] ShowPingLun(YOUR_APP_STORE_ID)", Printed());
        Run("send DialogController DoDialogCallBack 1");
        NewProcess();
        Launch();
        Assert.DoesNotContain("ShowPingLun", Printed());
        Assert.Equal(3, MainCommonDefine.GetQiDongCiShu());
    }

    [Fact]
    public void StartDemoFillsItsBoardAndStartsAgain()
    {
        Launch();
        Run("wait 0.6");
        // The 5x5 demo board starts with 10 dots (five pairs) and 15 empty cells. It fills every
        // cell within 200 steps of 0.1 s, then starts over on an emptied board 1.5 s later.
        Assert.Equal(15, Rows().Count(c => c == '.'));
        Assert.Equal(10, Rows().Count(char.IsUpper));
        for (int i = 0; i < 200 && Rows().Contains('.'); i++) Run("wait 0.1");
        Assert.DoesNotContain('.', Rows());
        Assert.Contains('a', Rows());
        Run("wait 1.5");
        Assert.Equal(15, Rows().Count(c => c == '.'));
        Assert.Equal(25, Gm.startPanel.sAreaImageHolder.childCount);
    }

    [Fact]
    public void LevelPanelTurnsPagesAndReturnRestartsTheDemo()
    {
        Launch();
        Run("click Start", "wait 0.1");
        LevelPanelLLK level = Gm.levelPanel;
        // Five map pages plus the random page make six. The left button is hidden on the first
        // page and the right one on the last.
        Assert.Contains("PageText: 1/6", Screen());
        Assert.False(level.leftPanelTurnButtonGo.activeSelf);
        Run("click Right", "wait 0.6");
        Assert.Contains("PageText: 2/6", Screen());
        Assert.Contains("PageTitle: 6x6", Screen());
        // Unity's ScrollRect moves the content by the normalized position times its width less the view.
        float page = Gm.levelPanelRectTra.sizeDelta.x;
        // Page n moves the content by n-1 page widths: one width here and five on page 6.
        Assert.Equal(page, (level.panelScrollRect.content.sizeDelta.x - page) * level.panelScrollRect.horizontalNormalizedPosition, 1);
        Assert.True(level.leftPanelTurnButtonGo.activeSelf && level.rightPanelTurnButtonGo.activeSelf);
        Run("click Left", "wait 0.6");
        Assert.Contains("PageText: 1/6", Screen());
        // Two swipes with no wait between them turn only one page, and a 100-unit swipe leaves the
        // page as it is.
        Run("swipe -600 0", "swipe -600 0", "wait 0.6");
        Assert.Contains("PageText: 2/6", Screen());
        Run("swipe 100 0", "wait 0.6");
        Assert.Contains("PageText: 2/6", Screen());
        for (int i = 0; i < 4; i++) Run("click Right", "wait 0.6");
        Assert.Contains("PageText: 6/6", Screen());
        Assert.Contains("PageTitle: Random", Screen());
        Assert.False(level.rightPanelTurnButtonGo.activeSelf);
        Assert.Equal(5 * page, (level.panelScrollRect.content.sizeDelta.x - page) * level.panelScrollRect.horizontalNormalizedPosition, 1);
        Run("click LevelReturn", "wait 0.6");
        Assert.DoesNotContain("LevelPanel", Panels());
        Assert.Contains("StartPanel", Panels());
        // Returning closes the level panel and restarts the demo, whose board shows 10 dots again.
        Assert.Equal(10, Rows().Count(char.IsUpper));
    }

    [Fact]
    public void ChoosingALevelShowsItsBoard()
    {
        Launch();
        Run("click Start", "click 7/2");
        // Map 7 gives a 7x7 board with seven pairs of dots, each letter appearing exactly twice.
        string[] rows = Rows().Split('/');
        Assert.Equal(7, rows.Length);
        Assert.All(rows, r => Assert.Equal(7, r.Length));
        Assert.Equal(14, string.Concat(rows).Count(char.IsUpper));
        Assert.All(string.Concat(rows).Where(char.IsUpper).GroupBy(c => c), g => Assert.Equal(2, g.Count()));
        Assert.Contains("LevelText: Level2", Screen());
        Assert.Contains("MapText: 7x7", Screen());
    }

    [Fact]
    public void EachHintShowsOneMorePathShortestFirst()
    {
        Launch();
        Run("click Start", "click 6/1");
        var paths = Solution(6, 1);
        Run("click Tips", "wait 2");
        // A hint draws one line per step of a path (its cell count less one), shortest path first,
        // and each further hint adds the next path.
        Assert.Equal(paths[0].Count - 1, Board.lineImageList.Count);
        Run("click Tips", "wait 2");
        Assert.Equal(paths[0].Count + paths[1].Count - 2, Board.lineImageList.Count);
    }

    [Fact]
    public void BoardRestartClearsThePathsAndReturnLeavesTheBoard()
    {
        Launch();
        Run("click Start", "click 5/1");
        Drag(Solution(5, 1)[0]);
        // Restart drops every path. The level panel stays open beneath the game panel until
        // GameReturn.
        Assert.Contains('a', Rows());
        Run("click GameRestart");
        Assert.Empty(Board.playerPathList);
        Assert.DoesNotContain(Rows(), char.IsLower);
        Assert.Contains("LevelPanel GamePanel", Panels());
        Run("click GameReturn");
        Assert.DoesNotContain("GamePanel", Panels());
    }

    [Fact]
    public void RandomLevelDrawsEveryLevelOfTheMaps()
    {
        Launch();
        Run("click Start");
        var levels = Enumerable.Range(0, 60).Select(i =>
        {
            Run("click Random");
            // Each Random click picks a map from 5 to 9 and builds a board of mapCount squared
            // cells. Sixty clicks reach all three levels and leave the game-over panel's random
            // group switched on.
            Assert.InRange(CommonDefineLLK.mapCount, 5, 9);
            Assert.Equal(CommonDefineLLK.mapCount * CommonDefineLLK.mapCount, Board.geZiList.Count);
            return CommonDefineLLK.levelCount;
        }).Distinct().OrderBy(l => l);
        Assert.Equal(new[] { 1, 2, 3 }, levels);
        Assert.True(Gm.gameOverPanel.randomGroup.activeSelf);
    }

    [Fact]
    public void SoundButtonsToggleTheSavedFlagIconsAndVolume()
    {
        Launch();
        Run("click Setting", "wait 0.1");
        SettingPanelLLK setting = Gm.settingPanel;
        Assert.False(setting.audioMutePic.activeSelf);
        Run("click Audio");
        // The audio button mutes sound and music together, shows both mute icons and sets the
        // volume to 0. The setting is saved, and BgMusic turns both back on.
        Assert.True(setting.audioMutePic.activeSelf && setting.bgMusicMutePic.activeSelf);
        Assert.Equal(0, Gm.soundController.audioSource.volume);
        NewProcess();
        Launch();
        Assert.Equal(0, Gm.soundController.audioSource.volume);
        Run("click Setting", "click BgMusic");
        Assert.True(MainGameManager.GetSound());
        Assert.False(Gm.settingPanel.audioMutePic.activeSelf || Gm.settingPanel.bgMusicMutePic.activeSelf);
        Assert.Equal(1, Gm.soundController.audioSource.volume);
    }

    [Fact]
    public void RemoveAdShowsTheNativeDialogAndRestoreOnlyClicks()
    {
        Launch();
        Printed();
        Run("click RemoveAd");
        // Removing ads is offered only on iOS, so Android shows a native notice. Restore only
        // plays the button sound.
        Assert.Contains("[android] ShowDialog(去除广告功能暂时仅在iOS上可用，安卓玩家敬请期待！, , 确 定)", Printed());
        Run("click Restore");
        Assert.Equal("[audio] button 1", Printed().Trim());
    }

    [Fact]
    public void HomeLoadsSceneZeroAgainWithoutTheLaunchWork()
    {
        Launch();
        GameManagerLLK first = Gm;
        Printed();
        Run("click Home");
        string printed = Printed();
        // Home reloads scene 0 and destroys the old manager, which Unity's == then reports as
        // null. The launch work (ad init, Umeng start, launch count) does not run again.
        Assert.True(first == null);
        Assert.DoesNotContain("InitAd", printed);
        Assert.DoesNotContain("StartWithAppKey", printed);
        Assert.Equal(1, MainCommonDefine.GetQiDongCiShu());
        Assert.Equal("panels: StartPanel", Panels());
    }

    [Theory]
    [InlineData(SystemLanguage.ChineseSimplified)]
    [InlineData(SystemLanguage.French)]
    public void TitleShowsTheGameNameOfTheChineseTable(SystemLanguage language)
    {
        Application.systemLanguage = language;
        Launch();
        // French falls back to the Chinese table, so both languages show the same rich-text title.
        Assert.Contains("Title: <color=#de10c8>六</color> <color=#f5b805>色</color>", Screen());
    }

    [Fact]
    public void RecommendedGameOpensItsAndroidAddressAndStaysClosed()
    {
        Launch();
        Run("wait 0.2");
        // The recommended-game panel appears 0.2 s after launch with one of two games and a
        // 64-pixel-wide image. Clicking it opens the game's page, sends Umeng event 999 and closes
        // the panel.
        Assert.Contains("TuiJianGame", Panels());
        Assert.Matches("GameName: (星空连线|方块消消)已上线 / <点击下载>", Screen());
        Assert.Equal(64, Scenes.panels.Last().GetComponent<UnityEngine.UI.Image>().sprite.texture.width);
        Printed();
        Run("click TuiJianGame");
        string printed = Printed();
        Assert.Matches(@"\[url\] https://play\.example/(xingkong|fangkuai)", printed);
        Assert.Contains("[umeng] Event(999)", printed);
        Assert.DoesNotContain("TuiJianGame", Panels());

        // Closing the panel keeps it closed for the rest of the process, even after Home reloads
        // the scene.
        NewProcess();
        Launch();
        Run("wait 0.2", "click CloseTuiJian");
        Assert.DoesNotContain("TuiJianGame", Panels());
        Run("click Home", "wait 0.2");
        Assert.DoesNotContain("TuiJianGame", Panels());
    }

    [Fact]
    public void RecommendedGameShowsNothingWithTheServerDown()
    {
        // With no network reachability, neither the panel nor its game name ever appears.
        Application.internetReachability = NetworkReachability.NotReachable;
        Launch();
        Run("wait 0.2");
        Assert.DoesNotContain("TuiJianGame", Panels());
        Assert.DoesNotContain("GameName", Screen());
    }

    [Fact]
    public void UmengHearsPauseResumeAndQuit()
    {
        Launch();
        Printed();
        Run("pause", "resume", "quit");
        // Pause, resume and quit reach Umeng in that order.
        Assert.Equal(new[] { "[umeng] onPause()", "[umeng] onResume()", "[umeng] onKillProcess()" }, Lines(Printed(), "[umeng]"));
    }

    [Fact]
    public void EntrySceneStartsUmengAndItsButtonsAskForTheirScenes()
    {
        Launch();
        Printed();
        Run("scene Entry");
        // The Entry scene starts Umeng with a channel of its own. Its Push button asks for
        // PushDemo, which fails to load, and the load error is printed.
        Assert.Contains("[umeng] StartWithAppKeyAndChannelId(YOUR_UMENG_APP_KEY, umeng)", Printed());
        Run("gui Push");
        Assert.Contains("[error] Scene 'PushDemo' couldn't be loaded", Printed());
    }
}
