/*
 * Plays boards through input commands (down, enter, up, drag, click, wait) and checks the path
 * list, the cell sprites and colours, and the panels that follow a solved level. In Rows() an
 * upper-case letter is a dot and a lower-case one is a cell crossed by that colour's path. A dot
 * counts as linked when its sprite reads dot1 instead of its animal sprite.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level 5/1, as its board shows it (A to E, shortest path first):
//   A.A..    paths: A 2-1-0, B 5-6-7, C 8-3-4-9-14,
//   B.BC.           D 13-12-11-16-17-18, E 19-24-23-22-21-20-15-10
//   E..DC
//   ...DE
//   .....
public class PlayTests : GameTest
{
    static string Sprite(int cell) { return Board.geZiList[cell].Find("Dian").GetComponent<Image>().sprite.name; }
    static int[] Path(int cell) { return CommonDefineLLK.FindPlayerPath(Board.playerPathList, cell).ToArray(); }
    static Color CellColour(int cell) { return Board.geZiList[cell].GetComponent<Image>().color; }

    [Fact]
    public void SolvingALevelSavesItAndOpensTheGameOverPanel()
    {
        Launch();
        Run("click Start");
        Printed();
        Play(5, 1);
        // Solving plays the pass sound, saves the level and raises the map's count to 1 of its 3
        // levels. The game-over panel appears only one second later.
        Assert.Contains("[audio] pass 1", Printed());
        Assert.True(CommonDefineLLK.IsLevelPass(5, 1));
        Assert.Contains("PassText5: 1 / 3", Screen());
        Assert.True(Gm.mapSlectList[0].goParentTra.Find("1").Find("Passed").gameObject.activeSelf);
        Assert.False(Gm.gameOverPanel.gameObject.activeSelf);
        Run("wait 1");
        Assert.True(Gm.gameOverPanel.gameObject.activeSelf);
        Assert.False(Board.gameObject.activeSelf);
        // The first solved level shows no interstitial and the second one does. After SetRemoveAd
        // none is shown.
        Assert.DoesNotContain("ShowInteractionAd", Printed());

        Run("click OverReturn", "wait 10");
        Play(5, 2);
        Run("wait 1");
        Assert.Contains("[android] ShowInteractionAd()", Printed());

        MainGameManager.SetRemoveAd();
        Run("click OverReturn", "wait 10");
        Play(5, 3);
        Run("wait 1");
        Assert.DoesNotContain("ShowInteractionAd", Printed());
    }

    [Fact]
    public void DownStartsOnADotGoesOnFromAPathAndIgnoresTheRest()
    {
        Launch();
        // A down on an empty cell starts nothing, so the moves after it leave no path.
        Run("click Start", "click 5/1", "down 1", "enter 6", "up");
        Assert.Empty(Board.playerPathList);
        Run("drag 2 1 0");
        Assert.Equal("dot1", Sprite(2));
        Assert.Equal("dot1", Sprite(0));
        Assert.StartsWith("AaA", Rows());

        // A down on a path cell keeps the path up to that cell and goes on from it, so A becomes
        // 2-1-6. Dot 0 falls back to its animal sprite and white, while cell 6 takes A's red, both
        // at 0.3 alpha.
        Run("drag 1 6");
        Assert.StartsWith("AaA../BaB", Rows());
        Assert.Equal("animal0", Sprite(0));
        Assert.Equal(new Color(1, 1, 1, 0.3f), CellColour(0));
        Assert.Equal(new Color(1, 0, 0, 0.3f), CellColour(6));

        // Redrawing A and then pressing dot 0 clears the finished path, which leaves a single
        // entry in the path list.
        Run("drag 2 1 0", "drag 0");
        Assert.StartsWith("A.A", Rows());
        Assert.Equal("animal0", Sprite(2));
        Assert.Single(Board.playerPathList);
    }

    [Fact]
    public void EnterFollowsNeighboursBacksUpCutsOthersAndCompletesAtThePartner()
    {
        Launch();
        // Enter only extends to a neighbour of the path's end: 7 is two cells from 5 and is
        // skipped, then 6 and 7 complete B.
        Run("click Start", "click 5/1", "down 5", "enter 7", "enter 6", "enter 7");
        Assert.Equal(new[] { 5, 6, 7 }, Path(5));
        Assert.Equal("dot1", Sprite(7));
        Run("enter 12", "enter 2");
        Assert.Equal(new[] { 5, 6, 7 }, Path(5));
        // Entering the cell before the end backs up one step and unlinks dot 7.
        Run("enter 6");
        Assert.Equal("animal1", Sprite(7));
        // Another colour's dot blocks the path, so 10 and 13 are skipped while 11 and 12 are
        // added.
        Run("enter 11", "enter 10", "enter 12", "enter 13", "up");
        Assert.Equal(new[] { 5, 6, 11, 12 }, Path(5));
        // A crossing cell 6 cuts B back to the cell before the crossing, which leaves only 5 and
        // unlinks 7 again.
        Run("drag 12 7", "drag 2 1 6");
        Assert.Equal(new[] { 5 }, Path(5));
        Assert.Equal(new[] { 2, 1, 6 }, Path(2));
        Assert.Equal("animal1", Sprite(7));
        Assert.Equal("AaA../BaBC./E..DC/...DE/.....", Rows());
        Assert.Equal(new Color(1, 1, 1, 0.3f), CellColour(11));
    }

    [Fact]
    public void UpFlashesTheOpenEndsUntilTheNextDown()
    {
        Launch();
        Run("click Start", "click 5/1", "drag 5 6", "drag 2 1 0", "wait 0.2");
        Transform line = Board.geZiList[6].GetChild(0);
        // After up, the open end of the unfinished path (cell 6) flashes by scaling its line. The
        // next down stops it and sets the scale back to one.
        Assert.Equal(new[] { 6 }, Board.pointTweenGeziIndexList);
        Assert.NotEqual(Vector3.one, line.localScale);
        Run("down 24", "wait 0.2");
        Assert.Empty(Board.pointTweenGeziIndexList);
        Assert.Equal(Vector3.one, line.localScale);
    }

    [Fact]
    public void HintKeepsWorkingAfterEveryPathIsShown()
    {
        Launch();
        Run("click Start", "click 5/1", "drag 5 6", "wait 0.2");
        for (int i = 0; i < 7; i++) Run("click Tips", "wait 2");
        // Level 5/1 has 2+2+4+5+7 = 20 line segments, so after five hints every path shows and the
        // two extra hints add nothing.
        Assert.Equal(20, Board.lineImageList.Count);
        Assert.Empty(Board.pointTweenGeziIndexList);
        Run("click GameRestart", "click Tips", "wait 1");
        // Restart resets the hint count, so one hint draws A's two segments again. A hint pressed
        // just before Restart leaves no extra lines.
        Assert.Equal(2, Board.lineImageList.Count);
        Run("click Tips", "click GameRestart", "click Tips", "wait 1");
        Assert.Equal(2, Board.lineImageList.Count);
    }

    [Fact]
    public void StartBeforeTheDemoDrawsItsFirstLineLeavesNoStaleBoard()
    {
        Launch();
        Run("wait 0.6", "click Start", "wait 0.1");
        // The demo board is cleared at once even though its first line has not been drawn yet.
        // Returning rebuilds 25 cells and 10 dots.
        Assert.Equal(0, Gm.startPanel.sAreaImageHolder.childCount);
        Assert.Empty(Gm.startPanel.sDianList);
        Run("click LevelReturn", "wait 0.6");
        Assert.Equal(25, Gm.startPanel.sAreaImageHolder.childCount);
        Assert.Equal(10, Gm.startPanel.sDianList.Count);
    }

    [Fact]
    public void GameOverButtons()
    {
        Launch();
        Run("click Start");
        Play(5, 2);
        Run("wait 1", "click NextLevel");
        Assert.Contains("LevelText: Level3", Screen());
        Solve();
        Run("wait 1");
        // Level 3 is the last level of the 5x5 map, so the next-level button is hidden.
        Assert.False(Gm.gameOverPanel.nextLevelButton.activeSelf);
        Run("click OverRestart");
        Assert.Contains("LevelText: Level3", Screen());
        Assert.Empty(Board.playerPathList);
        Solve();
        Run("wait 1", "click OverReturn");
        Assert.False(Gm.gameOverPanel.gameObject.activeSelf || Board.gameObject.activeSelf);

        Run("click Random");
        Solve();
        Run("wait 1", "click NextRandomLevel");
        // RandomCount reads 1 after the first random board and 2 after the second.
        Assert.Contains("RandomCount: 1", Screen());
        Assert.True(Board.gameObject.activeSelf);
        Solve();
        CommonDefineLLK.isCorGoing = false;
        Run("wait 1", "click OverHome");
        Assert.Contains("RandomCount: 2", Screen());
        Assert.True(CommonDefineLLK.isCorGoing);
        Assert.False(Gm.gameOverPanel.gameObject.activeSelf || Gm.gameOverPanel.randomGroup.activeSelf);

        var levels = Enumerable.Range(0, 60).Select(i =>
        {
            Gm.gameOverPanel.OnNextRandomLevelClick();
            return CommonDefineLLK.levelCount;
        }).Distinct().OrderBy(l => l);
        // Sixty next-random draws reach each of the three levels.
        Assert.Equal(new[] { 1, 2, 3 }, levels);
    }
}
