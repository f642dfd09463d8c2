/*
 * Checks the rules of the game's managers and helpers one call at a time. Each test class calls
 * World.Fresh in its constructor, and xUnit builds a new instance for every test, so each test
 * begins from World.Fresh; SkinRules also runs World.Loading. Tests reach singletons through
 * Instance, read saved values back through PlayerPrefs, and run frames through EngineHost where a
 * component needs its start-up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScoreAndGemRules
{
    public ScoreAndGemRules()
    {
        World.Fresh();
    }

    [Fact]
    public void PrefectAddScoreGivesNoBonusAPlainBonusOrTheCappedBonus()
    {
        ScoreMgr score = ScoreMgr.Instance;
        // Gives no bonus for 0, 3 for 4 and a capped 5 for 16; the running score takes the
        // returned amount, staying 0 and then reaching 3.
        Assert.Equal(0, score.PrefectAddScore(0));
        Assert.Equal(0, score.PlayerScore);
        Assert.Equal(3, score.PrefectAddScore(4));
        Assert.Equal(3, score.PlayerScore);
        Assert.Equal(5, score.PrefectAddScore(16));
    }

    [Fact]
    public void SaveHistoryScoreKeepsTheBetterScoreAndEndsTheRun()
    {
        ScoreMgr score = ScoreMgr.Instance;
        // The best stays 7 after a later run of 3, and each SaveHistoryScore resets the running
        // score to 0.
        score.AddScore(7);
        score.SaveHistoryScore();
        score.AddScore(3);
        score.SaveHistoryScore();
        Assert.Equal(7, score.GetHistoryScore());
        Assert.Equal(0, score.PlayerScore);
    }

    [Fact]
    public void SpendingMoreThanTheBalanceIsRefusedAndBuyReportsBothOutcomes()
    {
        // InitData sets 10 gems; SpendJewel(11) is refused, Buy(4) succeeds leaving 6, and Buy(7)
        // then reports false without changing the balance.
        JewelMgr.Instance.InitData();
        Assert.Equal(10, JewelMgr.Instance.Jewel);
        Assert.False(JewelMgr.Instance.SpendJewel(11));
        List<bool> outcomes = new List<bool>();
        ExpendMgr.Instance.Buy(4, outcomes.Add);
        ExpendMgr.Instance.Buy(7, outcomes.Add);
        Assert.Equal(new[] { true, false }, outcomes);
        Assert.Equal(6, JewelMgr.Instance.Jewel);
    }
}

public class SkinRules
{
    private const string StatusKey = "Key_StackJump_SkinStatus";

    public SkinRules()
    {
        World.Fresh();
        World.Loading();
    }

    [Fact]
    public void SkinConfigResetThenLooksUpByIndex()
    {
        SkinConfig config = StartGame.Instance._skinConfig;
        // Skin 4 costs 50 gems; index 7 gives null, and the config counts 6 skins.
        SkinItemInfo info = config.GetSkinInfo(4);
        Assert.Equal(("skin_4", SkinType.Jewel, "player_4", 50), (info.iconName, info.getType, info.modeName, info.price));
        Assert.Null(config.GetSkinInfo(7));
        Assert.Equal(6, config.GetSkinNum());
    }

    [Fact]
    public void FirstLaunchGrantsSkinOneAndSavesTheStatusString()
    {
        // The status string is the current skin, a colon, then one index,flag; pair per owned
        // skin: a first launch gives 1:1,1; and AddSkin(3) gives 3:1,1;3,1; making 3 current. The
        // unknown 9 is neither owned nor worn, and switching back to 1 changes only the prefix.
        StartGame.isFirstGame = true;
        SkinMgr skins = SkinMgr.Instance;
        skins.LoadSkinStatus();
        Assert.Equal("1:1,1;", PlayerPrefs.GetString(StatusKey));
        skins.AddSkin(3);
        Assert.Equal("3:1,1;3,1;", PlayerPrefs.GetString(StatusKey));
        skins.AddSkin(9);
        skins.SwitchSkin(9);
        Assert.Equal(3, skins.CurSkinIndex);
        Assert.False(skins.IsOwnSkin(9));
        skins.SwitchSkin(1);
        Assert.Equal("1:1,1;3,1;", PlayerPrefs.GetString(StatusKey));
    }

    [Fact]
    public void LaterLaunchParsesTheSavedStringWithOrWithoutPrefixKeepingTheFirstOfDuplicates()
    {
        StartGame.isFirstGame = false;
        // The duplicate 2 keeps its first flag, 1, and the current skin comes from the saved index
        // 2; the second string has no prefix and still loads skin 4 alone.
        PlayerPrefs.SetString(StatusKey, "2:2,1;5,1;2,0;");
        PlayerPrefs.SetInt("Key_StackJump_CurSkinIndex", 2);
        SkinMgr.Instance.LoadSkinStatus();
        Assert.Equal(new[] { 2, 5 }, SkinMgr.Instance.dicSkins.Keys.OrderBy(k => k));
        Assert.Equal(1, SkinMgr.Instance.dicSkins[2]);
        Assert.Equal(2, SkinMgr.Instance.CurSkinIndex);

        PlayerPrefs.SetString(StatusKey, "4,1;");
        SkinMgr.Instance.LoadSkinStatus();
        Assert.Equal(new[] { 4 }, SkinMgr.Instance.dicSkins.Keys);
    }

    [Fact]
    public void TaskGrantsAndWearsASkinAndOnlyTheCurrentThemeIsOwned()
    {
        StartGame.isFirstGame = true;
        SkinMgr skins = SkinMgr.Instance;
        skins.LoadSkinStatus();
        // Skin 5 is granted and saved as current; 8, past the six configured skins, leaves the
        // saved index at 5.
        skins.TaskToGetSkin(5);
        skins.TaskToGetSkin(8);
        Assert.True(skins.IsOwnSkin(5));
        Assert.Equal(5, PlayerPrefs.GetInt("Key_StackJump_CurSkinIndex"));

        skins.InitData();
        // Theme ownership follows the current scene type, so after the switch only StarrySky
        // counts as owned.
        Assert.True(skins.IsOwnTheme(SceneType.CnTech));
        skins.SetSceneType(SceneType.StarrySky);
        Assert.True(skins.IsOwnTheme(SceneType.StarrySky));
        Assert.False(skins.IsOwnTheme(SceneType.CnTech));
    }

    [Fact]
    public void AWornModelSitsAtThePlayersModelAnchor()
    {
        // The prefab stays inactive as a template; the wearer is activated only after
        // playerModePos is set, and the cloned model must sit on that anchor at (3, 4, 0).
        GameObject prefab = new GameObject("player_1");
        prefab.SetActive(false);
        StartGame.Instance._playerModeListConfig = new PlayerModeListConfig { playerModeList = new List<GameObject> { prefab } };
        StartGame.Instance._playerModeListConfig.Deserialize();
        PlayerControl.Instance = World.Inactive<PlayerControl>("Player");
        PlayerModeSystem skin = World.Inactive<PlayerModeSystem>("PlayerModel");
        skin.playerModePos = new GameObject("playerModePos").transform;
        skin.playerModePos.position = new Vector3(3, 4, 0);
        skin.gameObject.SetActive(true);
        skin.SetSkinComponent(1);
        Assert.Equal(skin.playerModePos.position, skin.playerModer.transform.position);
    }

    [Fact]
    public void EveryThemeGroupBuildsItsOwnThemeList()
    {
        // Both groups share one inactive template with five icon sprites, and after one frame each
        // must hold its own five items.
        GameObject template = new GameObject("ThemeItem");
        template.SetActive(false);
        ThemeItem item = template.AddComponent<ThemeItem>();
        item.selectImage = new GameObject("selectImage");
        item.themeIcon = template.AddComponent<UnityEngine.UI.Image>();
        item.iconSprites = new Sprite[5];
        ThemeGroup[] groups = { new GameObject("themeObj").AddComponent<ThemeGroup>(), new GameObject("themeObj").AddComponent<ThemeGroup>() };
        foreach (ThemeGroup group in groups)
        {
            group.themeItemObj = template;
        }
        EngineHost.Frame(0.02f);
        Assert.All(groups, group => Assert.Equal(5, group.themeItems.Count));
    }
}

public class EventAndAndroidRules
{
    public EventAndAndroidRules()
    {
        World.Fresh();
    }

    [Fact]
    public void EventDictionariesRunInRegistrationOrderAndForgetRemovedHandlers()
    {
        List<string> log = new List<string>();
        // Execute on a code with no handlers does nothing; a and b run in the order registered,
        // and removal drops just the removed one, so the log reads a b b.
        EventDictionary<int> plain = EventDictionary<int>.Create();
        Action a = () => log.Add("a");
        Action b = () => log.Add("b");
        plain.Execute(1);
        plain.RegistEvent(1, a);
        plain.RegistEvent(1, b);
        plain.Execute(1);
        plain.RemoveEvent(1, a);
        plain.Execute(1);
        plain.RemoveEvent(1, b);
        plain.Execute(1);
        Assert.Equal("a b b", string.Join(" ", log));

        log.Clear();
        EventDictionary<int, bool> typed = EventDictionary<int, bool>.Create();
        Action<bool> c = v => log.Add("c" + v);
        typed.Execute(1, true);
        typed.RegistEvent(1, c);
        // A null handler is accepted and skipped when the code runs; after Clear nothing runs,
        // giving cTrue dTrue dFalse.
        typed.RegistEvent(1, null);
        typed.RegistEvent(1, v => log.Add("d" + v));
        typed.Execute(1, true);
        typed.RemoveEvent(1, c);
        typed.Execute(1, false);
        typed.Clear();
        typed.Execute(1, true);
        Assert.Equal("cTrue dTrue dFalse", string.Join(" ", log));
    }

    [Fact]
    public void AndroidCallBackRoutesEachIdWithItsFlagAndIgnoresUnknownIds()
    {
        ADControl ad = World.Inactive<ADControl>("AD");
        List<string> got = new List<string>();
        ad.EventDic.RegistEvent(EventCode.Revive, v => got.Add("revive " + v));
        ad.EventDic.RegistEvent(EventCode.FreeJewel, v => got.Add("free " + v));
        ad.EventDic.RegistEvent(EventCode.ShopFreeJewel, v => got.Add("shop " + v));
        // Answers are id,flag: 1 revive, 2 free gems and 3 shop gems, with 1 for true and 0 for
        // false; id 4 has no route and adds nothing.
        foreach (string answer in new[] { "1,1", "1,0", "2,1", "2,0", "3,1", "3,0", "4,1" })
        {
            ad.AndroidCallBack(answer);
        }
        Assert.Equal(new[] { "revive True", "revive False", "free True", "free False", "shop True", "shop False" }, got);
    }

    [Fact]
    public void AndroidUtilFallsBackToItsDefaultsOffAndroid()
    {
        // Off Android each call gives its fallback: three zeros from HideButton and 0 from OnExit
        // and ReviveSelf.
        Assert.Equal(new[] { 0, 0, 0 }, AndroidUtil.Instance.HideButton());
        Assert.Equal(0, AndroidUtil.Instance.OnExit());
        Assert.Equal(0, AndroidUtil.Instance.ReviveSelf());
    }

    [Fact]
    public void MissionRecordsMergeSaveWithTrailingCommasAndSurviveARelaunch()
    {
        // A temporary prefs file makes every set a real file write; Init resets the play count
        // from 4 to 0, and SaveRecord writes each id with a trailing comma, giving 3,7,.
        string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "prefs.txt");
        EngineHost.SetPlayerPrefsFile(file);
        PlayerPrefs.SetInt(MissionMgr.Key_PlayGameTimes, 4);
        MissionMgr.Instance.Init();
        Assert.Equal(0, PlayerPrefs.GetInt(MissionMgr.Key_PlayGameTimes));
        MissionMgr.Instance._recordGot.Add(3);
        MissionMgr.Instance._recordGot.Add(7);
        MissionMgr.Instance.SaveRecord();
        Assert.Equal("3,7,", PlayerPrefs.GetString(MissionMgr.Key_RecordGot));

        // Opening the same file again, as a relaunch would, brings the saved records back;
        // LoadRecord merges them with the 9 already held rather than replacing it, giving 3, 7, 9.
        EngineHost.SetPlayerPrefsFile(file);
        MissionMgr relaunched = new MissionMgr();
        relaunched._recordGot.Add(9);
        relaunched.LoadRecord();
        Assert.Equal(new[] { 3, 7, 9 }, relaunched._recordGot.OrderBy(i => i));
    }
}
