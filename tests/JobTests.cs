/*
 * Plays the whole game through Play.Run, which takes a prefs handle from Play.NewPrefs and text
 * commands (click, tap, touch, frames, key, ad) and gives back screen texts: entry 0 after launch
 * and entry k after the k-th command. Running again with the same handle relaunches on the same
 * save. The assertions match pieces of those texts: window fields, player state, brick, gem and
 * line counts, and the clips played in that step.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Each job of the game, played from the start through the built example.</summary>
public class JobTests
{
    /// <summary>
    /// Home clicks the result window's start button, which leads back to the main window.
    /// </summary>
    const string Start = "click UIMainWindow.Btn_OnStartClick";
    const string Next = "click UIGameWindow.Btn_OnNextClick";
    const string Home = "click UIResultWindow.Btn_OnStartClick";
    const string Shop = "click UIMainWindow.Btn_OnSkinWindowClick";

    [Fact]
    public void LaunchSetsUpANewSaveOnceAndALaterLaunchKeepsIt()
    {
        string prefs = Play.NewPrefs();
        // ad 2,1 arrives with no button clicked and still adds ten gems, taking 10 to 20, and a
        // click on a missing object answers Not found; the relaunch below still shows 20, so the
        // starting gems come only on the first launch.
        List<string> first = Play.Run(prefs, "ad 2,1", "click Nothing.Here");
        Assert.Contains("MainWindow: heighestScore=0 jewelText=10", first[0]);
        Assert.Contains("sky=CnTech board=CnTech particles=CnTech model=player_1", first[0]);
        Assert.Contains("jewelText=20", first[1]);
        Assert.Contains("Not found: Nothing.Here", first[2]);
        Assert.Contains("MainWindow: heighestScore=0 jewelText=20", Play.Run(prefs)[0]);
    }

    [Fact]
    public void MainWindowShowsTheBestScoreAndGemsWithTheSavedThemeAndSkin()
    {
        string prefs = Play.NewPrefs();
        // Scores 1, ends the run, buys skin 2 with all 10 gems and picks theme 3; the relaunch
        // reads back 0 gems, StarrySky and player_2.
        Play.Run(prefs, Start, "frames 110", "touch CrossWiseCollision 1", "frames 100", "touch LengthWaysCollision", "frames 100", Next, Home,
            Shop, "click SkinItem.Btn_OnSkinSelectClick 2", "click UISkinWindow.Btn_OnThemeListClick", "click ThemeItem.Btn_OnThemeSelectClick 3");
        string main = Play.Run(prefs)[0];
        Assert.Contains("MainWindow: heighestScore=1 jewelText=0", main);
        Assert.Contains("sky=StarrySky board=StarrySky particles=StarrySky model=player_2", main);
    }

    [Fact]
    public void SoundOffShowsItsMarkSilencesClipsAndHoldsAcrossARelaunch()
    {
        string prefs = Play.NewPrefs();
        // Sound is switched off before Start, so screens 1 to 3 (toggle, Start, tap) play no clip,
        // not even the jump.
        List<string> off = Play.Run(prefs, "click UIMainWindow.Btn_OnSetClick", Start, "tap");
        Assert.Contains("closeObj", off[1]);
        Assert.All(off.GetRange(1, 3), screen => Assert.Contains("Clips: -", screen));
        // The relaunch shows the mark at once; clicking the toggle turns sound back on, and that
        // click already plays _button.
        List<string> again = Play.Run(prefs, "click UIMainWindow.Btn_OnSetClick", Start, "tap");
        Assert.Contains("closeObj", again[0]);
        Assert.DoesNotContain("closeObj", again[1]);
        Assert.Contains("Clips: _button", again[1]);
        Assert.Contains("Clips: jump", again[3]);
    }

    [Fact]
    public void FreeGemsOnTheMainWindowComeOnlyWithASuccessfulAd()
    {
        // ad 2,0 fails, leaving 10 gems and no FreeJewel panel, while ad 2,1 adds 10. The \n ties
        // jewelText=20 to the end of its line, so 200 would not match.
        List<string> s = Play.Run(Play.NewPrefs(), "click UIMainWindow.Btn_OnFreeJewelClick", "ad 2,0", "ad 2,1");
        Assert.Contains("MainWindow: heighestScore=0 jewelText=10 freeJewel", s[2]);
        Assert.DoesNotContain("FreeJewel:", s[2]);
        Assert.Contains("FreeJewel: jewelText=x10", s[3]);
        Assert.Contains("MainWindow: heighestScore=0 jewelText=20\n", s[3]);
    }

    [Fact]
    public void StartingAGameResetsTheTowerAndOpensTheGameWindow()
    {
        // s[6] is after Home, with a Static player and no bricks; the second Start in s[7] is Idle
        // on an empty tower again.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 110", "touch LengthWaysCollision", "frames 100", Next, Home, Start);
        Assert.Contains("GameWindow: scoreCur=0", s[1]);
        Assert.Contains("player=Idle bricks=0", s[1]);
        Assert.Contains("bricks=1", s[2]);
        Assert.Contains("player=Static bricks=0", s[6]);
        Assert.Contains("GameWindow: scoreCur=0", s[7]);
        Assert.Contains("player=Idle bricks=0", s[7]);
    }

    [Fact]
    public void BricksSpawnWhileThePlayerPlays()
    {
        // 200 frames before Start add nothing; after Start there is no brick by frame 78, one by
        // frame 100 (78 + 22) and still one at 155.
        List<string> s = Play.Run(Play.NewPrefs(), "frames 200", Start, "frames 78", "frames 22", "frames 55");
        Assert.Contains("bricks=0", s[1]);
        Assert.Contains("bricks=0", s[3]);
        Assert.Contains("bricks=1", s[4]);
        Assert.Contains("bricks=1", s[5]);
    }

    [Fact]
    public void ATapJumpsAndLandingOnATopScores()
    {
        // The second tap comes mid-jump and plays nothing; the landing scores 1 and plays
        // unPerfectDown.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 110", "tap", "tap", "touch CrossWiseCollision");
        Assert.Contains("player=Jump", s[3]);
        Assert.Contains("Clips: jump", s[3]);
        Assert.Contains("Clips: -", s[4]);
        Assert.Contains("GameWindow: scoreCur=1", s[5]);
        Assert.Contains("player=Idle bricks=1 landed=1", s[5]);
        Assert.Contains("Clips: unPerfectDown", s[5]);
    }

    [Fact]
    public void StraightLandingsOneStepApartGiveRisingCombos()
    {
        // Three landings 100 and 110 frames apart: the score goes 1, 3, 6, the combo +1 then +2,
        // and the clips unPerfectDown, perfect_1, perfect_2.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 170", "touch CrossWiseCollision 1", "frames 100", "touch CrossWiseCollision 2",
            "frames 110", "touch CrossWiseCollision 3");
        Assert.Contains("Clips: unPerfectDown", s[3]);
        Assert.Contains("scoreCur=3 combosText=+1", s[5]);
        Assert.Contains("Clips: perfect_1", s[5]);
        Assert.Contains("scoreCur=6", s[7]);
        Assert.Contains("combosText=+2", s[7]);
        Assert.Contains("Clips: perfect_2", s[7]);
    }

    [Fact]
    public void TouchingASwingingBrickSideKillsAndTheRevivePanelDrains()
    {
        // The numbered side touch right after landing leaves the player Idle; the later one kills.
        // The space after Die keeps DieWait from matching, and ~0.dd needs the ring below one.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 110", "touch CrossWiseCollision 1", "touch LengthWaysCollision 1", "frames 100",
            "touch LengthWaysCollision", "frames 100");
        Assert.Contains("player=Idle", s[4]);
        Assert.Contains("player=Die ", s[6]);
        Assert.Contains("Clips: die flyOut", s[6]);
        Assert.Contains("player=DieWait", s[7]);
        Assert.Matches("reviveRing~0\\.\\d\\d reviveImage", s[7]);
    }

    [Fact]
    public void ASuccessfulReviveAdClearsUnlandedBricksAndPlayGoesOn()
    {
        // A failed revive ad leaves the panel up; a good one brings back an Idle player with only
        // the landed brick and no ring, and 150 frames later a second brick comes.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 110", "touch CrossWiseCollision 1", "frames 100", "touch LengthWaysCollision",
            "frames 100", "click UIGameWindow.Btn_OnReviveClick", "ad 1,0", "ad 1,1", "frames 150");
        Assert.Contains("player=DieWait", s[8]);
        Assert.Contains("reviveRing", s[8]);
        Assert.Contains("player=Idle bricks=1 landed=1", s[9]);
        Assert.DoesNotContain("reviveRing", s[9]);
        Assert.Contains("bricks=2", s[10]);
    }

    [Fact]
    public void ResultShowsEachRunsScoreAndTheMainWindowSavesTheBest()
    {
        // The result shows the best from before the run (0, then 1), while the main window right
        // after Home already shows 1.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 110", "touch CrossWiseCollision 1", "frames 100", "touch LengthWaysCollision",
            "frames 100", Next, Home, Start, "frames 110", "touch LengthWaysCollision", "frames 100", Next);
        Assert.Contains("ResultWindow: scoreCur=1 heigestScore=0", s[7]);
        Assert.Contains("MainWindow: heighestScore=1", s[8]);
        Assert.Contains("ResultWindow: scoreCur=0 heigestScore=1", s[13]);
    }

    [Fact]
    public void EveryTenthBrickCarriesAGemThatGivesOneAndADeathClearsThem()
    {
        // The first 1100 frames bring a gem, taken with eatJewel and gone within 10 frames; the
        // next gem is cleared by the death, and the result adds one gem, so 10 + 1 = 11.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 1100", "touch JewelTrigger", "frames 10", "frames 1000",
            "touch LengthWaysCollision 1", Next, Home);
        Assert.Contains("gems=1", s[2]);
        Assert.Contains("Clips: eatJewel", s[3]);
        Assert.Contains("gems=0", s[4]);
        Assert.Contains("gems=1", s[5]);
        Assert.Contains("gems=0", s[6]);
        Assert.Contains("jewelText=11", s[8]);
    }

    [Fact]
    public void APassLineComesAfterNineBricksAndIsSwappedWhenPassed()
    {
        // No line after 700 frames and one after 1100; passing it plays passLine, and 110 frames
        // later none is counted.
        List<string> s = Play.Run(Play.NewPrefs(), Start, "frames 700", "frames 400", "touch PassLineTrigger", "frames 110");
        Assert.Contains("lines=0", s[2]);
        Assert.Contains("lines=1", s[3]);
        Assert.Contains("Clips: passLine", s[4]);
        Assert.Contains("lines=0", s[5]);
    }

    [Fact]
    public void TheBoardMakesTheJumpingPlayerIdleOnlyBeforeAnyBrick()
    {
        // The board stops a jump only before any landing: Static before Start, Idle after the
        // first tap, still Jump once a brick was landed on.
        List<string> s = Play.Run(Play.NewPrefs(), "touch LoadCollision", Start, "tap", "touch LoadCollision", "frames 110",
            "touch CrossWiseCollision", "tap", "touch LoadCollision");
        Assert.Contains("player=Static", s[1]);
        Assert.Contains("player=Jump", s[3]);
        Assert.Contains("player=Idle", s[4]);
        Assert.Contains("player=Jump", s[8]);
    }

    [Fact]
    public void SkinShopListsBuysRefusesAndWearsSkins()
    {
        // With 10 gems skin 3 is refused and player_1 stays; skin 2 at x10 is bought, worn and
        // marked, leaving 0; Sure closes the tip; the owned skin 1 is worn again with no purchase.
        List<string> s = Play.Run(Play.NewPrefs(), Shop, "click SkinItem.Btn_OnSkinSelectClick 3", "click SkinItem.Btn_OnSkinSelectClick 2",
            "click MessageTipShow.Btn_OnSureClick", "click SkinItem.Btn_OnSkinSelectClick 1");
        Assert.Contains("skinIcon=skin_1 selectImage price=x0 skinIcon=skin_2 hideBroad price=x10", s[1]);
        Assert.Contains("JewelNotEnough:", s[2]);
        Assert.Contains("model=player_1", s[2]);
        Assert.Contains("BuySuccess: skinIcon=skin_2", s[3]);
        Assert.Contains("jewelText=0", s[3]);
        Assert.Contains("skinIcon=skin_2 selectImage price=x10", s[3]);
        Assert.Contains("model=player_2", s[3]);
        Assert.DoesNotContain("BuySuccess:", s[4]);
        Assert.Contains("model=player_1", s[5]);
    }

    [Fact]
    public void ThemesAreMarkedChosenSavedAndSteppedWithB()
    {
        string prefs = Play.NewPrefs();
        // CnTech is marked first; item 3 marks and applies StarrySky; B moves to SnowField, the
        // item listed before it, and a relaunch keeps it.
        List<string> s = Play.Run(prefs, Shop, "click UISkinWindow.Btn_OnThemeListClick", "click ThemeItem.Btn_OnThemeSelectClick 3", "key B");
        Assert.Contains("selectImage themeIcon=CnTech themeIcon=SnowField", s[2]);
        Assert.Contains("themeIcon=SnowField selectImage themeIcon=StarrySky", s[3]);
        Assert.Contains("sky=StarrySky board=StarrySky particles=StarrySky", s[3]);
        Assert.Contains("sky=SnowField board=SnowField particles=SnowField", s[4]);
        Assert.Contains("sky=SnowField", Play.Run(prefs)[0]);
    }

    [Fact]
    public void ShopFreeGemsWaitBehindTheCountDownAndComeWithASuccessfulAd()
    {
        // After 100 frames the countdown reads 04:50 to 04:59 under the baffle; ad 3,0 changes
        // nothing, ad 3,1 adds 10, and 0(4:5\d|5:00) holds whether or not the countdown restarted.
        List<string> s = Play.Run(Play.NewPrefs(), Shop, "frames 100", "click UISkinWindow.Btn_OnFreeJewelClick", "ad 3,0", "ad 3,1");
        Assert.Matches("countDownText=04:5\\d freeJewelObj baffle", s[2]);
        Assert.Contains("SkinWindow: jewelText=10", s[4]);
        Assert.Contains("FreeJewel: jewelText=x10", s[5]);
        Assert.Matches("SkinWindow: jewelText=20 countDownText=0(4:5\\d|5:00) freeJewelObj baffle", s[5]);
    }

    [Fact]
    public void EscapeAsksToExitAndTheExitButtonQuits()
    {
        // Sure closes the exit tip and Escape reopens it; after the exit button quits, the frames
        // command adds no screen, so the five entries are the launch plus four commands.
        List<string> s = Play.Run(Play.NewPrefs(), "key Escape", "click MessageTips.Btn_OnSureClick", "key Escape",
            "click MessageTips.Btn_OnExitGame", "frames 10");
        Assert.Contains("ExitGame:", s[1]);
        Assert.DoesNotContain("ExitGame:", s[2]);
        Assert.Contains("ExitGame:", s[3]);
        Assert.Equal(5, s.Count);
    }
}
