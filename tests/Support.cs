using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Helpers for the tests: a clean world for rule tests, and the built example for job tests.</summary>
static class World
{
    /// <summary>Destroys every live object and clears the saved prefs and the game's plain singletons.</summary>
    public static void Fresh()
    {
        foreach (GameObject go in new List<GameObject>(EngineHost.Objects))
        {
            if (go.transform.parent == null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        EngineHost.Frame(0.02f);
        EngineHost.SetPlayerPrefsFile(null);
        foreach (Type t in new[] { typeof(SkinMgr), typeof(ScoreMgr), typeof(JewelMgr), typeof(MissionMgr), typeof(SoundManager) })
        {
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    /// <summary>An inactive object carrying T, so that nothing of it runs until the test says so.</summary>
    public static T Inactive<T>(string name = "obj") where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    /// <summary>StartGame with the skin table of src/Config/SkinConfig.csv, read through ResetData.</summary>
    public static StartGame Loading()
    {
        StartGame start = Inactive<StartGame>("Loading");
        start._skinConfig = new SkinConfig();
        List<List<string>> rows = new List<List<string>>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Config", "SkinConfig.csv")))
        {
            rows.Add(new List<string>(line.Split(',')));
        }
        start._skinConfig.ResetData(rows);
        StartGame.Instance = start;
        return start;
    }

    /// <summary>What the game writes to standard error while action runs.</summary>
    public static string Log(Action action)
    {
        TextWriter old = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(old);
        }
        return log.ToString();
    }
}
