/*
 * Runs the start-up sequence from the loading screen. StartUpLoad first decides whether this is
 * the first launch and, if so, seeds default skin, jewel and time data. It then loads sound
 * settings, deserializes the image and mode configs, loads skin data, shows the start button and
 * switches to the main window, yielding one frame between steps. Other managers read Instance and
 * its config fields, so Awake must run before they do.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// StartGame.cs
/// 此脚本挂在Loading界面上
/// ********************************
/// * 处理游戏初始化工作。
/// * ******************************
/// </summary>
public class StartGame : MonoBehaviour
{
    //开始按钮
    public GameObject startObj;

    [HideInInspector]
    //是否为第一次进入游戏
    public static bool isFirstGame = true;

    private static readonly string Key_FirstPlayGame = "Key_StackJump_FirstPlayGame";

    public static readonly string Key_StackJump_CountDownTime = "Key_StackJump_CountDownTime";

    public static readonly string Key_StackJump_SignInGame = "Key_StackJump_SignInGame";

    //皮肤配置文件
    public SkinConfig _skinConfig;

    //皮肤images配置
    public SkinImageConfig _skinImageConfig;

    //模式配置
    public PlayerModeListConfig _playerModeListConfig;

    public static StartGame Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        // Hides the start button whenever this loader is disabled.
        startObj.SetActive(false);
    }

    IEnumerator StartUpLoad()
    {
        //游戏数据初始化
        if (PlayerPrefs.GetInt(Key_FirstPlayGame) == 0)
        {
            // A missing first-play key reads as 0, so this branch runs only until the key is set
            // to 1 below.
            SkinMgr.Instance.InitData();

            //金币初始化
            JewelMgr.Instance.InitData();

            PlayerPrefs.SetInt(Key_FirstPlayGame, 1);

            // Stores the current local time as text under the countdown key.
            PlayerPrefs.SetString(Key_StackJump_CountDownTime, System.DateTime.Now.ToString());
            Debug.LogError("FirstGame..............");
        }
        else
        {
            // isFirstGame starts true and is cleared only here, so SkinMgr.LoadSkinStatus grants
            // skin 1 only on the first launch.
            isFirstGame = false;
        }
        // The sound setting is read on every launch, and SoundControl takes it up.
        SoundManager.Instance.Init();
        SoundControl.Instance.Refresh();
        // The sign-in flag is reset to 0 on every launch.
        PlayerPrefs.SetInt(Key_StackJump_SignInGame, 0);

        // Each yield return null spreads the loading over separate frames.
        yield return null;

        //Json配置文件解析
        _skinImageConfig.Deserialize();

        yield return null;
        //模式配置
        _playerModeListConfig.Deserialize();

        // Skin data is loaded after the config parsing above and before the start button appears.
        yield return null;
        //加载皮肤数据
        SkinMgr.Instance.LoadSkinStatus();

        yield return null;
        //start按钮显示
        startObj.SetActive(true);

        yield return null;

        UIManager.Instance.ChangeWindow(UIWindowID.MainWindow);
    }


    //-- 初始化
    private void Start()
    {
        // Started by name, so it can also be stopped with the name "StartUpLoad".
        StartCoroutine("StartUpLoad");
    }

    void Update()
    {
        
    }
}
