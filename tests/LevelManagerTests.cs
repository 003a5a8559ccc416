/*
 * Each test opens the scene through Scene.Open with prefs passed as KEY=VALUE arguments, drives
 * frames, keys, clicks or touches, and asserts on the lines of the last frame only, because every
 * frame starts by clearing Host.lines. The helpers filter those lines by their leading text, pull
 * a label's text or a drawn rect back out of a line, and click the middle of that rect. The
 * constructor resets the static state first, because xUnit builds a new instance for each test.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// LevelManager's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives LevelManager as the example does: its scene, then frames with keys, clicks and touches,
/// and reads what the frame drew, the prefs and LoadingController.
/// </summary>
public class LevelManagerTests
{
    public LevelManagerTests()
    {
        // Scene.Open only adds to the store and never clears it, so prefs from one test would
        // otherwise reach the next.
        PlayerPrefs.store.Clear();
        LevelManager.subLevelsUnlocked = new int[3];
        LevelManager.starNumbers.Clear();
        LoadingController.targetSceneName = null;
        LoadingController.paramInt = 0;
        LoadingController.gameStatus.currentLevel = 0;
        Application.loadedLevelName = string.Empty;
    }

    /// <summary>
    /// Passing a whole line from an earlier frame also works, since a line starts with itself.
    /// </summary>
    static string[] Drawn(string start)
    {
        return Host.lines.Where(line => line.StartsWith(start)).ToArray();
    }

    static string[] Labels()
    {
        // The text between the first two quote marks: a line reading label "21" skin480.x (10, 20,
        // 30, 40) gives 21.
        return Drawn("label").Select(line => line.Split('"')[1]).ToArray();
    }

    // The page whose dot is the current one; -1 where none is.
    static int CurrentPage()
    {
        // Host.lines holds only the last frame, so only the dots drawn in that frame count.
        return Array.FindIndex(Drawn("texture pageIcons"), line => line.StartsWith("texture pageIcons[1]"));
    }

    // Clicks the middle of the first thing drawn in the last frame whose line starts so.
    static void ClickOn(LevelManager manager, string start)
    {
        var line = Drawn(start)[0];
        // Draw writes rects with at most one decimal, so for "(10, 20, 100, 50)" the click lands
        // at (60, 45).
        var rect = line.Substring(line.LastIndexOf('(') + 1).TrimEnd(')').Split(", ")
            .Select(number => float.Parse(number, CultureInfo.InvariantCulture)).ToArray();
        // Scene.Click runs a frame, so after this call Host.lines holds what that frame drew, and
        // the next ClickOn reads it.
        Scene.Click(manager, rect[0] + rect[2] / 2, rect[1] + rect[3] / 2);
    }

    static void Settle(LevelManager manager)
    {
        // At 1/60 s a frame, 200 frames are about 3.3 s: the tests that call this assert only
        // after the page contents have followed the page dot.
        for (var i = 0; i < 200; i++)
        {
            Scene.Frame(manager);
        }
    }

    static LevelManager OpenShop(params string[] args)
    {
        var manager = Scene.Open(args);
        Scene.Frame(manager);
        // The first level button of the default 480-wide screen; the shop is drawn only in the
        // frame after the click.
        ClickOn(manager, "button \"\" skin480.trans_button");
        Scene.Frame(manager);
        return manager;
    }

    [Fact]
    public void OpensTheChooserFromSavedProgress()
    {
        var manager = Scene.Open("Sublevel_Unlocked=5", "Star_Number=3,2,1");
        // Open starts a new frame just before Start, so this line is all that Start drew.
        Assert.Equal(new[] { "sound audioClip volume 1 pitch 1" }, Host.lines);

        Scene.Frame(manager);
        // Five unlocked and fifteen locked icons make 20 to a page, and with 9 page dots that
        // gives the 540 stars, 180 levels times 3.
        Assert.Equal(5, Drawn("texture sublevelIcons[1]").Length);
        Assert.Equal(15, Drawn("texture sublevelIcons[0]").Length);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Labels());
        // The 6 matches 3 + 2 + 1, the stars saved for the three levels.
        Assert.Equal(6, Drawn("texture starIcons[0]").Length);
        Assert.Equal(3, Drawn("texture starIcons[1]").Length);
        Assert.Equal(9, Drawn("texture pageIcons").Length);
        Assert.Equal(0, CurrentPage());
        // The star total: 6 of 540.
        var bigStar = Host.lines.IndexOf(Drawn("texture BigStar")[0]);
        Assert.Equal(
            new[] { "levelIcons[6]", "levelIcons[10]", "levelIcons[5]", "levelIcons[4]", "levelIcons[0]" },
            Host.lines.Skip(bigStar + 1).Take(5).Select(line => line.Split(' ')[1]));
    }

    [Fact]
    public void RightArrowEasesToTheNextPage()
    {
        var manager = Scene.Open("Sublevel_Unlocked=25");
        Scene.Frame(manager);
        Scene.Key(manager, KeyCode.RightArrow);
        // The dot moves in the key's own frame, while the labels still show page 0 until the page
        // has settled.
        Assert.Equal(1, CurrentPage());
        Assert.Equal("1", Labels()[0]);

        Settle(manager);
        Assert.Equal(new[] { "21", "22", "23", "24", "25" }, Labels());
    }

    [Fact]
    public void SwipesOnAPhoneTurnThePageAndATapDoesNot()
    {
        var manager = Scene.Open("Sublevel_Unlocked=25");
        // Each touch runs its own frame, because NewFrame clears the touches: a 300 px move to the
        // left turns the page forward.
        Scene.Touch(manager, TouchPhase.Began, 400);
        Scene.Touch(manager, TouchPhase.Ended, 100);
        Settle(manager);
        Assert.Equal(1, CurrentPage());
        Assert.Equal("21", Labels()[0]);

        Scene.Touch(manager, TouchPhase.Began, 100);
        Scene.Touch(manager, TouchPhase.Ended, 100);
        Assert.Equal(1, CurrentPage());

        Scene.Touch(manager, TouchPhase.Began, 100);
        Scene.Touch(manager, TouchPhase.Ended, 400);
        Assert.Equal(0, CurrentPage());
    }

    [Fact]
    public void FirstFrameScrollsToThePageOfLastplay()
    {
        // At 20 levels a page, 45 falls on page 2.
        var manager = Scene.Open("lastplay=45");
        Scene.Frame(manager);
        Assert.Equal(2, CurrentPage());
    }

    [Fact]
    public void PickingAnUnlockedLevelOpensTheShop()
    {
        var manager = Scene.Open("1", "Sublevel_Unlocked=0,3");
        Scene.Frame(manager);
        var levels = Drawn("button \"\" skin480.trans_button");

        // With 3 sub-levels unlocked, index 2 is the third level and index 5 is past the unlocked
        // ones.
        ClickOn(manager, levels[5]);
        Scene.Frame(manager);
        Assert.Empty(Drawn("texture shopBackground"));
        Assert.Equal(0, LoadingController.paramInt);

        ClickOn(manager, levels[2]);
        Scene.Frame(manager);
        Assert.Single(Drawn("texture shopBackground"));
        Assert.Equal(1, LoadingController.paramInt);
        Assert.Equal(2, LoadingController.gameStatus.currentLevel);
    }

    [Fact]
    public void BuySavesTheBalanceAndAddsTheBombsToTheStock()
    {
        var manager = OpenShop("Sublevel_Unlocked=1", "Total_Coin=450", "Bomb_Cross=2", "Bomb_XX=4");
        var addBombs = Drawn("texture addBombIcon");
        // The icons are found in the frame before these clicks, so they must stay where they are
        // in later frames.
        ClickOn(manager, addBombs[0]);
        ClickOn(manager, addBombs[2]);
        // 50 coins are left: B, at 200, is refused.
        ClickOn(manager, addBombs[1]);
        ClickOn(manager, "texture buyButtoun");

        // 450 less the 400 spent on the two bombs leaves 50; Bomb_Cross goes from 2 to 3, and
        // Bomb_3H3V, never saved, becomes 1.
        Assert.Equal("50", PlayerPrefs.store[Const.KEY_TOTAL_COIN]);
        Assert.Equal("3", PlayerPrefs.store[Const.KEY_BOMB_CROSS]);
        Assert.Equal("4", PlayerPrefs.store[Const.KEY_BOMB_XX]);
        Assert.Equal("1", PlayerPrefs.store[Const.KEY_BOMB_3H3V]);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("EasyClixClassic", LoadingController.targetSceneName);
    }

    [Fact]
    public void NoBuySavesNothing()
    {
        var manager = OpenShop("Sublevel_Unlocked=1", "Total_Coin=450");
        ClickOn(manager, "texture addBombIcon");
        ClickOn(manager, "texture noBuyButton");

        // No buy leaves the coins and bombs as they were yet still loads the next scene.
        Assert.Equal("450", PlayerPrefs.store[Const.KEY_TOTAL_COIN]);
        Assert.False(PlayerPrefs.store.ContainsKey(Const.KEY_BOMB_CROSS));
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("EasyClixClassic", LoadingController.targetSceneName);
    }

    [Theory]
    [InlineData("back button")]
    [InlineData("Escape")]
    public void LeavingAsksForLevelMainByWayOfLoading(string way)
    {
        var manager = Scene.Open();
        Scene.Frame(manager);
        if (way == "Escape")
        {
            Scene.Key(manager, KeyCode.Escape);
        }
        else
        {
            ClickOn(manager, "button \"\" skin480.back_button");
        }
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("LevelMain", LoadingController.targetSceneName);
    }

    [Fact]
    public void UpgradeButtonShowsTheNoticeAndYesClosesIt()
    {
        var manager = Scene.Open();
        Scene.Frame(manager);
        ClickOn(manager, "button \"\" skin480.upgrade_button");
        Scene.Frame(manager);
        Assert.Single(Drawn("box \"Opp!You must upgrade to full version to play this level!\""));
        // While the notice is shown, the upgrade button is not drawn at all.
        Assert.Empty(Drawn("button \"\" skin480.upgrade_button"));

        ClickOn(manager, "button \"YES\"");
        Scene.Frame(manager);
        Assert.Empty(Drawn("box"));
        Assert.Single(Drawn("button \"\" skin480.upgrade_button"));
    }

    [Fact]
    public void OpeningAgainKeepsHigherUnlocksAndTheStarsWhenNoneAreSaved()
    {
        Scene.Open("Sublevel_Unlocked=10", "Star_Number=3,2,1");
        // Prefs and LevelManager's static state both carry over between opens within one test, and
        // only the constructor resets them.
        var manager = Scene.Open("Sublevel_Unlocked=3", "Star_Number=");
        Scene.Frame(manager);
        Assert.Equal(10, Drawn("texture sublevelIcons[1]").Length);
        Assert.Equal(9, Drawn("texture starIcons").Length);
    }

    [Theory]
    [InlineData("480x800", "skin480")]
    [InlineData("481x800", "skin")]
    public void ScreensUpTo480WideTakeSkin480(string screen, string skin)
    {
        var manager = Scene.Open(screen, "Sublevel_Unlocked=1");
        Scene.Frame(manager);
        // Draw prefixes each style with the skin name, so this checks the skin chosen at the
        // 480-pixel limit.
        Assert.All(Drawn("button").Concat(Drawn("label")), line => Assert.Contains(" " + skin + ".", line));
    }

    [Fact]
    public void PagingStopsAtTheFirstAndLastPage()
    {
        var manager = Scene.Open();
        Scene.Key(manager, KeyCode.LeftArrow);
        Assert.Equal(0, CurrentPage());

        // 179 is the last level, on page 8, the last of the 9 pages.
        manager = Scene.Open("lastplay=179");
        Settle(manager);
        Assert.Equal(8, CurrentPage());
        Scene.Key(manager, KeyCode.RightArrow);
        Assert.Equal(8, CurrentPage());
    }

    [Fact]
    public void LastplayThatIsNoNumberScrollsNowhere()
    {
        var manager = Scene.Open("lastplay=level 3");
        Scene.Frame(manager);
        // Two frames give a scroll the time to start.
        Scene.Frame(manager);
        Assert.Equal(0, CurrentPage());
    }
}
