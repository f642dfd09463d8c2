/*
 * Checks scene components one at a time: each test starts with World.Fresh, builds only the
 * objects a component needs, often leaving them inactive through World.Inactive while fields are
 * set, then drives the component with direct calls or EngineHost frames and reads its fields, its
 * children or World.Log output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneRules
{
    public SceneRules()
    {
        World.Fresh();
    }

    [Fact]
    public void ShopCountDownShowsTheTimeLeftUnderTheBaffleThenOpens()
    {
        UISkinWindow shop = World.Inactive<UISkinWindow>("SkinWindow");
        shop.countDownText = World.NewText("countDownText");
        shop.baffle = new GameObject("baffle");
        // The countdown runs five minutes from the saved time: 100 s ago leaves 200 s, shown as
        // 03:20, or 03:19 if a second ticks; six minutes ago shows 00:00 and lowers the baffle.
        PlayerPrefs.SetString(StartGame.Key_StackJump_CountDownTime, DateTime.Now.AddSeconds(-100).ToString());
        shop.CountDownTime();
        Assert.Contains(shop.countDownText.text, new[] { "03:19", "03:20" });
        Assert.True(shop.baffle.activeSelf);

        PlayerPrefs.SetString(StartGame.Key_StackJump_CountDownTime, DateTime.Now.AddMinutes(-6).ToString());
        shop.CountDownTime();
        Assert.Equal("00:00", shop.countDownText.text);
        Assert.False(shop.baffle.activeSelf);
    }

    [Fact]
    public void ResultWindowAsksForAnAdOnEveryThirdOpening()
    {
        ADControl.Instance = World.Inactive<ADControl>("AD");
        UIResultWindow result = World.Inactive<UIResultWindow>("ResultWindow");
        result.scoreCur = World.NewText("scoreCur");
        result.heigestScore = World.NewText("heigestScore");
        List<int> adOpenings = new List<int>();
        for (int opening = 1; opening <= 6; opening++)
        {
            // Each opening activates the window, and an ad request shows in the log as
            // ADLocation...... with the numeric location; only openings 3 and 6 ask.
            string log = World.Log(() => result.gameObject.SetActive(true));
            result.gameObject.SetActive(false);
            if (log.Contains("ADLocation......" + (int)ADLocation.ResultWindow))
            {
                adOpenings.Add(opening);
            }
        }
        Assert.Equal(new[] { 3, 6 }, adOpenings);
    }

    [Fact]
    public void ScreenPointsAndTheCameraView()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        CameraControl view = cam.AddComponent<CameraControl>();
        // A point 10 ahead is in view; one 50 to the side or 10 behind is not.
        Assert.True(view.IsInView(new Vector3(0, 0, 10)));
        Assert.False(view.IsInView(new Vector3(50, 0, 10)));
        Assert.False(view.IsInView(new Vector3(0, 0, -10)));

        CentralPosition tower = World.Inactive<CentralPosition>("Tower");
        tower._canvas = new GameObject("Canvas").AddComponent<Canvas>();
        CanvasScaler scaler = tower._canvas.gameObject.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(360, 640);
        tower._mainCamera = camera;
        GameObject point = new GameObject("point");
        point.transform.position = new Vector3(0, 0, 10);
        // A point straight ahead maps to the middle of the 360 by 640 reference resolution, (180,
        // 320), to two decimals.
        Vector3 ui = tower.GetUIPoint(point.transform);
        Assert.Equal(180f, ui.x, 2);
        Assert.Equal(320f, ui.y, 2);
    }

    [Fact]
    public void AGemFliesOnlyToAnIdlePlayerNearItAndADeathClearsGems()
    {
        PlayerControl.Instance = World.Inactive<PlayerControl>("Player");
        PlayerControl.Instance.state = PlayerState.Idle;
        GameObject brick = new GameObject("brick");
        GameObject near = new GameObject("near");
        GameObject far = new GameObject("far");
        foreach (GameObject gem in new[] { near, far })
        {
            gem.transform.SetParent(brick.transform);
            // near sits at y 1.5 and far at 5; over ten 0.1 s frames only near leaves the brick
            // and flies, ending at y 0.5, while far stays where it was.
            gem.transform.position = new Vector3(0, gem == near ? 1.5f : 5f, 0);
            gem.AddComponent<JewelTrigger>();
        }
        for (int frame = 0; frame < 10; frame++)
        {
            EngineHost.Frame(0.1f);
        }
        Assert.Null(near.transform.parent);
        Assert.Equal(0.5f, near.transform.position.y, 3);
        Assert.Equal(brick.transform, far.transform.parent);
        Assert.Equal(5f, far.transform.position.y, 3);

        // Once the player is in Die, one frame destroys both gems, and a destroyed object tests
        // false as a Unity bool.
        PlayerControl.Instance.state = PlayerState.Die;
        EngineHost.Frame(0.1f);
        Assert.False(near || far);
    }

    [Fact]
    public void PassLinesComeAfter9And21And45BricksTenAbove()
    {
        CentralPosition.Instance = World.Inactive<CentralPosition>("Tower");
        GameObject prefab = new GameObject("PassLine");
        prefab.SetActive(false);
        CreatePassLine lines = new GameObject("PassLines").AddComponent<CreatePassLine>();
        lines.passLinePrefab = prefab;
        // Each count runs one frame; 10, 22 and 46 add nothing, and each line sits ten above its
        // count: 9 + 10 = 19, 21 + 10 = 31, 45 + 10 = 55.
        foreach (int bricks in new[] { 9, 10, 21, 22, 45, 46 })
        {
            CentralPosition.Instance.currentNum = bricks;
            EngineHost.Frame(0.02f);
        }
        Assert.Equal(new[] { 19f, 31f, 55f }, Enumerable.Range(0, lines.transform.childCount).Select(i => lines.transform.GetChild(i).localPosition.y));
    }

    [Fact]
    public void PendantHangsOnItsObjectAndEffectsGoAfterFiveSeconds()
    {
        GameObject pendant = new GameObject("pendant");
        PandentCreate board = new GameObject("board").AddComponent<PandentCreate>();
        board.pandent = new[] { pendant };
        GameObject effect = new GameObject("effect");
        effect.AddComponent<DestroyGameObject>();
        // After five one-second frames the board holds a clone of the pendant and the effect still
        // exists; the sixth second removes it.
        for (int second = 0; second < 5; second++)
        {
            EngineHost.Frame(1f);
        }
        Assert.Equal("pendant(Clone)", board.transform.GetChild(0).gameObject.name);
        Assert.True(effect);
        EngineHost.Frame(1f);
        Assert.False(effect);
    }

    [Fact]
    public void ClickLogFindsTheFirstSumPastItsNumberOncePerLeftClickUntilARightClick()
    {
        // A left click logs num and the i with (i - 1) * i / 2 <= num < i * (i + 1) / 2, so num 10
        // gives i 5 (10 <= 10 < 15); a second left click logs nothing until a right click rearms
        // it.
        new GameObject("Test").AddComponent<Test>();
        Func<int, string> click = button => World.Log(() =>
        {
            EngineHost.PressMouseButton(button);
            EngineHost.Frame(0.02f);
        });
        string log = click(0);
        int num = int.Parse(Regex.Match(log, @"num === (\d+)").Groups[1].Value);
        int i = int.Parse(Regex.Match(log, @"i === (\d+)").Groups[1].Value);
        Assert.True(i * (i + 1) / 2 > num && (i - 1) * i / 2 <= num);
        Assert.Equal("", click(0));
        click(1);
        Assert.Contains("num ===", click(0));
    }

    [Fact]
    public void WindowMountCreatesAWindowFromItsPrefabAtItsLocalOriginAndShowsItAlone()
    {
        foreach (UIWindowID id in new[] { UIWindowID.MainWindow, UIWindowID.GameWindow })
        {
            GameObject prefab = new GameObject(id.ToString());
            prefab.SetActive(false);
            // Prefabs start inactive at (5, 5, 5) and are loaded from Prefabs/UI/Window/ plus the
            // id, yet the mounted copy sits at local zero.
            prefab.transform.localPosition = new Vector3(5, 5, 5);
            prefab.AddComponent<UIWindow>().windowID = id;
            EngineHost.RegisterResource("Prefabs/UI/Window/" + id, prefab);
        }
        GameObject tip = new GameObject("Tip");
        EngineHost.RegisterResource("Prefabs/UI/Tip", tip);
        UIWindowMount mount = new GameObject("Mount").AddComponent<UIWindowMount>();
        mount.transform.localPosition = new Vector3(1, 2, 3);

        mount.ChangeWindows(UIWindowID.MainWindow, "MainWindow");
        UIWindow main = mount.transform.GetChild(0).GetComponent<UIWindow>();
        Assert.Equal(UIWindowID.MainWindow, main.windowID);
        Assert.Equal(Vector3.zero, main.transform.localPosition);
        Assert.True(main.gameObject.activeSelf);

        // Switching keeps the main window as a hidden child and adds the game window after it,
        // active; the tip prefab comes back as the same registered object.
        mount.ChangeWindows(UIWindowID.GameWindow, "GameWindow");
        Assert.Equal(2, mount.transform.childCount);
        Assert.False(main.gameObject.activeSelf);
        Assert.True(mount.transform.GetChild(1).gameObject.activeSelf);
        Assert.Same(tip, UITip.GetPrefable("Tip"));
    }
}
